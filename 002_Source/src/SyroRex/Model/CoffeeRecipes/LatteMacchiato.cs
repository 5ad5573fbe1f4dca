/*
 * Latte macchiato recipe: water is off, both milk and frothy milk are on, and it is sized by total
 * volume up to 360. Two-cup support is not set and stays false.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;

namespace SyroRex.Model.CoffeeRecipes
{
    public class LatteMacchiato : CoffeeRecipe
    {
        public LatteMacchiato() : base(CoffeeRecipeType.LatteMacchiato)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Macchiato");
            RecipeIcon = RecipeIcon.Macchiato;
            NoOfCups = 0;
            HasWater = false;
            HasMilk = true;
            HasFrothyMilk = true;
            HasTotalVolume = true;
            MaxVolume = 360;
        }
    }
}
