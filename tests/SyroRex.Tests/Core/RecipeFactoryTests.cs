/*
 * Checks the recipes the factory builds for each model: the list of fixed recipes with its My
 * Coffee slots, the addresses of each recipe's items, the items of one My Coffee slot, and the
 * milk condition of the 1000 family. Recipes are compared by type name in list order, and
 * addresses by command id. The constructor reads CoreServices.Localization first, as in the other
 * factory tests.
 */
using System;
using System.Linq;
using SyroRex.Model;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using Xunit;

namespace SyroRex.Tests.Core
{
    public class RecipeFactoryTests
    {
        public RecipeFactoryTests()
        {
            _ = CoreServices.Localization;
        }

        [Theory]
        [InlineData(CoffeeMachineModel.Talraro960, "Espresso Coffee CaffeAmericano Cappuccino CaffeLatte LatteMacchiato HotMilk HotWater", 9)]
        [InlineData(CoffeeMachineModel.NICR1040, "Espresso Coffee CaffeAmericano Cappuccino CaffeLatte LatteMacchiato HotWater WarmMilk FrothyMilk", 18)]
        [InlineData(CoffeeMachineModel.NICR1030, "Espresso Coffee CaffeAmericano Cappuccino CaffeLatte LatteMacchiato HotWater WarmMilk HotMilk FrothyMilk", 18)]
        [InlineData(CoffeeMachineModel.Talraro769, "Espresso Cream Lungo CaffeAmericano Cappuccino LatteMacchiato Milk HotWater", 1)]
        [InlineData(CoffeeMachineModel.Talraro680, "Espresso Coffee CaffeAmericano Cappuccino FrothyMilk HotWater", 5)]
        [InlineData(CoffeeMachineModel.NICR8107, "Espresso Coffee CaffeAmericano Cappuccino CaffeLatte LatteMacchiato Milk HotWater ChilledEspresso ChilledLungo ChilledCaffeAmericano", 9)]
        [InlineData(CoffeeMachineModel.NICR8101, "Espresso Coffee CaffeAmericano Cappuccino CaffeLatte LatteMacchiato Milk HotWater", 9)]
        public void ModelGetsItsRecipesAndMyCoffeeSlots(CoffeeMachineModel model, string recipes, int myCoffees)
        {
            // ToList runs the factory once; the asserts below split that one list into fixed
            // recipes and MyCoffee slots.
            var all = RecipeFactory.GetAvailableRecipesForCoffeeMachine(model).ToList();

            Assert.Equal(recipes, string.Join(" ", all.Where(r => r is not MyCoffee).Select(r => r.GetType().Name)));
            var slots = all.OfType<MyCoffee>().ToList();
            // Slots are numbered from 1, and their job product parameters run on from the model's
            // capability. Talraro960 gives 9 slots at 8 to 16, and NICR1040 gives 18 slots at 10
            // to 27.
            Assert.Equal(Enumerable.Range(1, myCoffees), slots.Select(m => m.MyCoffeeId));
            short first = model.GetCapability().FirstMyCoffeJobProductParameter;
            Assert.Equal(Enumerable.Range(first, myCoffees).Select(i => (short)i), slots.Select(m => m.JobProductParameter));
        }

        [Fact]
        public void UnknownModelHasNoRecipes()
        {
            // ToList sits inside the lambda, so a throw during enumeration is caught as well as
            // one at the call.
            Assert.Throws<NotImplementedException>(() => RecipeFactory.GetAvailableRecipesForCoffeeMachine(CoffeeMachineModel.Unknown).ToList());
        }

