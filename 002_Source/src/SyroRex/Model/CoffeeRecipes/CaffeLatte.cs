/*
 * Caffe latte recipe with a localized name, two-cup support and a way-of-preparation setting. It
 * keeps the base's milk but drops water and frothy milk, and is sized by total volume capped at
 * 360.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;

namespace SyroRex.Model.CoffeeRecipes
{
    public class CaffeLatte : CoffeeRecipe
    {
        public CaffeLatte() : base(CoffeeRecipeType.CaffeLatte)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Caffellatte");
            RecipeIcon = RecipeIcon.CaffeLatte;
            IsRecipeSupportsTwoCups = true;
            NoOfCups = 0;
            HasWayOfPreparation = true;
            HasWater = false;
            HasFrothyMilk = false;
            HasTotalVolume = true;
            MaxVolume = 360;
        }
    }
}
