/*
 * Hot water recipe: the base's water is the only ingredient left, and it allows a single cup only.
 * Temperature, total volume and the 500 cap are set explicitly to the same values the base already
 * gives.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;

namespace SyroRex.Model.CoffeeRecipes
{
    public class HotWater : CoffeeRecipe
    {
        public HotWater() : base(CoffeeRecipeType.HotWater)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Wasser");
            RecipeIcon = RecipeIcon.Water;
            IsRecipeSupportsTwoCups = false;
            NoOfCups = 0;
            HasProfile = false;
            HasStrength = false;
            HasCoffee = false;
            HasMilk = false;
            HasFrothyMilk = false;
            HasTemperature = true;
            HasTotalVolume = false;
            MaxVolume = 500;
        }
    }
}
