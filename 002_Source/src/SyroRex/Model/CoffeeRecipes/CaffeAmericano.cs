/*
 * Americano recipe: it takes its display name from the localization service and allows a single
 * cup only. It has no milk or frothy milk and is sized by total volume up to 360, while water and
 * temperature stay on from the base defaults.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Model.CoffeeRecipes
{
    public class CaffeAmericano : CoffeeRecipe
    {
        public CaffeAmericano() : base(CoffeeRecipeType.Americano)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Americano");
            RecipeIcon = RecipeIcon.Americano;
            IsRecipeSupportsTwoCups = false;
            NoOfCups = 0;
            HasMilk = false;
            HasFrothyMilk = false;
            HasTotalVolume = true;
            MaxVolume = 360;
        }
    }
}
