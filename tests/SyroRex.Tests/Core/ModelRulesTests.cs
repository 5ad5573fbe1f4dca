/*
 * Checks model rules reached through extension methods. A serial number names a model, and that
 * model names a family. A model gives its My Coffee capability. A recipe icon maps to a family's
 * number and back, and a recipe type maps to its icon. Each case is one table row, and the tests
 * keep no state.
 */
using SyroRex.Adapters.Communication;
using SyroRex.Model;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeRecipes;
using Xunit;

namespace SyroRex.Tests.Core
{
    public class ModelRulesTests
    {
        /// <summary>
        /// For example, 960123456 gives Talraro960 in the 900 family, and 8107001 gives NICR8107 in
        /// VELBENIA8000. Both 810999 and the two-digit 12 give Unknown, whose family is Unknown
        /// too.
        /// </summary>
        [Theory]
        [InlineData("960123456", CoffeeMachineModel.Talraro960, TalraroModelFamily.Talraro900)]
        [InlineData("920000001", CoffeeMachineModel.NICR920, TalraroModelFamily.Talraro900Light)]
        [InlineData("040998877", CoffeeMachineModel.NICR1040, TalraroModelFamily.Talraro1000)]
        [InlineData("030998877", CoffeeMachineModel.NICR1030, TalraroModelFamily.Talraro1000)]
        [InlineData("8107001", CoffeeMachineModel.NICR8107, TalraroModelFamily.VELBENIA8000)]
        [InlineData("810999", CoffeeMachineModel.Unknown, TalraroModelFamily.Unknown)]
        [InlineData("793111", CoffeeMachineModel.Talraro793, TalraroModelFamily.Talraro79X)]
        [InlineData("769111", CoffeeMachineModel.Talraro769, TalraroModelFamily.Talraro700)]
        [InlineData("675111", CoffeeMachineModel.Talraro675, TalraroModelFamily.Talraro600)]
        [InlineData("12", CoffeeMachineModel.Unknown, TalraroModelFamily.Unknown)]
        public void SerialNumberNamesModelAndFamily(string serialNumber, CoffeeMachineModel model, TalraroModelFamily family)
        {
            Assert.Equal(model, serialNumber.ToCoffeeMachineModel());
            Assert.Equal(family, serialNumber.ToCoffeeMachineModel().ToModelFamily());
        }

        [Theory]
        [InlineData(CoffeeMachineModel.Talraro960, 9, 8)]
        [InlineData(CoffeeMachineModel.NICR1040, 18, 10)]
        [InlineData(CoffeeMachineModel.Talraro756, 1, 20)]
        public void CapabilityGivesMyCoffeeSlots(CoffeeMachineModel model, int myCoffees, short firstJobProduct)
        {
            // For example, Talraro960 has 9 My Coffee slots whose first job product parameter is
            // 8.
            var capability = model.GetCapability();
            Assert.Equal(myCoffees, capability.NumberOfMyCoffees);
            Assert.Equal(firstJobProduct, capability.FirstMyCoffeJobProductParameter);
            // Unknown has no capability at all: GetCapability gives null, so a caller has to check
            // before reading the slot numbers.
            Assert.Null(CoffeeMachineModel.Unknown.GetCapability());
        }

        [Theory]
        [InlineData(TalraroModelFamily.Talraro1000, RecipeIcon.WarmMilk, 7)]
        [InlineData(TalraroModelFamily.Talraro1000, RecipeIcon.Cloud, 20)]
        [InlineData(TalraroModelFamily.Talraro900, RecipeIcon.HotMilk, 7)]
        [InlineData(TalraroModelFamily.Talraro600, RecipeIcon.FrothyMilk, 20)]
        [InlineData(TalraroModelFamily.Talraro700, RecipeIcon.Heart, 13)]
        [InlineData(TalraroModelFamily.Talraro700, RecipeIcon.Creme, 2)]
        [InlineData(TalraroModelFamily.Talraro700, RecipeIcon.Milk, 7)]
        [InlineData(TalraroModelFamily.Talraro79X, RecipeIcon.Macchiato, 6)]
        [InlineData(TalraroModelFamily.VELBENIA8000, RecipeIcon.ChilledLungo, 22)]
        public void IconConvertsBothWays(TalraroModelFamily family, RecipeIcon icon, int value)
        {
            // The numbers depend on the family. WarmMilk and HotMilk are 7 in the 1000 and 900
            // families, and so is Milk in the 700. Cloud is 20 in the 1000 family, and FrothyMilk
            // is 20 in the 600.
            Assert.Equal(value, icon.ToInt(family));
            Assert.Equal(icon, value.ToRecipeIcon(family));
        }

        [Theory]
        [InlineData(TalraroModelFamily.Talraro700, RecipeIcon.Cloud, 10)]
        [InlineData(TalraroModelFamily.Talraro600, RecipeIcon.Macchiato, 10)]
        [InlineData(TalraroModelFamily.VELBENIA8000, RecipeIcon.Heart, 0)]
        public void IconWithoutNumberOfTheFamilyGetsItsDefault(TalraroModelFamily family, RecipeIcon icon, int value)
        {
            // An icon the family has no number for converts to a default: 10 for the 700 and 600
            // families and 0 for VELBENIA8000. A number with no icon, such as 99, converts back to
            // Undefined.
            Assert.Equal(value, icon.ToInt(family));
            Assert.Equal(RecipeIcon.Undefined, 99.ToRecipeIcon(family));
        }

        [Theory]
        [InlineData(CoffeeRecipeType.Espresso, RecipeIcon.Espresso)]
        [InlineData(CoffeeRecipeType.Creme, RecipeIcon.Creme)]
        [InlineData(CoffeeRecipeType.Cappuccino, RecipeIcon.Cappuccino)]
        public void RecipeTypeGivesItsIcon(CoffeeRecipeType type, RecipeIcon icon)
        {
            // The recipe type maps to an icon without needing any family.
            Assert.Equal(icon, type.ToRecipeIcon());
        }
    }
}
