using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
    /// <summary>
    /// Keeps the amounts of a recipe in range when one of its items changes.
    /// </summary>
    public interface IRecipeUpdater
    {
        void UpdateRecipe(ICoffeeRecipe coffeeRecipe, IRecipeItem changedRecipeItem);

        int GetCurrentTotalVolume(ICoffeeRecipe coffeeRecipe);

        int GetCurrentTotalVolume();
    }
}
