/*
 * Applies a total range of 20 to 360 and clamps water and total-volume items to 20..240;
 * UpdateRecipe's final total rewrite overwrites the total-volume item's clamped value.
 */
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using System.Linq;

namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
    internal class UpdaterAmericano : BaseRecipeUpdater
    {
        protected override int GetMaxVolume() => 360;

        protected override int GetMinVolume() => 20;

        protected override void FixIngredience()
        {
            CurrentRecipe?.RecipeItems?.OfType<RecipeItemFluid>().Where(s => s.ItemType == ItemType.TotalVolume || s.ItemType == ItemType.Water).ToList().ForEach(recipeItemFluid =>
            {
                FixMinMax(recipeItemFluid, 20, 240);
            });
        }
    }
}
