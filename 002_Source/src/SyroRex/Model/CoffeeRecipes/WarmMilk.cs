/*
 * Defines the warm milk recipe. Its name is looked up through the localization service from the
 * default Ioc container, so that service must be registered before a WarmMilk is created. Two cups
 * are allowed, the cup count starts at 0, and the profile, strength, coffee, water and frothy milk
 * options are all off.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;

namespace SyroRex.Model.CoffeeRecipes
{
    public class WarmMilk : CoffeeRecipe
    {
        public WarmMilk() : base(CoffeeRecipeType.WarmMilk)
        {
            var localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();
            RecipeName = localizationService.GetString("App_WarmeMilch");
            RecipeIcon = RecipeIcon.WarmMilk;
            IsRecipeSupportsTwoCups = true;
            NoOfCups = 0;
            HasProfile = false;
            HasStrength = false;
            HasCoffee = false;
            HasWater = false;
            HasFrothyMilk = false;
        }
    }
}
