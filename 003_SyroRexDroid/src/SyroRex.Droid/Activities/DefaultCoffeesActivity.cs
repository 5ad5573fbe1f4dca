/*
 * Lets the user pick a default recipe on which to base a MyCoffee slot. The slot's recipe comes in
 * as the first element of the navigation parameter array. Picking a recipe loads its machine
 * amounts, creates a MyCoffee from it at that slot's address and opens the customize screen for
 * result. When that screen returns Ok, this one closes too.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using SyroRex.Model.CoffeeRecipes;
using SyroRex.Droid;
using SyroRex.Droid.Util;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using AndroidX.AppCompat.App;
using SyroRex.Services.RecipeService;
using SyroRex.Services.NavigationService;

namespace SyroRex.Droid
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DefaultCoffeesActivity : CoffeesActivitySync
    {
        MyCoffee? _myCoffeeRecipe;
        
        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);
            if (Intent is null)
            {
                throw new InvalidOperationException("Intent not found");
            }
            // No parameter, an empty array, or a first element that is not a MyCoffee all leave
            // _myCoffeeRecipe null.
            _myCoffeeRecipe = Ioc.Default.GetRequiredService<INavigationService>().GetAndRemoveParameter<object[]>(Intent)?.FirstOrDefault() as MyCoffee;
            // Falls back to the literal title TOOLBAR when there is no slot recipe.
            InitializeToolbar(_myCoffeeRecipe?.RecipeName ?? "TOOLBAR", true);
        }
        
        #region CoffeesActivitySync Implementation

        internal override List<GridItem> GetGridItems()
        {
            IRecipeService recipeService = Ioc.Default.GetRequiredService<IRecipeService>();

            List<ICoffeeRecipe> recipes = recipeService.GetDefaultRecipes().ToList();

            var command = new RelayCommand<object>(async obj =>
            {
                // Items that are not recipes are ignored. The command is async void, so the grid
                // is not blocked while loading and creating run.
                if (obj is ICoffeeRecipe r)
                {
                    // the MyCoffee starts from the amounts that the machine keeps for the recipe
                    await recipeService.LoadRecipeWithRecipeItems(r, false);
                    // Without a slot recipe, the address passed is 0.
                    ICoffeeRecipe newRecipe = await recipeService.CreateMyCoffeeRecipe(r, baseOnMyCoffee: false, myCoffeeRecipeAddress: _myCoffeeRecipe?.RecipeBaseAddress ?? 0 );
                    Ioc.Default.GetRequiredService<INavigationService>().NavigateToForResult(NavigationViews.CustomizeCoffee, 0, new object[] { newRecipe, "change_mycoffee" });
                }
            });

            return recipes.Select(r => new GridItem(CoffeeIconTransformer.TransformToResource(r.RecipeIcon), r.RecipeName, command, r)).ToList();
        }
        #endregion

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Any result other than Ok, such as backing out of customizing, keeps the list open
            // for another pick.
            if (resultCode != Result.Ok)
            {
                return;
            }

            Finish();
        }
    }
}
