using System;
using System.Linq;
using Android.App;
using Android.Content;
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
using Xunit;

namespace SyroRex.Tests.App
{
    /// <summary>
    /// Editing the machine's recipes and the MyCoffees from the app's screens on a simulated machine.
    /// </summary>
    [Collection("App")]
    public class RecipeEditingTests
    {
        // MyCoffee 1 of a 900: enabled (2 on, 1 off), icon, name, type; its coffee amount (ml times ten)
        private const short MyCoffeeEnabled = 20000;
        private const short MyCoffeeIcon = 20001;
        private const short MyCoffeeName = 20002;
        private const short MyCoffeeType = 20003;
        private const short MyCoffeeCoffee = 20012;

        [Fact]
        public void LungoAmountIsSavedThenResetToTheFactoryValue()
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect("768100071");
            short coffee = CoffeeId(Ioc.Default.GetRequiredService<IRecipeService>().GetDefaultRecipes().OfType<Lungo>().Single());
            int factory = machine.GetNumber(coffee);

            Activity screen = Open(NavigationViews.CreateRecipeCoffees, "Lungo");
            SeekBar amount = CoffeeRow(screen).FindViewById<SeekBar>(Resource.Id.seekbar_value);
            amount.Drag(amount.Progress + 50);
            Tap(screen, Resource.Id.button_save);
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is CreateRecipeActivity));
            Assert.Equal(factory + 50, machine.GetNumber(coffee));

            screen = AppHost.TapItem(ActivityStack.Top, "Lungo");
            Assert.Equal($"{factory + 50} ml", CoffeeRow(screen).FindViewById<TextView>(Resource.Id.textview_value).Text);
            Tap(screen, Resource.Id.button_reset);
            Assert.True(AppHost.WaitFor(() => CoffeeRow(screen).FindViewById<TextView>(Resource.Id.textview_value).Text == $"{factory} ml"));
            Assert.Equal(factory, machine.GetNumber(coffee));
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public void MyCoffeeIsCreatedFromACappuccinoChangedAndDeleted()
        {
            using SimulatedCoffeeMachine machine = AppHost.Connect("960100072");
            Activity screen = Open(NavigationViews.MyCoffees, AppHost.Text("App_Nav_CreateRecipe"));
            Tap(screen, Resource.Id.layout_create_recipe);
            Tap(AppHost.TapItem(ActivityStack.Top, "Cappuccino"), Resource.Id.button_save);
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is MyCoffeesActivity && AppHost.Item(ActivityStack.Top, "MYCOFFEE1") != null));
            Assert.Equal((2, 3), (machine.GetNumber(MyCoffeeEnabled), machine.GetNumber(MyCoffeeType)));
            int amount = machine.GetNumber(MyCoffeeCoffee);
            Assert.Equal(machine.GetNumber(CoffeeId(Ioc.Default.GetRequiredService<IRecipeService>().GetDefaultRecipes().OfType<Cappuccino>().Single())), amount);

            screen = AppHost.TapItem(ActivityStack.Top, "MYCOFFEE1");
            Tap(screen, Resource.Id.layout_change_name);
            AlertDialog rename = AppHost.TopDialog();
            ((EditText)rename.View).Text = "Morgen";
            rename.PressButton(DialogButtons.Positive);
            AppHost.TapItem(Tap(screen, Resource.Id.layout_change_symbol), "Macchiato");
            Tap(screen, Resource.Id.button_save);
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is MyCoffeesActivity && AppHost.Item(ActivityStack.Top, "MORGEN") != null));
            Assert.Equal(("MORGEN", 6, amount), (machine.GetText(MyCoffeeName), machine.GetNumber(MyCoffeeIcon), machine.GetNumber(MyCoffeeCoffee)));

            Tap(AppHost.TapItem(ActivityStack.Top, "MORGEN"), Resource.Id.button_reset);
            AppHost.TopDialog().PressButton(DialogButtons.Positive);
            Assert.True(AppHost.WaitFor(() => ActivityStack.Top is MyCoffeesActivity && ActivityStack.Top.FindViewById<GridView>(Resource.Id.gridview).ChildCount == 1));
            Assert.Equal(1, machine.GetNumber(MyCoffeeEnabled));
            Assert.Empty(AppHost.Errors);
        }

        #region Helpers

        /// <summary>Opens the screen of the key from the home screen and taps its grid item of that name.</summary>
        private static Activity Open(string screen, string name)
        {
            Ioc.Default.GetRequiredService<INavigationService>().NavigateTo(screen);
            AppHost.RunUi();
            return AppHost.TapItem(ActivityStack.Top, name);
        }

        private static Activity Tap(Activity screen, int view)
        {
            screen.FindViewById<View>(view).PerformClick();
            AppHost.RunUi();
            return ActivityStack.Top;
        }

        private static short CoffeeId(ICoffeeRecipe recipe)
        {
            return recipe.RecipeItems.OfType<RecipeItemFluid>().Single(i => i.ItemType == ItemType.Coffee).ReadWriteCommand.CommandId;
        }

        private static View CoffeeRow(Activity screen)
        {
            return AppHost.Row(screen, Resource.Id.recyclerView, AppHost.Text("App_Recipe_Kaffee"));
        }

        #endregion
    }
}
