/*
 * Edits machine recipes and MyCoffees through the app's screens on a simulated machine and checks
 * the numbers and text that reach the machine. The Lungo test saves a coffee amount 50 above the
 * factory value, then resets it. The MyCoffee theory creates one from a named drink, renames it
 * and changes its symbol. It then reloads and makes it, deletes it and checks its enabled flag.
 * Tap clicks a view, runs the UI and returns the new top activity, so calls chain from screen to
 * screen. Command ids are taken from the first MyCoffee in the machine's recipe list, fetched
 * before the new one is created.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using CoffeeMachineSimulator;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Core;
using SyroRex.Droid;
using SyroRex.Droid.CoffeeMachineConnector;
using SyroRex.Model;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services.CoffeeMachine;
using SyroRex.Services.Localization;
using SyroRex.Services.NavigationService;
using SyroRex.Services.RecipeService;
using Xunit;

namespace SyroRex.Tests.App
{
    /// <summary>
    /// Editing the machine's recipes and the MyCoffees from the app's screens on a simulated machine.
    /// </summary>
    [Collection("App")]
    public class RecipeEditingTests
    {
        /// <summary>
        /// Command id of the MyCoffee counter on the simulated machine.
        /// </summary>
        private const short MyCoffeeCounter = 208;

        [Fact]
        public void LungoAmountIsSavedThenResetToTheFactoryValue()
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect("768100071");
            // Goes from the default Lungo to its single RecipeItemFluid of type Coffee and takes
            // that item's command id.
            short coffee = Ioc.Default.GetRequiredService<IRecipeService>().GetDefaultRecipes().OfType<Lungo>().Single()
                .RecipeItems.OfType<RecipeItemFluid>().Single(i => i.ItemType == ItemType.Coffee).ReadWriteCommand.CommandId;
            // The factory value is read before editing, so both the save and the reset are checked
            // against it.
            int factory = machine.GetNumber(coffee);

            Activity screen = AppHost.TapItem(AppHost.Open(NavigationViews.CreateRecipeCoffees), "Lungo");
            SeekBar amount = CoffeeRow(screen).FindViewById<SeekBar>(Resource.Id.seekbar_value);
            // Adds 50: with a factory value of 110, the machine must hold 160 after saving and the
            // row must show "160 ml".
            amount.Drag(amount.Progress + 50);
            Tap(screen, Resource.Id.button_save);
            // Saving returns to the CreateRecipeActivity list.
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is CreateRecipeActivity));
            Assert.Equal(factory + 50, machine.GetNumber(coffee));

            screen = AppHost.TapItem(ActivityStack.Top, "Lungo");
            Assert.Equal($"{factory + 50} ml", CoffeeRow(screen).FindViewById<TextView>(Resource.Id.textview_value).Text);
            Tap(screen, Resource.Id.button_reset);
            // The reset is checked on the open screen: the row text must return to the factory
            // value, and so must the machine.
            Assert.True(AppHost.WaitFor(() => CoffeeRow(screen).FindViewById<TextView>(Resource.Id.textview_value).Text == $"{factory} ml"));
            Assert.Equal(factory, machine.GetNumber(coffee));
            Assert.Empty(AppHost.Errors);
        }

        /// <summary>
        /// Each row gives a serial number, a drink name, and the enabled value expected after
        /// creating and after deleting the MyCoffee.
        /// </summary>
        [Theory]
        [InlineData("960100072", "Cappuccino", 2, 1)]
        [InlineData("81010000073", "Milch", 1, 0)]
        [InlineData("81010000074", "Cappuccino", 1, 0)]
        [InlineData("660100075", "Kaffee", 1, 0)]
        public void MyCoffeeIsCreatedChangedMadeAndDeleted(string serialNumber, string drinkName, int enabled, int disabled)
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect(serialNumber);
            IRecipeService recipes = Ioc.Default.GetRequiredService<IRecipeService>();
            ICoffeeRecipe drink = recipes.GetDefaultRecipes().Single(r => r.RecipeName == drinkName);
            // The cast gives access to CoffeeRecipes, ReloadRecipes and Model.
            var app = (AppCoffeeMachine)AppHost.Connector.SelectedCoffeeMachine;
            MyCoffee myCoffee = app.CoffeeRecipes.OfType<MyCoffee>().First();
            // Opens the MyCoffees screen and taps the create item there.
            Activity screen = AppHost.TapItem(AppHost.Open(NavigationViews.MyCoffees), AppHost.Text("App_Nav_CreateRecipe"));
            Tap(screen, Resource.Id.layout_create_recipe);
            // Picks the drink on the next screen and saves it as a MyCoffee.
            Tap(AppHost.TapItem(ActivityStack.Top, drinkName), Resource.Id.button_save);
            // Waits until the MyCoffees list shows the new MYCOFFEE1.
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is MyCoffeesActivity && AppHost.Item(ActivityStack.Top, "MYCOFFEE1") != null));
            short type = Id(myCoffee, "RecipeItemType"), icon = Id(myCoffee, "RecipeItemIcon");
            // After creation, the enabled flag must equal the row's value and the type must equal
            // the drink's JobProductParameter.
            Assert.Equal((enabled, drink.JobProductParameter), (machine.GetNumber(Id(myCoffee, "RecipeItemEnabled")), machine.GetNumber(type)));
            RecipeItemFluid fluid = drink.RecipeItems.OfType<RecipeItemFluid>().First();
            // The MyCoffee item whose type matches the drink's first fluid item must hold a copy
            // of the drink's amount.
            short amountId = myCoffee.RecipeItems.OfType<RecipeItemFluid>().Single(i => i.ItemType == fluid.ItemType).ReadWriteCommand.CommandId;
            int amount = machine.GetNumber(amountId);
            Assert.Equal(machine.GetNumber(fluid.ReadWriteCommand.CommandId), amount);

            screen = AppHost.TapItem(ActivityStack.Top, "MYCOFFEE1");
            Tap(screen, Resource.Id.layout_change_name);
            AlertDialog rename = AppHost.TopDialog();
            ((EditText)rename.View).Text = "Morgen";
            // The name is entered as "Morgen"; the list and the machine later show it as "MORGEN".
            rename.PressButton(DialogButtons.Positive);
            // Tap returns the symbol screen, where Macchiato is picked.
            AppHost.TapItem(Tap(screen, Resource.Id.layout_change_symbol), "Macchiato");
            Tap(screen, Resource.Id.button_save);
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is MyCoffeesActivity && AppHost.Item(ActivityStack.Top, "MORGEN") != null));
            // The name is stored in upper case, and the amount is unchanged by the rename and the
            // symbol change.
            Assert.Equal(("MORGEN", amount), (machine.GetText(Id(myCoffee, "RecipeItemName")), machine.GetNumber(amountId)));
            // The icon is stored as Macchiato converted for the machine's model family.
            Assert.Equal((RecipeIcon.Macchiato.ToInt(app.Model.ToModelFamily()), drink.JobProductParameter), (machine.GetNumber(icon), machine.GetNumber(type)));

            // a new start reads the MyCoffee back from the machine, and it is made
            app.ReloadRecipes();
            // Loads the items of the MyCoffee read back from the machine; its BaseRecipe must be
            // the drink's type.
            var readBack = (MyCoffee)AppHost.Pump(recipes.LoadRecipeWithRecipeItems(app.CoffeeRecipes.OfType<MyCoffee>().First(), false));
            Assert.IsType(drink.GetType(), readBack.BaseRecipe);
            // The returned task is discarded; the counter reaching 1 shows that the drink was
            // made.
            _ = Ioc.Default.GetRequiredService<ICoffeeMachineService>().MakeCoffee(readBack, 1);
            Assert.True(AppHost.WaitFor(() => machine.GetNumber(MyCoffeeCounter) == 1));

            ActivityStack.Top.Finish();
            // Reopens the MyCoffees screen, opens MORGEN and taps reset.
            Tap(AppHost.TapItem(AppHost.Open(NavigationViews.MyCoffees), "MORGEN"), Resource.Id.button_reset);
            AppHost.TopDialog().PressButton(DialogButtons.Positive);
            // After the confirmed delete, the grid must hold only one child.
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is MyCoffeesActivity && ActivityStack.Top.FindViewById<GridView>(Resource.Id.gridview).ChildCount == 1));
            // The enabled flag must now equal the row's value for deleting.
            Assert.Equal(disabled, machine.GetNumber(Id(myCoffee, "RecipeItemEnabled")));
            Assert.Empty(AppHost.Errors);
        }

        #region Helpers

        private static Activity Tap(Activity screen, int view)
        {
            screen.FindViewById<View>(view).PerformClick();
            AppHost.RunUi();
            return ActivityStack.Top;
        }

        /// <summary>The id of a MyCoffee's item by its name (the item's class).</summary>
        private static short Id(ICoffeeRecipe recipe, string itemName)
        {
            // First is used, so if several items share the name, the first one wins.
            return recipe.RecipeItems.First(i => i.ItemName == itemName).ReadWriteCommand.CommandId;
        }

        private static View CoffeeRow(Activity screen)
        {
            return AppHost.Row(screen, Resource.Id.recyclerView, AppHost.Text("App_Recipe_Kaffee"));
        }

        #endregion
    }
}
