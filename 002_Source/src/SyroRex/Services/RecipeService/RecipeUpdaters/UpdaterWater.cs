/*
 * Applies a total range of 30 to 500 and clamps each water item to the same 30..500 span once the
 * base class has fitted the total.
 */
using System.Linq;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
    internal class UpdaterWater : BaseRecipeUpdater
    {
        protected override int GetMaxVolume() => 500;

        protected override int GetMinVolume() => 30;

        protected override void FixIngredience()
        {
            CurrentRecipe?.RecipeItems?.OfType<RecipeItemFluid>().Where(s => s.ItemType == ItemType.Water).ToList().ForEach(recipeItemFluid =>
            {
                FixMinMax(recipeItemFluid, 30, 500);
            });
        }
    }
}
