/*
 * Offers every RecipeIcon as a grid cell so the user can pick a new symbol for the recipe handed
 * over in the Intent. Tapping a cell writes that icon straight onto that recipe object and goes
 * back. No result is returned, so the calling screen sees the change only through the same recipe
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;

using SyroRex.Adapters.Communication;
using SyroRex.Droid.Adapters;
using SyroRex.Droid.Util;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Adapters;
using Android.Graphics.Drawables;

using Xamarin.Forms;
using Microsoft.Extensions.DependencyInjection;
using SyroRex.Services.NavigationService;
using SyroRex.Droid.Services;
using SyroRex.Model.CoffeeRecipes;

using static Android.App.ActionBar;
using SyroRex.Droid;
using SyroRex.Core;
using SyroRex.Model;

namespace SyroRex.Droid
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class AllCoffeeIconsActivity : CoffeesActivitySync
    {
        internal  override List<GridItem> GetGridItems()
        {
            if (Intent == null)
            {
                throw new ArgumentNullException(nameof(Intent));
            }

            ICoffeeRecipe? newRecipe = Navigation.GetAndRemoveParameter<ICoffeeRecipe>(Intent);

            var gridItems = new List<GridItem>();

            foreach (RecipeIcon recipeIcon in Enum.GetValues(typeof(RecipeIcon)).Cast<RecipeIcon>())
            {
                var gridItem = new GridItem(CoffeeIconTransformer.TransformToResource(recipeIcon), recipeIcon.ToString(), (obj) =>
                {
                    // The lambda casts obj back to a RecipeIcon. The recipe is changed in place,
                    // and CreateCoffeeActivity.OnResume reads it again to refresh its icon and
                    // title.
                    newRecipe.RecipeIcon = (RecipeIcon)obj;
                    Navigation.GoBack();
                }, recipeIcon);

                gridItems.Add(gridItem);
            }

            return gridItems;
        }
    }
}
