/*
 * Declares one async call that returns the coffee machine's statistics model.
 */
using System.Threading.Tasks;

namespace SyroRex.Services.CoffeeMachineStatistics
{
    public interface ICoffeeMachineStatisticsService
    {
        Task<Model.CoffeeMachine.CoffeeMachineStatistics> GetCoffeeMachineStatistics();
    }
}
