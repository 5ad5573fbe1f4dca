/*
 * View model contract for the statistics screen: settable titles and serial number, a list of
 * recipe statistics, status bar items and an async Init; the enum names the status bar colours.
 * FormsIocManagerBase registers it as transient.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.ViewModel.CoffeeMachineStatistics
{
    public interface ICoffeeMachineStatisticsVm
    {
        string StatisticsMainTitle { get; set; }
        string CoffeesMadeTotalTitle { get; set; }
        string CoffeesMadeTotalTodayTitle { get; set; }
        string SerialNumber { get; set; }
        string SerialNumberTitle { get; set; }
        List<RecipeStatisticItem> CoffeeRecipeStatistics { get; set; }
        /// <summary>
        /// Getter only, so callers can change the list's items but not replace the list.
        /// </summary>
        List<StatisticsStatusBarItem> StatisticsStatusBarItems { get; }

        Task Init();
    }

    public enum StatisticsStatusBarColorType
    {
        Green,
        Red,
        YellowWarning,
        RedCritical
    }
}
