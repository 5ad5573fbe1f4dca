/*
 * Chilled lungo recipe with the same flags as the chilled espresso but a 240 cap. It supports two
 * cups; water, milk, frothy milk and temperature are off, and IsChilled is set.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Model.CoffeeRecipes
{
    public class ChilledLungo : CoffeeRecipe
    {
        public ChilledLungo() : base(CoffeeRecipeType.ChilledLungo)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_ChilledLungo");
            RecipeIcon = RecipeIcon.ChilledLungo;
            IsRecipeSupportsTwoCups = true;
            NoOfCups = 0;
            HasWater = false;
            HasMilk = false;
            HasFrothyMilk = false;
            MaxVolume = 240;
            HasTemperature = false;
            IsChilled = true;
        }
    }
}
