/*
 * Shows the user's saved coffee recipes, loaded asynchronously from the recipe service while a
 * busy overlay is on screen. Every tile, including an optional add tile, opens the create-coffee
 * view for a result. When that view reports Ok, the grid is refreshed.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using AndroidHUD;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services.Localization;
using SyroRex.Services.RecipeService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SyroRex.Droid
{
    [Android.App.Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class MyCoffeesActivity : CoffeesActivityAsync
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            InitializeToolbar(Localization.GetString("App_Nav_MyCoffees"), true);
        }

        internal override async Task<List<GridItem>> GetGridItemsAsync()
        {
            // The overlay stays up for the whole load and is dismissed just before the list is
            // returned.
            AndHUD.Shared.Show(this, maskType: MaskType.Clear);

            var recipeService = Ioc.Default.GetRequiredService<IRecipeService>();
            var fullRecipes = (await recipeService.GetFullyLoadedMyCoffeeRecipes()).ToList();

            // Opens the view with request code 0 and the tile's Parameter, which is a saved recipe
            // or null for the add tile.
            RelayCommand<object> gotoCreateCoffee = new RelayCommand<object>((obj) => Navigation.NavigateToForResult(NavigationViews.CreateCoffee, 0, obj));
            var gridItems = fullRecipes.Select(r => new GridItem(CoffeeIconTransformer.TransformToResource(r.RecipeIcon), r.RecipeName, gotoCreateCoffee, r)).ToList();

            // The add tile is appended only when MyCoffeeRecipeAvailable returns true, and it
            // always comes last.
            if (recipeService.MyCoffeeRecipeAvailable())
            {
                gridItems.Add(new GridItem(Resource.Drawable.icon_add, Localization.GetString("App_Nav_CreateRecipe"), gotoCreateCoffee, null));
            }

            AndHUD.Shared.Dismiss(this);

            return gridItems;
        }

        /// <summary>
        /// Any result other than Ok, such as a cancel, leaves the grid as it is.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            //on cancel
            if (resultCode != Result.Ok)
                return;

            //on selected
            Refresh();
        }
    }
}
