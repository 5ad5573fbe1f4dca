/*
 * Supplies the grid for the make-coffee screen: a tile per default recipe plus a final my-coffee
 * tile. Recipe tiles open the customize view with the tapped recipe and a fixed tag string that
 * differs from the one the recipe-setting screen passes. The last tile opens the make-my-coffees
 * view. Services are resolved from the Ioc container at each use instead of through the base
 * class's Navigation and Localization members.
 */
using Android.App;
using Android.Runtime;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services.Localization;
using SyroRex.Services.RecipeService;
using SyroRex.Services.NavigationService;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SyroRex.Droid
{
    [Android.App.Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class MakeCoffeesActivity : CoffeesActivityAsync
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            InitializeToolbar(Ioc.Default.GetRequiredService<ILocalizationService>().GetString("App_Nav_MakeCoffee"), true);
        }

        /// <summary>
        /// Nothing here awaits, so the list is built synchronously and handed back as an already
        /// completed task through Task.FromResult.
        /// </summary>
        internal override Task<List<GridItem>> GetGridItemsAsync()
        {
            var recipeService = Ioc.Default.GetRequiredService<IRecipeService>();
            var defaultRecipes = recipeService.GetDefaultRecipes().ToList();

            // The navigation service is looked up when a tile is tapped, not when the grid is
            // built, and the tapped recipe arrives as the command parameter.
            RelayCommand<object> gotoCustomizeCoffee = new RelayCommand<object>((obj) => Ioc.Default.GetRequiredService<INavigationService>().NavigateTo(NavigationViews.CustomizeCoffee, new object[] { (ICoffeeRecipe)obj, "bluetooth_kaffeebezug" }));


            var gridItems = defaultRecipes.Select(r => new GridItem(CoffeeIconTransformer.TransformToResource(r.RecipeIcon), r.RecipeName, gotoCustomizeCoffee, r)).ToList();

            RelayCommand<object> gotoCreateCoffee = new RelayCommand<object>((obj) => Ioc.Default.GetRequiredService<INavigationService>().NavigateTo(NavigationViews.MakeMyCoffees));

            gridItems.Add(new GridItem(Resource.Drawable.icon_mycoffee, Ioc.Default.GetRequiredService<ILocalizationService>().GetString("App_MyCoffee"), gotoCreateCoffee, null));

            return Task.FromResult(gridItems);
        }
    }
}
