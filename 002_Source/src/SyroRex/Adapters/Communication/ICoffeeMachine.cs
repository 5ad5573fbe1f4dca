using System.Collections.Generic;
using SyroRex.Model.CoffeeMachineSettings;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Adapters.Communication
{
    /// <summary>
    /// App-level view of one coffee machine: its serial number and the recipes and settings of its model.
    /// </summary>
    public interface ICoffeeMachine
    {
        string SerialNumber { get; }

        IList<ICoffeeRecipe> CoffeeRecipes { get; }

        IEnumerable<CoffeeMachineSetting> CoffeeMachineSettings { get; set; }

        /// <summary>Command id of the type of the temporary recipe; the temporary recipe's items lie below it.</summary>
        short CommandIdTemporaryRecipeType { get; }

        /// <summary>Builds the recipes of the model anew (e.g. after a change of the app language).</summary>
        void ReloadRecipes();
    }
}
