/*
 * Applies a total range of 20 to 360 and, after the base class has adjusted the total, clamps each
 * frothy-milk item to 30..500; other fluids follow only the base rules.
 */
using System.Linq;

namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
    class UpdateFrothyMilk : BaseRecipeUpdater
    {
        protected override int GetMaxVolume() => 360;

        protected override int GetMinVolume() => 20;

        protected override void FixIngredience()
        {
            CurrentRecipe?.RecipeItems?.OfType<Model.CoffeeRecipeItems.RecipeItemFluid>().Where(s => s.ItemType == Model.CoffeeRecipeItems.ItemType.FrothyMilk).ToList().ForEach(recipeItemFluid =>
            {
                FixMinMax(recipeItemFluid, 30, 500);
            });
        }
    }
}
