/*
 * Lists the default recipes from the recipe service as a grid. Tapping one closes this screen with
 * an Ok result that carries that recipe.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Droid;
using SyroRex.Droid.Util;
using Android.Graphics.Drawables;
using Android.Graphics;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using AndroidX.AppCompat.App;
using SyroRex.Services.RecipeService;
using SyroRex.Services.NavigationService;

namespace SyroRex.Droid
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CoffeeSymbolActivity : CoffeesActivitySync
    {
        #region CoffeesActivitySync Implementation

        internal override List<GridItem> GetGridItems()
        {
            List<ICoffeeRecipe> recipes = Ioc.Default.GetRequiredService<IRecipeService>().GetDefaultRecipes().ToList();

            // A single command serves every cell, so it tells recipes apart only by obj and
            // captures no recipe of its own.
            var command = new RelayCommand<object>(obj =>
            {
                Navigation.GoBackWithResult(ResultCode.Ok, obj);
            });

            // Cells keep the order of GetDefaultRecipes. Icons are mapped through
            // CoffeeIconTransformer, and the recipe name becomes the cell label.
            return recipes.Select(r => new GridItem(CoffeeIconTransformer.TransformToResource(r.RecipeIcon), r.RecipeName, command, r)).ToList();
        }
        #endregion
    }
}
