using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyroRex.Adapters.Communication;
using SyroRex.Model;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeMachineSettings;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Core
{
    /// <summary>
    /// The app-level coffee machine: the recipes and settings of the model that its serial number names.
    /// </summary>
    public class AppCoffeeMachine : ICoffeeMachine
    {
        /// <summary>
        /// Command id of the temporary recipe's type (its job product parameter); the temporary recipe's items follow
        /// it at the offsets of the model's recipes (e.g. strength at +1).
        /// </summary>
        public const short TemporaryRecipeTypeCommandId = 30000;

        public AppCoffeeMachine(string serialNumber)
        {
            SerialNumber = serialNumber;
            Model = serialNumber.ToCoffeeMachineModel();
            ReloadRecipes();
        }

        public string SerialNumber { get; }

        public CoffeeMachineModel Model { get; }

        public IList<ICoffeeRecipe> CoffeeRecipes { get; private set; }

        public IEnumerable<CoffeeMachineSetting> CoffeeMachineSettings { get; set; } = new List<CoffeeMachineSetting>();

        public short CommandIdTemporaryRecipeType => TemporaryRecipeTypeCommandId;

        public void ReloadRecipes()
        {
            CoffeeRecipes = RecipeFactory.GetAvailableRecipesForCoffeeMachine(Model).ToList();
        }

        /// <summary>
        /// Loads the settings of the model (once the connector is ready: some families ask the machine for features).
        /// </summary>
        public async Task LoadSettings()
        {
            CoffeeMachineSettings = await SettingFactory.GetAvailableSettingsForCoffeeMachine(Model);
        }
    }
}
