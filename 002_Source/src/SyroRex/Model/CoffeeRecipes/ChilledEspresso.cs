/*
 * Chilled espresso recipe with the smallest cap of the shown recipes at 70 and with two-cup
 * support. It is coffee only, with water and both milks off, and it has no temperature setting
 * because it is marked chilled.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Model.CoffeeRecipes
{
    public class ChilledEspresso : CoffeeRecipe
    {
        public ChilledEspresso() : base(CoffeeRecipeType.ChilledEspresso)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_ChilledEspresso");
            RecipeIcon = RecipeIcon.ChilledEspresso;
            IsRecipeSupportsTwoCups = true;
            NoOfCups = 0;
            HasWater = false;
            HasMilk = false;
            HasFrothyMilk = false;
            MaxVolume = 70;
            HasTemperature = false;
            IsChilled = true;
        }
    }
}
