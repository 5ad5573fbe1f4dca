/*
 * Grid of the MyCoffee recipes. The HUD shown in OnCreate stays up until GetGridItemsAsync has
 * fetched the recipes from IRecipeService. Tapping an item navigates to CustomizeCoffee with that
 * recipe and a fixed key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services;
using SyroRex.Services.Localization;
using SyroRex.Services.RecipeService;
using SyroRex.Services.NavigationService;

namespace SyroRex.Droid
{
	[Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MakeMyCoffeesActivity : CoffeesActivityAsync
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			InitializeToolbar(Ioc.Default.GetRequiredService<ILocalizationService>().GetString("App_Nav_MakeCoffee"), true);
			AndroidHUD.AndHUD.Shared.Show(this, null, -1, AndroidHUD.MaskType.Clear);
		}

        internal async override Task<List<GridItem>> GetGridItemsAsync()
        {
			IEnumerable<ICoffeeRecipe> myCoffeeRecipes;
			try
			{
				myCoffeeRecipes = await Ioc.Default.GetRequiredService<IRecipeService>().GetFullyLoadedMyCoffeeRecipes();
			}
			finally
			{
				// In a finally block, so the HUD closes even when loading throws.
				AndroidHUD.AndHUD.Shared.Dismiss(this);
			}
			// One command serves every item; the parameter is cast back to ICoffeeRecipe, matching
			// the recipe given to each GridItem.
			var command = new RelayCommand<object>(obj =>
			{
				// The parameter is an object array holding the recipe and then the string
				// "bluetooth_kaffeebezug".
				Ioc.Default.GetRequiredService<INavigationService>().NavigateTo(NavigationViews.CustomizeCoffee, new object[] {(ICoffeeRecipe)obj, "bluetooth_kaffeebezug"});
			});

			return myCoffeeRecipes.Select(r => new GridItem(CoffeeIconTransformer.TransformToResource(r.RecipeIcon), r.RecipeName, command, r)).ToList();
        }

    }
}
