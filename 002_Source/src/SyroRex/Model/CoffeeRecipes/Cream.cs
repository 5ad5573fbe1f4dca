/*
 * Creme recipe, internal to this assembly, with two-cup support, a 240 cap, and coffee without
 * water or milk. Only the 7 table in Addresses maps Creme, so GetBaseAddress throws for other
 * families.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;

namespace SyroRex.Model.CoffeeRecipes
{
    class Cream : CoffeeRecipe
    {
        public Cream() : base(CoffeeRecipeType.Creme)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            RecipeName = localazationService.GetString("App_Creme");
            RecipeIcon = RecipeIcon.Creme;
            IsRecipeSupportsTwoCups = true;
            NoOfCups = 0;
            HasWater = false;
            HasMilk = false;
            HasFrothyMilk = false;
            MaxVolume = 240;
        }
    }
}
