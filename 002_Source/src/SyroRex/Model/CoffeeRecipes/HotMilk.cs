/*
 * Hot milk recipe: plain milk from the base is the only ingredient left. It has temperature on,
 * supports two cups and keeps the base cap of 500.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;

namespace SyroRex.Model.CoffeeRecipes
{
    public class HotMilk : CoffeeRecipe
    {
        public HotMilk() : base(CoffeeRecipeType.HotMilk)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_HeisseMilch");
            RecipeIcon = RecipeIcon.HotMilk;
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
