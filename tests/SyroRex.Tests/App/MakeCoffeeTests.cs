/*
 * Makes drinks through the app's screens on a simulated machine and checks the counters, amounts
 * and dialogs that follow. Connect starts the app, switches the cup warning on, dismisses dialogs
 * left over from earlier tests and connects a machine. OpenCoffee walks from the home screen
 * through grid items to CustomizeCoffeeActivity. Start taps start and confirms the cup warning,
 * which must be the top dialog because Connect enabled it. The constants are command ids read and
 * set with GetNumber and SetNumber. Tests either wait for a drink counter to reach 1 or assert
 * that it stays 0 when a machine state or setting blocks the drink.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using CoffeeMachineSimulator;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Droid;
using SyroRex.Droid.CoffeeMachineConnector;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services.AppSettings;
using SyroRex.Services.Localization;
using SyroRex.Services.RecipeService;
using Xunit;

namespace SyroRex.Tests.App
{
    /// <summary>
    /// Making a coffee and a MyCoffee from the app's screens on a simulated machine, and the answers of
    /// CustomizeCoffeeActivity to the machine's process and message states.
    /// </summary>
    [Collection("App")]
    public class MakeCoffeeTests
    {
        /// <summary>
        /// Command ids on the simulated machine; the tests only set and compare the numbers stored
        /// under them.
        /// </summary>
        private const short ProcessState = 1;
        private const short MessageState = 2;
        private const short TemporaryCoffeeAmount = 30009;
        private const short CappuccinoCounter = 203;
        private const short EspressoCounter = 200;
        private const short MyCoffeeCounter = 208;
        private const short MyCoffeeCoffeeAmount = 20012;
        private const short MilkProductsOn = 105;

        [Fact]
        public void CappuccinoWithChangedCoffeeAmountIsMadeAndCounted()
        {
            using SimulatedCoffeeMachine machine = Connect("960100061");
            CustomizeCoffeeActivity screen = OpenCoffee(Resource.Id.button_make_coffee, "Cappuccino");

            SeekBar coffee = AppHost.Row(screen, Resource.Id.recyclerView, AppHost.Text("App_Recipe_Kaffee")).FindViewById<SeekBar>(Resource.Id.seekbar_value);
            // Drags the coffee amount 20 steps past its current progress, so the made drink
            // differs from the default.
            coffee.Drag(coffee.Progress + 20);
            AppHost.RunUi();
            Start(screen);

            // For the cappuccino, the last shown AlertDialog must ask to move the cup to the
            // frother.
            Assert.True(AppHost.WaitFor(() => (Dialog.Showing.LastOrDefault() as AlertDialog)?.Message == AppHost.Text("App_MakeCoffee_MoveToFrotherMessage")));
            Assert.True(AppHost.WaitFor(() => machine.GetNumber(CappuccinoCounter) == 1));
            // The dragged amount reaches the machine's temporary coffee amount, which is expected
            // to be 800.
            Assert.Equal(800, machine.GetNumber(TemporaryCoffeeAmount));
            // After the drink the app returns to the home activity.
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is MainActivity));
        }

        [Fact]
        public void MyCoffeeIsMadeFromItsScreenWithItsAmounts()
        {
            using SimulatedCoffeeMachine machine = Connect("960100062");
            IRecipeService recipes = Ioc.Default.GetRequiredService<IRecipeService>();
            ICoffeeRecipe espresso = recipes.GetDefaultRecipes().OfType<Espresso>().Single();
            // The espresso's items are loaded first, because the MyCoffee is created from the
            // loaded recipe.
            AppHost.Pump(recipes.CreateMyCoffeeRecipe(AppHost.Pump(recipes.LoadRecipeWithRecipeItems(espresso, false)), true));
            // Seeds 550 into the MyCoffee's coffee amount before its screen is opened.
            machine.SetNumber(MyCoffeeCoffeeAmount, 550);

            // Taps the MyCoffee entry on the make-coffee grid and then the MYCOFFEE1 item.
            CustomizeCoffeeActivity screen = OpenCoffee(Resource.Id.button_make_coffee, AppHost.Text("App_MyCoffee"), "MYCOFFEE1");
            // The machine's 550 is shown as "55 ml", one tenth of the stored number.
            Assert.Equal("55 ml", AppHost.Row(screen, Resource.Id.recyclerView, AppHost.Text("App_Recipe_Kaffee")).FindViewById<TextView>(Resource.Id.textview_value).Text);
            Start(screen);

            Assert.True(AppHost.WaitFor(() => machine.GetNumber(MyCoffeeCounter) == 1));
            // The same 550 is written to the temporary amount, so the drink uses the MyCoffee's
            // stored amount.
            Assert.Equal(550, machine.GetNumber(TemporaryCoffeeAmount));
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is MainActivity));
        }

        [Fact]
        public void CancelStopsThePreparation()
        {
            using SimulatedCoffeeMachine machine = Connect("960100063");
            Start(OpenCoffee(Resource.Id.button_make_coffee, "Espresso"));

            // After the cup warning is confirmed, the top dialog is the preparation message.
            AlertDialog preparation = AppHost.TopDialog();
            Assert.Equal(AppHost.Text("App_MakeCoffee_PreparationMessage"), preparation.Message);
            // The neutral button cancels; the test then waits for the home screen and for process
            // state 8.
            preparation.PressButton(DialogButtons.Neutral);
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is MainActivity && machine.GetNumber(ProcessState) == 8));
            // No espresso is counted after the cancel.
            Assert.Equal(0, machine.GetNumber(EspressoCounter));
        }

        /// <summary>
        /// Each row seeds a process state and a message state and names the text key the dialog
        /// must show.
        /// </summary>
        [Theory]
        [InlineData(11, 0, "App_CoffeemachineMessage_CoffeePreparation")]
        [InlineData(0, 0, "App_MakeCoffee_PreparationNotReady")]
        [InlineData(8, 3, "App_CoffeemachineMessage_3")]
        [InlineData(9, 20, "App_CoffeemachineMessage_FlushMachine")]
        public void MachineStateThatPreventsACoffeeIsShown(int process, int message, string textKey)
        {
            using SimulatedCoffeeMachine machine = Connect("960100064");
            machine.SetNumber(ProcessState, process);
            machine.SetNumber(MessageState, message);
            Start(OpenCoffee(Resource.Id.button_make_coffee, "Espresso"));

            AlertDialog dialog = AppHost.TopDialog();
            Assert.Equal(AppHost.Text(textKey), dialog.Message);
            // Only the row with message 20 presses the neutral button; both states are then
            // expected to become 0 and 8.
            if (message == 20)
            {
                dialog.PressButton(DialogButtons.Neutral);
                Assert.True(AppHost.WaitFor(() => machine.GetNumber(MessageState) == 0 && machine.GetNumber(ProcessState) == 8));
            }
            // In every row the blocked start leaves the espresso counter at 0.
            Assert.Equal(0, machine.GetNumber(EspressoCounter));
        }

        [Fact]
        public void MilkDrinkIsRefusedWhileMilkProductsAreOff()
        {
            using SimulatedCoffeeMachine machine = Connect("040100065");
            // Milk products are switched off before the cappuccino screen opens.
            machine.SetNumber(MilkProductsOn, 0);
            CustomizeCoffeeActivity screen = OpenCoffee(Resource.Id.button_make_coffee, "Cappuccino");
            // Start is clicked here without the Start helper, because the top dialog after the
            // click is already the error, not the cup warning.
            screen.FindViewById<Button>(Resource.Id.start_button).PerformClick();
            AppHost.RunUi();

            Assert.Equal(AppHost.Text("App_Error_DeactivatedMilkProduct"), AppHost.TopDialog().Message);
        }

        #region Helpers

        private static SimulatedCoffeeMachine Connect(string serialNumber)
        {
            AppHost.Start();
            // Turning the warning on makes Start find the cup question, whatever an earlier test
            // left in the settings.
            Ioc.Default.GetRequiredService<IAppSettingsService>().ShowCoffeeCupWarning = true;
            // Dialogs still showing from an earlier test are dismissed, so TopDialog cannot return
            // a stale one.
            foreach (Dialog dialog in Dialog.Showing)
            {
                dialog.Dismiss();
            }

            return AppHost.Connect(serialNumber);
        }

        /// <summary>Taps a home entry, then the grid items with these names, one screen after the other.</summary>
        private static CustomizeCoffeeActivity OpenCoffee(int homeEntry, params string[] names)
        {
            Assert.IsType<MainActivity>(ActivityStack.Top).FindViewById<Button>(homeEntry).PerformClick();
            AppHost.RunUi();
            foreach (string name in names)
            {
                // Each tap goes to the current top activity, which the previous tap may have
                // replaced.
                AppHost.TapItem(ActivityStack.Top, name);
            }

            return Assert.IsType<CustomizeCoffeeActivity>(ActivityStack.Top);
        }

        /// <summary>Taps start and confirms the cup warning.</summary>
        private static void Start(CustomizeCoffeeActivity screen)
        {
            screen.FindViewById<Button>(Resource.Id.start_button).PerformClick();
            AppHost.RunUi();
            AlertDialog cupWarning = AppHost.TopDialog();
            // Fails unless the top dialog is the cup question, then confirms it with the positive
            // button.
            Assert.Equal(AppHost.Text("App_MakeCoffee_TasseQuestion"), cupWarning.Title);
            cupWarning.PressButton(DialogButtons.Positive);
            AppHost.RunUi();
        }

        #endregion
    }
}
