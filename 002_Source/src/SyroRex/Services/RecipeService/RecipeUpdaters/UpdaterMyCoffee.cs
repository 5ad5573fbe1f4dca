/*
 * Forwards both operations to the updater of a MyCoffee's BaseRecipe and passes the MyCoffee
 * itself, so the base rules act on its own items; any other recipe type is left unchanged and
 * yields a total of 0.
 */
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
    class UpdaterMyCoffee : IRecipeUpdater
    {
        /// <summary>
        /// Remembers the last recipe passed in, which the parameterless overload reads.
        /// </summary>
        private MyCoffee myCoffee;

        public void UpdateRecipe(ICoffeeRecipe coffeeRecipe, IRecipeItem changedRecipeItem)
        {
            myCoffee = coffeeRecipe as MyCoffee;

            if (myCoffee != null && myCoffee.BaseRecipe.RecipeUpdater != null)
            {
                myCoffee.BaseRecipe.RecipeUpdater.UpdateRecipe(coffeeRecipe, changedRecipeItem);
            }
        }

        public int GetCurrentTotalVolume(ICoffeeRecipe coffeeRecipe)
        {
            myCoffee = coffeeRecipe as MyCoffee;
            return GetCurrentTotalVolume();
        }

        public int GetCurrentTotalVolume() => myCoffee?.BaseRecipe?.RecipeUpdater?.GetCurrentTotalVolume(myCoffee) ?? 0;
    }
}
