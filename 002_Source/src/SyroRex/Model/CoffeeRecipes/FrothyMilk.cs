/*
 * Frothy milk recipe: coffee, water, plain milk, strength and profile are off, while frothy milk
 * and temperature stay on from the base. MaxVolume keeps the base cap of 500, since it is not
 * overridden.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Adapters.Communication;
using SyroRex.Services.Localization;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.TalraroCommands;

namespace SyroRex.Model.CoffeeRecipes
{
    public class FrothyMilk : CoffeeRecipe
    {
        public FrothyMilk() : base(CoffeeRecipeType.FrothyMilk)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Milchschaum");
            RecipeIcon = RecipeIcon.FrothyMilk;
            NoOfCups = 0;
            HasProfile = false;
            HasStrength = false;
            HasCoffee = false;
            HasWater = false;
            HasMilk = false;
        }
    }
}
