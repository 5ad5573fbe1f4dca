/*
 * Milk recipe with no coffee, water, strength, profile or temperature. Plain and frothy milk stay
 * on, it is sized by total volume up to 360, and it allows a single cup only.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;

namespace SyroRex.Model.CoffeeRecipes
{
    public class Milk : CoffeeRecipe
    {
        public Milk() : base(CoffeeRecipeType.Milk)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Milch");
            RecipeIcon = RecipeIcon.Milk;
            HasProfile = false;
            IsRecipeSupportsTwoCups = false;
            NoOfCups = 0;
            HasWater = false;
            HasCoffee = false;
            HasTemperature = false;
            HasStrength = false;
            HasFrothyMilk = true;
            HasTotalVolume = true;
            MaxVolume = 360;
        }
    }
}
