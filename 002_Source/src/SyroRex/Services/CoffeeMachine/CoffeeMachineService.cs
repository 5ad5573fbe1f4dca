// Machine ids used here (numbers through the connector; HR reads, HE runs a command):
//   1      HR  process state: 8 ready (3 on a BarcoBasic), 11 preparing (4 on a BarcoBasic), anything else not ready
//   2      HR  message state: 0 none, 11 move the cup to the frother, 20 flush requested, 1..6 error messages
//   30000  HW  type (job product parameter) of the temporary recipe, its items at 30001.. (RecipeService.SendTemporaryRecipe)
//   40     HE  start the temporary recipe
//   41     HE  cancel the running process
//   42     HE  the host confirms the machine's request (e.g. the flush)
//   60     HR  feature flags: bit n set = CoffeeMachineFeature n supported (bit 0 image transfer)
//   a recipe's ConditionalSettingId (e.g. 105, milk products on) is read for its condition
using System.Threading.Tasks;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services.RecipeService;

namespace SyroRex.Services.CoffeeMachine
{
    public class CoffeeMachineService : ICoffeeMachineService
    {
        public const short ProcessStateId = 1;
        public const short MessageStateId = 2;
        public const short StartTemporaryRecipeCommandId = 40;
        public const short CancelProcessCommandId = 41;
        public const short ConfirmUserInputCommandId = 42;
        public const short FeatureFlagsId = 60;

        private readonly ICoffeeMachineConnector _connector;
        private readonly IRecipeService _recipeService;

        public CoffeeMachineService(ICoffeeMachineConnector connector, IRecipeService recipeService)
        {
            _connector = connector;
            _recipeService = recipeService;
        }

        public async Task<ProcessStatus> ReadProcessStatus()
        {
            if (!_connector.Ready)
            {
                return new ProcessStatus(0, 0);
            }

            short process = (short)await _connector.ReadNumericValue(ProcessStateId);
            short message = (short)await _connector.ReadNumericValue(MessageStateId);
            return new ProcessStatus(process, message);
        }

        public async Task MakeCoffee(ICoffeeRecipe recipe, int noOfCups)
        {
            if (!_connector.Ready)
            {
                return;
            }

            // one or two cups are already set on the recipe by its two-cups choice
            if (recipe.IsRecipeSupportsMultipleCups)
            {
                recipe.NoOfCups = noOfCups;
            }

            await _recipeService.SendTemporaryRecipe(recipe);
            await _connector.ExecuteCommand(StartTemporaryRecipeCommandId);
        }

        public Task CancelProcess()
        {
            return _connector.ExecuteCommand(CancelProcessCommandId);
        }

        public Task ConfirmUserInputByHost()
        {
            return _connector.ExecuteCommand(ConfirmUserInputCommandId);
        }

        public async Task<bool> IsRecipeConditionFulfilled(ICoffeeRecipe recipe)
        {
            if (!recipe.HasCondition)
            {
                return true;
            }

            return _connector.Ready
                   && await _connector.ReadNumericValue(recipe.ConditionalSettingId) == recipe.ConditionalSettingValue;
        }

        public async Task<bool> IsFeatureSupported(CoffeeMachineFeature feature)
        {
            if (!_connector.Ready)
            {
                return false;
            }

            int flags = await _connector.ReadNumericValue(FeatureFlagsId);
            return (flags & (1 << (int)feature)) != 0;
        }
    }
}