        [Theory]
        // family offsets from the recipe's base address
        [InlineData(CoffeeMachineModel.Talraro960, typeof(Cappuccino), 10300, "StrenghtLevel:10301 AromaProfile:10302 WayOfPreparation:10303 TwoCups:10304 Coffee:10309 FrothyMilk:10312")]
        [InlineData(CoffeeMachineModel.NICR1040, typeof(Espresso), 10000, "StrenghtLevel:10001 TwoCups:10004 Coffee:10009")]
        [InlineData(CoffeeMachineModel.Talraro769, typeof(HotWater), 10700, "Water:10706")]
        [InlineData(CoffeeMachineModel.NICR8101, typeof(Coffee), 10100, "StrenghtLevel:10101 AromaProfile:10102 Temperature:10103 TwoCups:10104 Coffee:10105")]
        public void RecipeItemsLieAtBaseAddressPlusOffset(CoffeeMachineModel model, Type recipeType, short baseAddress, string expected)
        {
            // Each expected pair is an item type and its command id. With Talraro960's Cappuccino
            // at 10300, StrenghtLevel sits at offset 1 and FrothyMilk at offset 12, giving 10301
            // and 10312. The offsets differ by family: Coffee is at 9 in the 960 and 1040 rows but
            // at 5 for NICR8101.
            var recipe = RecipeFactory.GetAvailableRecipesForCoffeeMachine(model).Single(r => r.GetType() == recipeType);

            Assert.Equal(baseAddress, recipe.RecipeBaseAddress);
            foreach (var pair in expected.Split(' ').Select(p => p.Split(':')))
            {
                // First takes the earliest item of that type, so if a recipe has two items of one
                // type, only the first is checked.
                var item = recipe.RecipeItems.First(i => i.ItemType.ToString() == pair[0]);
                Assert.Equal(short.Parse(pair[1]), item.ReadWriteCommand.CommandId);
            }
        }

        [Theory]
        [InlineData(CoffeeMachineModel.NICR1040, 2, 20100, 20103, 20112)]
        [InlineData(CoffeeMachineModel.Talraro960, 9, 20800, 20803, 20812)]
        [InlineData(CoffeeMachineModel.Talraro769, 1, 20000, 20003, 20008)]
        public void MyCoffeeItemsLieInItsSlot(CoffeeMachineModel model, int myCoffeeId, short enable, short type, short coffee)
        {
            var myCoffee = RecipeFactory.GetAvailableRecipesForCoffeeMachine(model).OfType<MyCoffee>().Single(m => m.MyCoffeeId == myCoffeeId);
            // The slot gets Espresso as its base recipe before its items are asked for, and the
            // Coffee item below is expected among them.
            myCoffee.BaseRecipe = new Espresso();

            var items = RecipeFactory.GetRecipeItems(myCoffee, model).ToList();

            // The slot's base address is its enable item, and its name item lies 2 further on,
            // read with HA and written with HB. For example, NICR1040 slot 2 has enable at 20100,
            // name at 20102, type at 20103 and coffee at 20112.
            Assert.Equal(enable, myCoffee.RecipeBaseAddress);
            Assert.Equal(enable, items.OfType<RecipeItemEnabled>().Single().ReadWriteCommand.CommandId);
            var name = items.Single(i => i.ItemName == "RecipeItemName").ReadWriteCommand;
            Assert.Equal((short)(enable + 2), name.CommandId);
            Assert.Equal(("HA", "HB"), (name.ReadCommandString, name.WriteCommandString));
            Assert.Equal(type, items.Single(i => i.ItemName == "RecipeItemType").ReadWriteCommand.CommandId);
            Assert.Equal(coffee, items.Single(i => i.ItemType == ItemType.Coffee).ReadWriteCommand.CommandId);
        }

        [Fact]
        public void MilkRecipesOfThe1000FamilyNeedMilkProductsOn()
        {
            var recipes = RecipeFactory.GetAvailableRecipesForCoffeeMachine(CoffeeMachineModel.NICR1040).Where(r => r is not MyCoffee).ToList();

            // In the 1000 family each milk or frothy-milk recipe needs setting 105 at value 1, and
            // it names the text key for a deactivated milk product. Espresso there has no
            // condition, and neither does Cappuccino on Talraro960.
            Assert.All(recipes.Where(r => r.HasMilk || r.HasFrothyMilk), r =>
                Assert.Equal((true, (short)105, 1, "App_Error_DeactivatedMilkProduct"), (r.HasCondition, r.ConditionalSettingId, r.ConditionalSettingValue, r.ConditionViolationTextKey)));
            Assert.False(recipes.OfType<Espresso>().Single().HasCondition);
            Assert.False(RecipeFactory.GetAvailableRecipesForCoffeeMachine(CoffeeMachineModel.Talraro960).OfType<Cappuccino>().Single().HasCondition);
        }
    }
}
