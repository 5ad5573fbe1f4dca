/*
 * Checks which settings and statistics the factories give each machine model. Each list is reduced
 * to a string of command ids and compared with the expected string, so the order of the list
 * counts as well as its content. The constructor reads CoreServices.Localization first, which
 * starts the app without its launcher screen, so the registered services are in place before a
 * factory runs.
 */
using System.Linq;
using System.Threading.Tasks;
using SyroRex.Model;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeMachineSettings;
using Xunit;

namespace SyroRex.Tests.Core
{
    public class MachineListsTests
    {
        public MachineListsTests()
        {
            _ = CoreServices.Localization;
        }

        /// <summary>
        /// The switch takes the first case that matches, so a setting is described by the earliest
        /// of these types it is. A two-address time setting adds its minutes command, as in
        /// T111+112 for hours at 111 and minutes at 112. Any other setting shows its id and the
        /// count of values to choose from, as in 109x11.
        /// </summary>
        private static string Describe(CoffeeMachineSetting setting)
        {
            return setting switch
            {
                CoffeeMachineSettingTime time => $"T{time.ReadWriteCommand.CommandId}" + (time.TimeType == TimeType.TwoAddresses ? $"+{time.ReadWriteCommandMinutes.CommandId}" : ""),
                CoffeeMachineSettingCommand command => $"E{command.CommandId}",
                CoffeemachineSettingBoolean boolean => $"B{boolean.CommandId}",
                _ => $"{setting.CommandId}x{setting.SelectableValues.Count}"
            };
        }

        [Theory]
        // selectable value "id x count", B switch, T time (hours+minutes), E command
        [InlineData(CoffeeMachineModel.NICR1040, "102x4 B103 104x2 B105 B106 B107 109x11 B110 T20 T111+112 113x5 114x4 115x4 116x5 117x3 B118 119x4 E51 E50")]
        [InlineData(CoffeeMachineModel.NICR1030, "102x4 B103 104x2 B105 B106 B107 109x10 B110 T20 T111+112 113x4 114x4 115x4 116x3 E51 E50")]
        [InlineData(CoffeeMachineModel.Talraro769, "101x4 102x4 B103 104x10 106x4 E51 E50")]
        [InlineData(CoffeeMachineModel.Talraro680, "101x4 102x4 B103 104x10 106x4 E51 E50")]
        [InlineData(CoffeeMachineModel.NICR8107, "101x4 B103 104x11 B105")]
        [InlineData(CoffeeMachineModel.Unknown, "")]
        public async Task ModelGetsItsSettings(CoffeeMachineModel model, string expected)
        {
            // For Unknown the factory gives an empty list rather than an error, so the joined
            // string is empty.
            var settings = await SettingFactory.GetAvailableSettingsForCoffeeMachine(model);

            Assert.Equal(expected, string.Join(" ", settings.Select(Describe)));
        }

        [Theory]
        // counters; maintenance items as percent/necessary/status/dependent setting
        [InlineData(CoffeeMachineModel.NICR1040,
            "200 201 202 203 204 205 206 208 209 211 212 213 214 215 216 217 218 219 220 221 222 223 224",
            "600/601// 610/611// 620/621// 640/641//101")]
        [InlineData(CoffeeMachineModel.Talraro769,
            "200 201 202 203 204 205 206 207 208",
            "600/601// 610/611// 620/621// 640/641//105")]
        [InlineData(CoffeeMachineModel.Talraro680,
            "200 201 203 204 206 207 208",
            "600/601// 610/611// 620/621// 640/641//105")]
        [InlineData(CoffeeMachineModel.Talraro960,
            "200 201 202 203 204 205 206 207 208 209 210 211 212 213 214 215 216 217 218 219 220 221",
            "600/601// 610/611// 620/621// 640/641//101")]
        [InlineData(CoffeeMachineModel.NICR8107,
            "200 201 202 203 204 205 206 207 208 209 210 213 214 215 216 219 220 221",
            "600/601// 610/611// 620/621// 640/641//642")]
        public void ModelGetsItsStatistics(CoffeeMachineModel model, string counters, string maintenance)
        {
            // The statistics call is synchronous, unlike the settings call.
            var statistics = StatisticsFactory.GetAvailableStatisticsForCoffeeMachine(model);

            Assert.Equal(counters, string.Join(" ", statistics.RecipeStatistic.Select(s => s.TalraroCommand.CommandId)));
            // Through ?. a missing command leaves its place empty. For example, 600/601// has a
            // percent and a necessary command but no status and no dependent setting command.
            Assert.Equal(maintenance, string.Join(" ", statistics.MaintenanceItems.Select(m =>
                $"{m.StatusInPercentCommand?.CommandId}/{m.MaintenanceNessaryCommand?.CommandId}/{m.MaintenanceStatusCommand?.CommandId}/{m.DependendSettingCommand?.CommandId}")));
        }
    }
}
