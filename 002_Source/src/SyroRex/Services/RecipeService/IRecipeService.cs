/*
 * Recipe operations used by the app's screens: sending a recipe or a temporary recipe, resetting
 * one to defaults, creating, deleting and loading MyCoffee recipes, caching, reacting to a changed
 * recipe item and setting the aroma pre-selection. MakeMyCoffeesActivity calls
 * GetFullyLoadedMyCoffeeRecipes to fill its grid.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyroRex.Model.AromaPreSelect;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Services.RecipeService
{
    public interface IRecipeService
    {
        Task SendRecipeToCoffeeMachine(ICoffeeRecipe recipe);

        void ResetToDefaultSettings(ICoffeeRecipe coffeeRecipe);

        Task<List<ICoffeeRecipe>> GetFullyLoadedMyCoffeeRecipes();

        IEnumerable<ICoffeeRecipe> GetDefaultRecipes();

        /// <summary>
        /// The address parameter is optional and defaults to 0 when left out.
        /// </summary>
        Task<ICoffeeRecipe> CreateMyCoffeeRecipe(ICoffeeRecipe baseRecipe, bool baseOnMyCoffee, int myCoffeeRecipeAddress = 0);

        Task DeleteMyCoffeeRecipe(ICoffeeRecipe coffeeRecipe);

        bool MyCoffeeRecipeAvailable();

        Task<bool> MyCoffeeRecipeAvailableGetValues();

        Task SendTemporaryRecipe(ICoffeeRecipe coffeeRecipe);

        void AddRecipeToCache(ICoffeeRecipe coffeeRecipe);

        Task<ICoffeeRecipe> LoadRecipeWithRecipeItems(ICoffeeRecipe coffeeRecipe, bool useCachedRecipe);

        Task LoadRecipeBaseType(MyCoffee myCoffee);

        ICoffeeRecipe RecipeItemValueChanged(ICoffeeRecipe coffeeRecipe, IRecipeItem changedRecipeItem);

        Task SetAromaPreSelect(AromaPreSelect aromaSelection);
    }
}
