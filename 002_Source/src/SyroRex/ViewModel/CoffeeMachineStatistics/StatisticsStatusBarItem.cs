/*
 * Immutable row that holds one statistics bar's title, percent, colour, comment text and
 * warning-icon flag, all fixed by the constructor.
 */
namespace SyroRex.ViewModel.CoffeeMachineStatistics
{
    public class StatisticsStatusBarItem
    {
        public StatisticsStatusBarItem(string statusBarTitle, int statusBarPercent, StatisticsStatusBarColorType statisticsStatusBarColour, string statusBarComment, bool statusBarWarningIconActive)
        {
            StatusBarTitle = statusBarTitle;
            // Stored as given with no range check; the mock passes 46 and 36.
            StatusBarPercent = statusBarPercent;
            StatisticsStatusBarColour = statisticsStatusBarColour;
            StatusBarComment = statusBarComment;
            StatusBarWarningIconActive = statusBarWarningIconActive;
        }

        public string StatusBarTitle { get; }
        public int StatusBarPercent { get; }
        
        public StatisticsStatusBarColorType StatisticsStatusBarColour { get; }
        public string StatusBarComment { get; }
        public bool StatusBarWarningIconActive { get; }
    }
}
