/*
 * Describes what one machine model supports for recipes: how many strength levels, how many
 * MyCoffee slots, the job product parameter of the first MyCoffee, and whether an aroma balance
 * profile exists.
 */
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Model.CoffeeRecipes
{
    public class CoffeeMachineRecipeCapability
    {
        public CoffeeMachineModel CoffeeMachineModel { get; }
        public int StrenghtLevels { get; }
        public int NumberOfMyCoffees { get; }
        public short FirstMyCoffeJobProductParameter { get; }
        public bool HasAromaBalanceProfile { get; }

        /// <summary>
        /// Every property is get-only and set once here, so a capability never changes after
        /// construction; the aromaBalanceProfile argument becomes HasAromaBalanceProfile.
        /// </summary>
        public CoffeeMachineRecipeCapability(
            CoffeeMachineModel coffeeMachineModel,
            int strenghtLevels,
            int numberOfMyCoffees,
            short firstMyCoffeJobProductParameter,
            bool aromaBalanceProfile)
        {
            CoffeeMachineModel = coffeeMachineModel;
            StrenghtLevels = strenghtLevels;
            NumberOfMyCoffees = numberOfMyCoffees;
            FirstMyCoffeJobProductParameter = firstMyCoffeJobProductParameter;
            HasAromaBalanceProfile = aromaBalanceProfile;
        }
    }
}
