/*
 * Applies a total range of 40 to 360 and, after the base class has adjusted the total, clamps milk
 * and frothy-milk items to 40..240.
 */
using System.Linq;
using SyroRex.Model.CoffeeRecipeItems;

namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
    internal class UpdaterWarmMilk : BaseRecipeUpdater
    {
        protected override int GetMaxVolume() => 360;

        protected override int GetMinVolume() => 40;

        protected override void FixIngredience()
        {
            CurrentRecipe?.RecipeItems?.OfType<RecipeItemFluid>().Where(s => s.ItemType == ItemType.Milk || s.ItemType == ItemType.FrothyMilk).ToList().ForEach(recipeItemFluid =>
            {
                FixMinMax(recipeItemFluid, 40, 240);
            });
        }
    }
}
