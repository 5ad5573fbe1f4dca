/*
 * Contract for driving the machine: reading its state, starting and cancelling a recipe,
 * confirming the machine's requests, and checking recipe conditions and feature support.
 */
using System.Threading.Tasks;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Services.CoffeeMachine
{
    public interface ICoffeeMachineService
    {
        Task<ProcessStatus> ReadProcessStatus();

        Task MakeCoffee(ICoffeeRecipe recipe, int noOfCups);

        Task CancelProcess();

        Task ConfirmUserInputByHost();

        Task<bool> IsRecipeConditionFulfilled(ICoffeeRecipe recipe);

        Task<bool> IsFeatureSupported(CoffeeMachineFeature feature);
    }

    public enum CoffeeMachineFeature
    {
        /// <summary>
        /// Its value is the bit number tested in the feature flags: IsFeatureSupported checks 1
        /// &lt;&lt; (int)feature, so ImageTransfer is bit 0.
        /// </summary>
        ImageTransfer
    }

    /// <summary>
    /// Process and message state of the machine.
    /// </summary>
    public class ProcessStatus
    {
        /// <summary>
        /// Holds raw machine numbers without interpreting them. CoffeeMachineService returns (0, 0)
        /// when the connector is not ready.
        /// </summary>
        public ProcessStatus(short process, short message)
        {
            Process = process;
            Message = message;
        }

        public short Process { get; }

        public short Message { get; }
    }
}
