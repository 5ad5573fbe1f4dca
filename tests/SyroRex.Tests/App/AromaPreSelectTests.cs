/*
 * Drives the aroma pre-select page and the cappuccino's way-of-preparation row against a
 * SimulatedCoffeeMachine, then checks the numbers that reach the machine's command ids. Each test
 * gets those ids from the recipe service's default recipes through Id. It seeds values with
 * SetNumber, acts through Android and Xamarin.Forms views, and reads the values back with
 * GetNumber and, for the espresso, from the reloaded recipe items. TapAndWatchTheOverlay must
 * start with MainActivity on top. It finishes the aroma screen before returning, so a test can
 * assert right after it. Each machine is disposed by its using declaration when its test ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using CoffeeMachineSimulator;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Droid;
using SyroRex.Droid.CoffeeMachineConnector;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services.Localization;
using SyroRex.Services.NavigationService;
using SyroRex.Services.RecipeService;
using SyroRex.Views;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace SyroRex.Tests.App
{
    /// <summary>
    /// The aroma pre-select page on a 900-family machine and on another one, and the cappuccino's way of preparation.
    /// </summary>
    [Collection("App")]
    public class AromaPreSelectTests
    {
        [Fact]
        public void TorinoSetsTheRecipesOfA960()
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect("960100091");
            // Single throws unless exactly one Espresso is among the default recipes, so a test
            // cannot silently use the wrong recipe.
            Espresso espresso = Recipe<Espresso>();
            // Both ids come from the recipe items' ReadWriteCommand, so the test reads the same
            // addresses the app writes.
            short strength = Id(espresso, ItemType.StrenghtLevel), aroma = Id(espresso, ItemType.AromaProfile);
            short hotWater = Id(Recipe<HotWater>(), ItemType.Water);
            // The hot water amount is recorded before the tap, so the test can later show that the
            // TORINO button leaves it as it was.
            int hotWaterAmount = machine.GetNumber(hotWater);
            // Seeds strength 4 and aroma 2, which both differ from the values expected after the
            // tap (2 and 0), so a page that wrote nothing would fail.
            machine.SetNumber(strength, 4);
            machine.SetNumber(aroma, 2);

            TapAndWatchTheOverlay("TORINO");

            Assert.Equal(2, machine.GetNumber(strength));
            Assert.Equal(0, machine.GetNumber(aroma));
            Assert.Equal(hotWaterAmount, machine.GetNumber(hotWater));
            // Reloading the espresso's items from the machine shows that the app's model now holds
            // the new values, not only the simulated addresses.
            AppHost.Pump(Ioc.Default.GetRequiredService<IRecipeService>().LoadRecipeWithRecipeItems(espresso, false));
            // SelectedValue holds two bytes, with the number in the second byte: strength 2 reads
            // back as { 0, 2 }.
            Assert.Equal(new byte[] { 0, 2 }, Item(espresso, ItemType.StrenghtLevel).SelectedValue);
            Assert.Equal(new byte[] { 0, 0 }, Item(espresso, ItemType.AromaProfile).SelectedValue);
            Assert.Empty(AppHost.Errors);
        }

        /// <summary>
        /// The same TORINO tap on a machine connected under another serial number must write
        /// nothing.
        /// </summary>
        [Fact]
        public void PageSendsNothingToA1040()
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect("040100092");
            Espresso espresso = Recipe<Espresso>();
            short strength = Id(espresso, ItemType.StrenghtLevel);
            machine.SetNumber(strength, 4);

            TapAndWatchTheOverlay("TORINO");

            // Strength is still the seeded 4, so the page sent no value to this machine.
            Assert.Equal(4, machine.GetNumber(strength));
        }

        /// <summary>
        /// Runs once per serial number; both machines start with the way of preparation at 0.
        /// </summary>
        [Theory]
        [InlineData("960100093")]
        [InlineData("81010000094")]
        public void CappuccinoSwitchedToCoffeeFirstIsSavedAndReadBack(string serialNumber)
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect(serialNumber);
            ICoffeeRecipe cappuccino = Recipe<Cappuccino>();
            short preparation = Id(cappuccino, ItemType.WayOfPreparation);
            Assert.Equal(0, machine.GetNumber(preparation));

            AppHost.Open(NavigationViews.CreateRecipeCoffees);
            View row = WayOfPreparationRow(OpenCappuccino());
            // Before the click the row lists milk as step one.
            Assert.Equal("1. " + AppHost.Text("App_Milch"), FirstStep(row));
            // Clicking the row swaps the order; RunUi lets the UI process the click before the
            // texts are read.
            row.PerformClick();
            AppHost.RunUi();
            Assert.Equal("1. " + AppHost.Text("App_Kaffee"), FirstStep(row));
            Assert.Equal("2. " + AppHost.Text("App_Milch"), row.FindViewById<TextView>(Resource.Id.textview_second_step).Text);
            // Save is looked up on whatever activity is on top, which is the cappuccino screen
            // opened above.
            ActivityStack.Top.FindViewById<Button>(Resource.Id.button_save).PerformClick();
            AppHost.RunUi();

            Assert.Equal(1, machine.GetNumber(preparation));
            // Besides the way of preparation, the number at the recipe's base address is expected
            // to stay 0.
            Assert.Equal(0, machine.GetNumber(cappuccino.RecipeBaseAddress));
            // Reopening the cappuccino builds a new screen, so the coffee-first order shown there
            // comes from the saved state, not from the old view.
            Assert.Equal("1. " + AppHost.Text("App_Kaffee"), FirstStep(WayOfPreparationRow(OpenCappuccino())));
            Assert.Empty(AppHost.Errors);
        }

        #region Helpers

        /// <summary>Opens the page from home, taps the button that runs the command with this parameter and
        /// checks that the "set" overlay shows for two seconds.</summary>
        private static void TapAndWatchTheOverlay(string parameter)
        {
            // IsType fails the test unless the home activity is on top, then clicks its aroma
            // pre-select button.
            Assert.IsType<MainActivity>(ActivityStack.Top).FindViewById<Button>(Resource.Id.button_aroma_preselect).PerformClick();
            AppHost.RunUi();
            Activity screen = Assert.IsType<AromaPreSelectActivity>(ActivityStack.Top);
            // The Forms page is reached through the single PageView child of the browserView
            // group; Single throws if there is none or more than one.
            var page = (AromaPreSelectView)screen.FindViewById<ViewGroup>(Resource.Id.browserView).Children.OfType<PageView>().Single().Page;
            var overlay = (Xamarin.Forms.Grid)page.FindByName("AromaPreSelectSetGrid");
            // Searches the whole logical tree for the one button whose CommandParameter equals the
            // parameter, for example "TORINO".
            Xamarin.Forms.Button button = Elements(page).OfType<Xamarin.Forms.Button>().Single(b => (string)b.CommandParameter == parameter);
            // The overlay must be hidden before the click, so seeing it later proves this click
            // showed it.
            Assert.False(overlay.IsVisible);

            ((Xamarin.Forms.IButtonController)button).SendClicked();
            // WaitFor reports whether the condition came true; the stopwatch starts only after the
            // overlay appears, so it measures display time.
            Assert.True(AppHost.WaitFor(() => overlay.IsVisible));
            var shown = System.Diagnostics.Stopwatch.StartNew();
            Assert.True(AppHost.WaitFor(() => !overlay.IsVisible));
            // A display of about two seconds passes, for example 2.1; one that hides after 1.5
            // seconds or stays past 3 fails.
            Assert.InRange(shown.Elapsed.TotalSeconds, 1.8, 3);
            // Finishing and running the UI closes the aroma screen before the caller asserts on
            // the machine.
            screen.Finish();
            AppHost.RunUi();
        }

        private static IEnumerable<Xamarin.Forms.Element> Elements(Xamarin.Forms.Element element)
        {
            // Depth-first, each element before its logical children: a page holding a grid with
            // two buttons yields page, grid, button, button.
            return new[] { element }.Concat(((Xamarin.Forms.IElementController)element).LogicalChildren.SelectMany(Elements));
        }

        private static CustomizeCoffeeActivity OpenCappuccino()
        {
            // Runs pending UI work first, so the tap hits the current top screen.
            AppHost.RunUi();
            // Taps the grid item named after the cappuccino's RecipeName and fails unless a
            // CustomizeCoffeeActivity opens.
            return Assert.IsType<CustomizeCoffeeActivity>(AppHost.TapItem(ActivityStack.Top, Recipe<Cappuccino>().RecipeName));
        }

        private static View WayOfPreparationRow(Activity screen)
        {
            // The row is found by its localized title, not by its position in the list.
            return AppHost.Row(screen, Resource.Id.recyclerView, AppHost.Text("App_Recipe_WayOfPreparation"));
        }

        private static string FirstStep(View row)
        {
            return row.FindViewById<TextView>(Resource.Id.textview_first_step).Text;
        }

        private static T Recipe<T>() where T : ICoffeeRecipe
        {
            return Ioc.Default.GetRequiredService<IRecipeService>().GetDefaultRecipes().OfType<T>().Single();
        }

        private static RecipeItemLookUp Item(ICoffeeRecipe recipe, ItemType type)
        {
            // Only RecipeItemLookUp items are searched, since their SelectedValue is what the
            // espresso test compares.
            return recipe.RecipeItems.OfType<RecipeItemLookUp>().Single(i => i.ItemType == type);
        }

        private static short Id(ICoffeeRecipe recipe, ItemType type)
        {
            // Searches all recipe items of the type; Single throws if the recipe has none or
            // several.
            return recipe.RecipeItems.Single(i => i.ItemType == type).ReadWriteCommand.CommandId;
        }

        #endregion
    }
}
