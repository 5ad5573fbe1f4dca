/*
 * Cappuccino recipe: it keeps frothy milk from the base while dropping water and plain milk, and
 * adds a way-of-preparation setting and a total volume up to 360. Two-cup support is not set and
 * so stays false.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;

namespace SyroRex.Model.CoffeeRecipes
{
    public class Cappuccino : CoffeeRecipe
    {
        public Cappuccino() : base(CoffeeRecipeType.Cappuccino)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Cappuccino");
            RecipeIcon = RecipeIcon.Cappuccino;
            NoOfCups = 0;
            HasWayOfPreparation = true;
            HasWater = false;
            HasMilk = false;
            HasTotalVolume = true;
            MaxVolume = 360;
        }
    }
}
