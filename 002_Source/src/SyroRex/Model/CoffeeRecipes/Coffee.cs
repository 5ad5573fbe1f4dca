/*
 * Coffee recipe with a localized name, two-cup support and a 240 cap. Water and both milks are
 * off, leaving strength, profile, coffee amount and temperature from the base.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Model.CoffeeRecipes
{
    public class Coffee : CoffeeRecipe
    {
        public Coffee() : base(CoffeeRecipeType.Coffee)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Kaffee");
            RecipeIcon = RecipeIcon.Coffee;
            IsRecipeSupportsTwoCups = true;
            NoOfCups = 0;
            HasWater = false;
            HasMilk = false;
            HasFrothyMilk = false;
            MaxVolume = 240;
        }
    }
}
