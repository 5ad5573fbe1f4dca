/*
 * Supplies the grid for the recipe-setting screen: one tile per default recipe from the recipe
 * service, then a closing tile for the user's own coffees. Recipe tiles share one command that
 * opens the customize view with the tapped recipe and a fixed tag string. The last tile opens the
 * my-coffees view.
 */
using Android.App;
using Android.Runtime;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services.Localization;
using SyroRex.Services.RecipeService;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SyroRex.Droid
{
    [Android.App.Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class CreateRecipeActivity : CoffeesActivitySync
    {

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            InitializeToolbar(Localization.GetString("App_Nav_SetCoffeeRecipe"), true);
        }

        internal override List<GridItem> GetGridItems()
        {
            var defaultRecipes = Ioc.Default.GetRequiredService<IRecipeService>().GetDefaultRecipes().ToList();

            // One command serves every recipe tile and the recipe travels as the tile's Parameter,
            // so the cast holds only for the recipe tiles built on the next line.
            RelayCommand<object> gotoCustomizeCoffee = new RelayCommand<object>((obj) => Navigation.NavigateTo(NavigationViews.CustomizeCoffee, new object[] { (ICoffeeRecipe)obj, "bluetooth_rezepte" }));

            var gridItems = defaultRecipes.Select(r => new GridItem(CoffeeIconTransformer.TransformToResource(r.RecipeIcon), r.RecipeName, gotoCustomizeCoffee, r)).ToList();

            RelayCommand<object> gotoMyCoffees = new RelayCommand<object>((obj) => Navigation.NavigateTo(NavigationViews.MyCoffees));

            // Added after the recipes, so it is always the last tile; gotoMyCoffees ignores its
            // null parameter.
            gridItems.Add(new GridItem(Resource.Drawable.icon_mycoffee, Localization.GetString("App_MyCoffee"), gotoMyCoffees, null));

            return gridItems;
        }
    }
}
