/*
 * Applies a total range of 20 to 360 and, after the base fix, clamps coffee items to 20..240 and
 * frothy-milk items to 40..240.
 */
using System.Linq;
using SyroRex.Model.CoffeeRecipeItems;

namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
    internal class UpdaterCappuchino : BaseRecipeUpdater
    {
        protected override int GetMaxVolume() => 360;

        protected override int GetMinVolume() => 20;

        protected override void FixIngredience()
        {
            // The switch leaves every other fluid type here untouched, total-volume items
            // included.
            CurrentRecipe?.RecipeItems?.OfType<RecipeItemFluid>().ToList().ForEach(recipeItemFluid =>
            {
                switch (recipeItemFluid.ItemType)
                {
                    case ItemType.Coffee:
                        FixMinMax(recipeItemFluid, 20, 240);
                        break;
                    case ItemType.FrothyMilk:
                        FixMinMax(recipeItemFluid, 40, 240);
                        break;
                    default:
                        break;
                }
            });
        }
    }
}
