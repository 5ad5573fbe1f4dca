/*
 * Espresso recipe with two-cup support, a 240 cap, and water and both milks switched off.
 * ICoffeeRecipe is listed again here, although the base class already implements it.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Model.CoffeeRecipes
{
    public class Espresso : CoffeeRecipe, ICoffeeRecipe
    {
        public Espresso() : base(CoffeeRecipeType.Espresso)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Espresso");
            RecipeIcon = RecipeIcon.Espresso;
            IsRecipeSupportsTwoCups = true;
            NoOfCups = 0;
            HasWater = false;
            HasMilk = false;
            HasFrothyMilk = false;
            MaxVolume = 240;
        }
    }
}
