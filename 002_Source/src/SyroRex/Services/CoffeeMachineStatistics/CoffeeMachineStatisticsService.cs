/*
 * Builds the statistics layout for the selected machine model, then fills it with values read one
 * by one from the connector. A command that is null leaves its field at the factory's default. If
 * the connector is not ready, the layout is returned with no values read.
 */
using System.Threading.Tasks;
using SyroRex.Adapters.Communication;
using SyroRex.Model;

namespace SyroRex.Services.CoffeeMachineStatistics
{
    /// <summary>
    /// Reads the counters and maintenance states of <see cref="StatisticsFactory"/> for the selected coffee machine.
    /// A maintenance item whose dependent setting reads 0 is hidden.
    /// </summary>
    public class CoffeeMachineStatisticsService : ICoffeeMachineStatisticsService
    {
        private readonly ICoffeeMachineConnector _connector;

        public CoffeeMachineStatisticsService(ICoffeeMachineConnector connector)
        {
            _connector = connector;
        }

        public async Task<Model.CoffeeMachine.CoffeeMachineStatistics> GetCoffeeMachineStatistics()
        {
            // The layout is built before the readiness check, so callers always get a
            // model-specific structure.
            var statistics = StatisticsFactory.GetAvailableStatisticsForCoffeeMachine(_connector.SelectedCoffeeMachineModel);
            if (!_connector.Ready)
            {
                return statistics;
            }

            // Stays null when no machine is selected.
            statistics.SerialNumber = _connector.SelectedCoffeeMachine?.SerialNumber;

            foreach (var recipeStatistic in statistics.RecipeStatistic)
            {
                if (recipeStatistic.TalraroCommand != null)
                {
                    recipeStatistic.NumberMadeTotal = await _connector.ReadNumericValue(recipeStatistic.TalraroCommand.CommandId);
                }
            }

            foreach (var maintenanceItem in statistics.MaintenanceItems)
            {
                if (maintenanceItem.StatusInPercentCommand != null)
                {
                    maintenanceItem.StatusInPercent = await _connector.ReadNumericValue(maintenanceItem.StatusInPercentCommand.CommandId);
                }

                if (maintenanceItem.MaintenanceNessaryCommand != null)
                {
                    // Any nonzero reading counts as true.
                    maintenanceItem.MaintenanceNessary = await _connector.ReadNumericValue(maintenanceItem.MaintenanceNessaryCommand.CommandId) != 0;
                }

                if (maintenanceItem.MaintenanceStatusCommand != null)
                {
                    // As with MaintenanceNessary, any nonzero reading counts as true.
                    maintenanceItem.MaintenanceStatus = await _connector.ReadNumericValue(maintenanceItem.MaintenanceStatusCommand.CommandId) != 0;
                }

                if (maintenanceItem.DependendSettingCommand != null)
                {
                    // Sets IsHidden both ways: a reading of 0 hides the item, and any other
                    // reading shows it.
                    maintenanceItem.IsHidden = await _connector.ReadNumericValue(maintenanceItem.DependendSettingCommand.CommandId) == 0;
                }
            }

            return statistics;
        }
    }
}
