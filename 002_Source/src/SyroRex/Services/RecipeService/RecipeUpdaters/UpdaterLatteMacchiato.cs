/*
 * Applies a total range of 60 to 360 and clamps milk, frothy-milk and total-volume items to
 * 20..240, so a single milk item can sit below the 60 total minimum.
 */
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using System.Linq;

namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
    internal class UpdaterLatteMacchiato : BaseRecipeUpdater
    {
        protected override int GetMaxVolume() => 360;

        protected override int GetMinVolume() => 60;

        protected override void FixIngredience()
        {
            CurrentRecipe?.RecipeItems?.OfType<RecipeItemFluid>().Where(s => s.ItemType == ItemType.TotalVolume || s.ItemType == ItemType.Milk || s.ItemType == ItemType.FrothyMilk).ToList().ForEach(recipeItemFluid =>
            {
                FixMinMax(recipeItemFluid, 20, 240);
            });
        }
    }
}
