/*
 * Loads coffee machine statistics and exposes them as text and lists for a statistics screen. Init
 * first awaits the statistics service. It then reads the localized titles, the serial number of
 * the connector's selected machine, and the recipe statistics list. Each maintenance item that is
 * not hidden becomes a status bar item: red when maintenance is needed, otherwise green.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Services.CoffeeMachineStatistics;
using SyroRex.Services.Localization;
using Xamarin.Essentials;

namespace SyroRex.ViewModel.CoffeeMachineStatistics
{
    public class CoffeeMachineStatisticsVm : BaseViewModel, ICoffeeMachineStatisticsVm
    {
        private readonly ICoffeeMachineStatisticsService _coffeeMachineStatisticsService;
        private readonly ICoffeeMachineConnector _coffeeMachineConnector;
        private readonly ILocalizationService _localizationService;

        public string StatisticsMainTitle { get; set; }
        public string CoffeesMadeTotalTitle { get; set; }
        public string CoffeesMadeTotalTodayTitle { get; set; }
        public string SerialNumber { get; set; }
        public string SerialNumberTitle { get; set; }
        public List<RecipeStatisticItem> CoffeeRecipeStatistics { get; set; } = new List<RecipeStatisticItem>();
        /// <summary>
        /// The list is get-only and filled in place, so one instance is kept across Init calls;
        /// Init clears it first so that calling Init again does not duplicate entries.
        /// </summary>
        public List<StatisticsStatusBarItem> StatisticsStatusBarItems { get; } = new List<StatisticsStatusBarItem>();

        public CoffeeMachineStatisticsVm(
            ICoffeeMachineStatisticsService coffeeMachineStatisticsService,
            ICoffeeMachineConnector coffeeMachineConnector,
            ILocalizationService localizationService)
        {
            _coffeeMachineStatisticsService = coffeeMachineStatisticsService;
            _coffeeMachineConnector = coffeeMachineConnector;
            _localizationService = localizationService;
        }

        public async Task Init()
        {
            SyroRex.Model.CoffeeMachine.CoffeeMachineStatistics statistics = await _coffeeMachineStatisticsService.GetCoffeeMachineStatistics();

            StatisticsMainTitle = _localizationService.GetString("App_Statistic_TitleBezuege");
            CoffeesMadeTotalTitle = _localizationService.GetString("App_Statistic_BezuegeGesamt");
            CoffeesMadeTotalTodayTitle = _localizationService.GetString("App_Statistic_BezuegeHeute");
            SerialNumberTitle = _localizationService.GetString("App_Statistic_TitelSeriennummer");

            // Requires a selected machine on the connector, because SelectedCoffeeMachine is
            // dereferenced without a null check.
            SerialNumber = _coffeeMachineConnector.SelectedCoffeeMachine.SerialNumber;

            // This takes the service's list reference rather than copying it.
            CoffeeRecipeStatistics = statistics.RecipeStatistic;

            StatisticsStatusBarItems.Clear();

            foreach (var maintenanceItem in statistics.MaintenanceItems)
            {
                if (!maintenanceItem.IsHidden)
                {
                    // Example: an item with MaintenanceNessary true at 80 percent becomes a
                    // RedCritical bar at 80, and the same flag is also passed as the final
                    // argument.
                    StatisticsStatusBarItems.Add(new StatisticsStatusBarItem(maintenanceItem.MaintenanceTitle, maintenanceItem.StatusInPercent,
                        maintenanceItem.MaintenanceNessary
                        ? StatisticsStatusBarColorType.RedCritical
                        : StatisticsStatusBarColorType.Green,
                        maintenanceItem.MaintenanceDescription, maintenanceItem.MaintenanceNessary));
                }
            }
        }
    }
}
