/*
 * Chilled Americano recipe: single cup, no milk or frothy milk, total volume up to 360, and the
 * temperature setting turned off. IsChilled can only be set from a subclass like this one, because
 * its setter is protected.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Model.CoffeeRecipes
{
    public class ChilledCaffeAmericano : CoffeeRecipe
    {
        public ChilledCaffeAmericano() : base(CoffeeRecipeType.ChilledAmericano)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_ChilledCaffeAmericano");
            RecipeIcon = RecipeIcon.ChilledAmericano;
            IsRecipeSupportsTwoCups = false;
            NoOfCups = 0;
            HasMilk = false;
            HasFrothyMilk = false;
            HasTotalVolume = true;
            MaxVolume = 360;
            HasTemperature = false;
            IsChilled = true;
        }
    }
}
