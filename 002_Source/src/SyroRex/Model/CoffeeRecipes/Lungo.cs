/*
 * Lungo recipe with a single cup only, a 240 cap, and water and both milks off. Only the 7 table
 * in Addresses maps Lungo, so GetBaseAddress throws for other families.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Model.CoffeeRecipes
{
    public class Lungo : CoffeeRecipe
    {
        public Lungo() : base(CoffeeRecipeType.Lungo)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Lungo");
            RecipeIcon = RecipeIcon.Lungo;
            IsRecipeSupportsTwoCups = false;
            NoOfCups = 0;
            HasWater = false;
            HasMilk = false;
            HasFrothyMilk = false;
            MaxVolume = 240;
        }
    }
}
