/*
 * Checks statistics, maintenance, machine settings and app settings on a simulated machine. It
 * works both through the Android screens and directly through the view models and services
 * resolved from Ioc.Default. The constants are command ids the tests seed and read. Row finds a
 * row in the top activity's list by its localized title, and Value reads that row's value text.
 * Done waits through a continuation that cannot fault, then takes the original task's result, so
 * any exception is raised in the test. The language test changes stored app settings and restores
 * German and the cup warning in finally, so later tests start from that state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using CoffeeMachineSimulator;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Droid;
using SyroRex.Droid.CoffeeMachineConnector;
using SyroRex.Model.CoffeeMachineSettings;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services;
using SyroRex.Services.AppSettings;
using SyroRex.Services.CoffeeMachine;
using SyroRex.Services.CoffeeMachineSettings;
using SyroRex.Services.CoffeeMachineStatistics;
using SyroRex.Services.Localization;
using SyroRex.Services.NavigationService;
using SyroRex.Services.RecipeService;
using SyroRex.ViewModel.CoffeeMachineSettings;
using SyroRex.ViewModel.CoffeeMachineStatistics;
using Xunit;

namespace SyroRex.Tests.App
{
    /// <summary>
    /// Statistics and maintenance state, machine settings and app settings from the app's screens and view models.
    /// </summary>
    [Collection("App")]
    public class StatisticsAndSettingsTests
    {
        /// <summary>
        /// Command ids on the simulated machine; the tests only set and compare the numbers stored
        /// under them.
        /// </summary>
        private const short EspressoCounter = 200;
        private const short Descaling = 600;
        private const short FilterInstalled = 101;
        private const short WaterHardness = 102;
        private const short AutoOnHours = 111;
        private const short AutoOnMinutes = 112;
        private const short ClockMinutes = 20;
        private const short TouchLock = 107;
        /// <summary>
        /// The list id of the settings screen, passed to Row as the list.
        /// </summary>
        private const int SettingRows = Resource.Id.recyclerview;

        [Fact]
        public void StatisticsShowTheCoffeesMadeAndTheMaintenanceInPercent()
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect("960100081");
            // The espresso comes from the selected machine's recipes and is loaded with its items
            // before it is made.
            ICoffeeRecipe espresso = AppHost.Connector.SelectedCoffeeMachine.CoffeeRecipes.OfType<Espresso>().First();
            espresso = AppHost.Pump(Get<IRecipeService>().LoadRecipeWithRecipeItems(espresso, false));
            // Makes two espressos and waits after each one for the counter to reach that count, so
            // the second does not start while the first runs.
            for (int coffees = 1; coffees <= 2; coffees++)
            {
                Done(Get<ICoffeeMachineService>().MakeCoffee(espresso, 1));
                Assert.True(AppHost.WaitFor(() => machine.GetNumber(EspressoCounter) == coffees));
            }
            // After the coffees the descaling value must not be 0, so the percent check below
            // compares a real number.
            Assert.NotEqual(0, machine.GetNumber(Descaling));

            Activity screen = AppHost.Open(NavigationViews.Statistics);
            // The statistics screen shows "2" for Espresso.
            Assert.Equal("2", Value(Row(Resource.Id.recyclerview_recipeitem_statistics, "App_Espresso")));
            // The percent text is the machine's number followed by " %": 3 shows as "3 %".
            Assert.Equal($"{machine.GetNumber(Descaling)} %", Value(Row(Resource.Id.recyclerview_maintenance, "App_Maintenance_Entkalkung_Titel")));
            Assert.Equal("960100081", screen.FindViewById<TextView>(Resource.Id.textview_serialnumber).Text);

            ICoffeeMachineStatisticsVm vm = Get<ICoffeeMachineStatisticsVm>();
            Done(vm.Init());
            // The view model gives the same figures as the screen: 2 espressos made.
            Assert.Equal(2, vm.CoffeeRecipeStatistics.Single(s => s.RecipeName == AppHost.Text("App_Espresso")).NumberMadeTotal);
            StatisticsStatusBarItem descaling = vm.StatisticsStatusBarItems.Single(i => i.StatusBarTitle == AppHost.Text("App_Maintenance_Entkalkung_Titel"));
            // The descaling bar carries the machine's value as its percent and is green.
            Assert.Equal((machine.GetNumber(Descaling), StatisticsStatusBarColorType.Green), (descaling.StatusBarPercent, descaling.StatisticsStatusBarColour));
            Assert.Equal("960100081", vm.SerialNumber);

            Assert.Empty(AppHost.Errors);
        }

        /// <summary>
        /// Filter installed 0 hides the filter maintenance item; 1 shows it.
        /// </summary>
        [Theory]
        [InlineData("040100082", 0, true)]
        [InlineData("040100086", 1, false)]
        public void MaintenanceItemIsHiddenWhileItsDependentSettingIsOff(string serialNumber, int filterInstalled, bool hidden)
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect(serialNumber);
            machine.SetNumber(FilterInstalled, filterInstalled);
            string filter = AppHost.Text("App_Maintenance_Filterwechsel_Titel");

            var statistics = AppHost.Pump(Get<ICoffeeMachineStatisticsService>().GetCoffeeMachineStatistics());
            // Only the filter item follows the setting; every other maintenance item must stay
            // visible.
            Assert.Equal(hidden, statistics.MaintenanceItems.Single(i => i.MaintenanceTitle == filter).IsHidden);
            Assert.All(statistics.MaintenanceItems.Where(i => i.MaintenanceTitle != filter), i => Assert.False(i.IsHidden));

            ICoffeeMachineStatisticsVm vm = Get<ICoffeeMachineStatisticsVm>();
            Done(vm.Init());
            // When the item is hidden, the view model has no status bar item with the filter
            // title.
            Assert.Equal(hidden, vm.StatisticsStatusBarItems.All(i => i.StatusBarTitle != filter));

            RecyclerView maintenance = AppHost.Open(NavigationViews.Statistics).FindViewById<RecyclerView>(Resource.Id.recyclerview_maintenance);
            // The screen's list holds 3 items when the filter item is hidden and 4 when it is
            // shown.
            Assert.Equal(hidden ? 3 : 4, maintenance.GetAdapter().ItemCount);
        }

        [Fact]
        public void SettingsScreenChangesAValueASwitchAndATimeAndResetsAfterAsking()
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect("040100083");
            // The factory hardness is read first, so the reset can be checked against it.
            int factoryHardness = machine.GetNumber(WaterHardness);
            AppHost.Open(NavigationViews.CoffeeMachineSettings);

            Row(SettingRows, "App_Settings_TitleWaterHardness").PerformClick();
            // Choosing index 3 writes 3 to the machine, and the row shows the very-hard text.
            AppHost.TopDialog().ChooseItem(3);
            Assert.True(AppHost.WaitFor(() => Value(Row(SettingRows, "App_Settings_TitleWaterHardness")) == AppHost.Text("App_Options_HardnessVeryHard")));
            Assert.Equal(3, machine.GetNumber(WaterHardness));

            SwitchCompat touchLock = Row(SettingRows, "App_Settings_TitleTouchLockActivated").FindViewById<SwitchCompat>(Resource.Id.switch_boolean);
            touchLock.PerformClick();
            // The expected machine value follows the switch after the click, 1 when checked and 0
            // when not, so the check holds from either start.
            Assert.True(AppHost.WaitFor(() => machine.GetNumber(TouchLock) == (touchLock.Checked ? 1 : 0)));

            Row(SettingRows, "App_Settings_TitleAutoOn").PerformClick();
            AlertDialog time = AppHost.TopDialog();
            ((EditText)time.View).Text = "6:45";
            // "6:45" is written as two numbers on separate ids; the test waits for minutes 45,
            // then checks hours 6.
            time.PressButton(DialogButtons.Positive);
            Assert.True(AppHost.WaitFor(() => machine.GetNumber(AutoOnMinutes) == 45));
            Assert.Equal(6, machine.GetNumber(AutoOnHours));

            var vm = Get<CoffeeMachineSettingsViewModel>();
            Done(vm.Init());
            // The view model reads hardness 3 back as { 0, 3 }.
            Assert.Equal(new byte[] { 0, 3 }, vm.Settings.Single(s => s.CommandId == WaterHardness).SelectedValue);
            // The single readable time setting holds 6:45.
            Assert.Equal(new TimeSpan(6, 45, 0), vm.Settings.OfType<CoffeeMachineSettingTime>().Single(t => t.IsReadable).DateTimeValue.TimeOfDay);

            View reset = Row(SettingRows, "App_Settings_ResetCoffeeMachineTitle");
            reset.PerformClick();
            Assert.Equal(AppHost.Text("App_Settings_ResetCoffeeMachineText"), AppHost.TopDialog().Message);
            // The negative button keeps the changed hardness of 3.
            AppHost.TopDialog().PressButton(DialogButtons.Negative);
            AppHost.RunUi();
            Assert.Equal(3, machine.GetNumber(WaterHardness));

            reset.PerformClick();
            // The positive button resets the machine, and the row must leave the very-hard text.
            AppHost.TopDialog().PressButton(DialogButtons.Positive);
            Assert.True(AppHost.WaitFor(() => Value(Row(SettingRows, "App_Settings_TitleWaterHardness")) != AppHost.Text("App_Options_HardnessVeryHard")));
            Assert.Equal(factoryHardness, machine.GetNumber(WaterHardness));
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public void ViewModelWritesItsSettingsAndATimeOnOneAddressIsMinutesSinceMidnightAndNeverRead()
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect("040100084");
            var vm = Get<CoffeeMachineSettingsViewModel>();
            Done(vm.Init());
            // Picks the time setting kept on a single address.
            CoffeeMachineSettingTime clock = vm.Settings.OfType<CoffeeMachineSettingTime>().Single(t => t.TimeType == TimeType.OneAddress);
            // Only the time of day counts: 13:05 is written as 13 * 60 + 5 = 785 minutes since
            // midnight.
            clock.DateTimeValue = new DateTime(2000, 1, 1, 13, 5, 0);
            vm.Settings.Single(s => s.CommandId == WaterHardness).SelectedValue = new byte[] { 0, 2 };

            vm.ExecuteWriteSettingCommand();
            Assert.True(AppHost.WaitFor(() => machine.GetNumber(ClockMinutes) == 13 * 60 + 5));
            Assert.True(AppHost.WaitFor(() => machine.GetNumber(WaterHardness) == 2));

            // The address is set to 0 before the settings are read again; the clock must still
            // hold 13:05 rather than 00:00.
            machine.SetNumber(ClockMinutes, 0);
            Done(Get<ICoffeeMachineSettingsService>().ReadSettings());
            Assert.Equal(new TimeSpan(13, 5, 0), clock.DateTimeValue.TimeOfDay);
        }

        [Fact]
        public void AppSettingsSwitchTheLanguageAndKeepItAndTheCupWarning()
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect("960100085");
            IAppSettingsService appSettings = Get<IAppSettingsService>();
            try
            {
                Activity screen = AppHost.Open(NavigationViews.Settings);
                // The settings screen shows the version returned by IVersionService.
                Assert.Equal(Get<IVersionService>().GetVersion(), screen.FindViewById<TextView>(Resource.Id.textview_version_value).Text);
                Assert.True(appSettings.ShowCoffeeCupWarning);
                screen.FindViewById<SwitchCompat>(Resource.Id.switch_boolean).PerformClick();
                // A new AppSettingsService sees the switched-off warning, so the click changed the
                // stored setting.
                Assert.False(new AppSettingsService().ShowCoffeeCupWarning);

                screen.FindViewById<View>(Resource.Id.linearlayout_language).PerformClick();
                // Chooses English by its index in AvailableLanguages, then confirms.
                AppHost.TopDialog().ChooseItem(appSettings.AvailableLanguages.ToList().IndexOf(AppLanguage.English));
                AppHost.TopDialog().PressButton(DialogButtons.Positive);
                // Finishing the settings screen returns to the home screen, which must now show
                // English.
                screen.Finish();
                AppHost.RunUi();

                Assert.Equal(AppLanguage.English, new AppSettingsService().AppLanguage);
                Assert.Equal("Make coffee", ActivityStack.Top.FindViewById<Button>(Resource.Id.button_make_coffee).Text);
                // Waits until the machine settings carry English titles.
                Assert.True(AppHost.WaitFor(() => AppHost.Connector.SelectedCoffeeMachine.CoffeeMachineSettings.Any(s => s.Title == "Water hardness")));
                // Among the machine settings there must still be a CoffeeMachineSettingImage.
                Assert.Contains(AppHost.Connector.SelectedCoffeeMachine.CoffeeMachineSettings, s => s is CoffeeMachineSettingImage);
                // The recipe names are in English too.
                Assert.Equal("Coffee", AppHost.Connector.SelectedCoffeeMachine.CoffeeRecipes.OfType<Coffee>().First().RecipeName);
            }
            finally
            {
                // Restores German and the cup warning even when an assertion fails, so later tests
                // start from these values.
                appSettings.AppLanguage = AppLanguage.German;
                appSettings.ShowCoffeeCupWarning = true;
                AppHost.RunUi();
            }
        }

        #region Helpers

        /// <summary>The row of the top screen's list whose title is the text of this key.</summary>
        private static View Row(int list, string titleKey)
        {
            // Reads ActivityStack.Top, so the screen with the list must already be open.
            return AppHost.Row(ActivityStack.Top, list, AppHost.Text(titleKey));
        }

        private static T Get<T>() where T : class
        {
            return Ioc.Default.GetRequiredService<T>();
        }

        private static string Value(View row)
        {
            return row.FindViewById<TextView>(Resource.Id.textview_value).Text;
        }

        private static void Done(Task task)
        {
            // The continuation returns a bool and does not fault, so waiting on it cannot throw;
            // GetResult then raises any exception of the task itself.
            AppHost.Pump(task.ContinueWith(t => t.IsCompletedSuccessfully));
            task.GetAwaiter().GetResult();
        }

        #endregion
    }
}
