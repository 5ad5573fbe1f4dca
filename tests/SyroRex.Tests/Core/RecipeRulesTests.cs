/*
 * Checks the recipe rules on the Talraro960 model. Each test takes one recipe from RecipeFactory,
 * sets item values directly, runs the recipe's RecipeUpdater or AromaPreSelectModifier, and
 * asserts the values that come out. The updater clamps a changed fluid to its range and then to
 * the total, and it spreads a changed total evenly over the ingredients. MyCoffee uses the updater
 * of its base recipe. Fluid items are reached through Fluid, which fails the test if a recipe
 * holds none or several fluids of one type.
 */
using System.Linq;
using SyroRex.Model;
using SyroRex.Model.AromaPreSelect;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Model.TalraroCommands;
using Xunit;

namespace SyroRex.Tests.Core
{
    public class RecipeRulesTests
    {
        public RecipeRulesTests()
        {
            // Reads and discards CoreServices.Localization so that its getter runs before each
            // test; the value itself is not used.
            _ = CoreServices.Localization;
        }

        /// <summary>
        /// Single throws unless the factory offers exactly one recipe of type T for the model, so
        /// the test fails at once if that set changes. The result is typed as the interface, the
        /// same type UpdateRecipe takes.
        /// </summary>
        private static ICoffeeRecipe Recipe<T>(CoffeeMachineModel model) where T : ICoffeeRecipe
        {
            return RecipeFactory.GetAvailableRecipesForCoffeeMachine(model).OfType<T>().Single();
        }

        /// <summary>
        /// Fails the test unless the recipe holds exactly one fluid item of the given type.
        /// </summary>
        private static RecipeItemFluid Fluid(ICoffeeRecipe recipe, ItemType type)
        {
            return recipe.RecipeItems.OfType<RecipeItemFluid>().Single(i => i.ItemType == type);
        }

        /// <summary>
        /// Traces: 300 with 60 milk is cut to 240, and 5 is raised to 20. In the third case 300 is
        /// also cut to 240, but 240 plus 200 makes 440, which is over 360, so coffee takes 360
        /// minus 200, which is 160. Frothy milk, the item not changed, keeps its value in every
        /// case.
        /// </summary>
        [Theory]
        [InlineData(300, 60, 240)]  // coffee above its range
        [InlineData(5, 60, 20)]     // coffee below its range
        [InlineData(300, 200, 160)] // in range, but total over 360: the changed amount gives way
        public void CappuccinoAmountsStayInRange(int coffee, int frothyMilk, int expectedCoffee)
        {
            var recipe = Recipe<Cappuccino>(CoffeeMachineModel.Talraro960);
            Fluid(recipe, ItemType.FrothyMilk).CurrentValue = frothyMilk;
            var changed = Fluid(recipe, ItemType.Coffee);
            changed.CurrentValue = coffee;

            // UpdateRecipe is told which item changed, and that item is the one that gives way;
            // frothy milk was set first and stays as it is.
            recipe.RecipeUpdater.UpdateRecipe(recipe, changed);

            Assert.Equal(expectedCoffee, changed.CurrentValue);
            Assert.Equal(frothyMilk, Fluid(recipe, ItemType.FrothyMilk).CurrentValue);
        }

        [Theory]
        [InlineData(300, 150, 150)] // spread evenly over the ingredients
        [InlineData(100, 50, 50)]
        [InlineData(500, 180, 180)] // over the maximum of 360: the total item is clamped
        public void TotalVolumeIsSpreadOverTheIngredients(int total, int expectedCoffee, int expectedMilk)
        {
            var recipe = Recipe<Cappuccino>(CoffeeMachineModel.Talraro960);
            // Both ingredients start at 100, so the new total is expected to be shared evenly.
            Fluid(recipe, ItemType.Coffee).CurrentValue = 100;
            Fluid(recipe, ItemType.FrothyMilk).CurrentValue = 100;
            // A total item with range 0 to 360 is added by hand and passed as the changed item.
            // With 500 it is first clamped to 360 and then split into 180 and 180. With 300 and
            // 100 it splits evenly as given.
            var totalItem = new RecipeItemFluid("total", new TalraroReadWriteCommand(0, "", ""), 0, 360, ItemColour.Beige, ItemType.TotalVolume) { CurrentValue = total };
            recipe.RecipeItems.Add(totalItem);

            recipe.RecipeUpdater.UpdateRecipe(recipe, totalItem);

            Assert.Equal(expectedCoffee, Fluid(recipe, ItemType.Coffee).CurrentValue);
            Assert.Equal(expectedMilk, Fluid(recipe, ItemType.FrothyMilk).CurrentValue);
            // The total item is rewritten to the sum of the ingredients, and GetCurrentTotalVolume
            // reports that same sum.
            Assert.Equal(expectedCoffee + expectedMilk, totalItem.CurrentValue);
            Assert.Equal(expectedCoffee + expectedMilk, recipe.RecipeUpdater.GetCurrentTotalVolume(recipe));
        }

        [Fact]
        public void MyCoffeeUsesTheUpdaterOfItsBaseRecipe()
        {
            var cappuccino = Recipe<Cappuccino>(CoffeeMachineModel.Talraro960);
            // First rather than Single, since the factory may list more than one MyCoffee.
            var myCoffee = RecipeFactory.GetAvailableRecipesForCoffeeMachine(CoffeeMachineModel.Talraro960).OfType<MyCoffee>().First();
            myCoffee.BaseRecipe = cappuccino;
            // The items are rebuilt after BaseRecipe is set, and Fluid below needs a coffee item
            // and a frothy milk item among them.
            myCoffee.RecipeItems = RecipeFactory.GetRecipeItems(myCoffee, CoffeeMachineModel.Talraro960).ToList();
            var coffee = Fluid(myCoffee, ItemType.Coffee);
            coffee.CurrentValue = 400;
            // Before the update the total is the plain sum of 400 and the milk, so
            // GetCurrentTotalVolume does not clamp.
            Assert.Equal(400 + Fluid(myCoffee, ItemType.FrothyMilk).CurrentValue, myCoffee.RecipeUpdater.GetCurrentTotalVolume(myCoffee));

            myCoffee.RecipeUpdater.UpdateRecipe(myCoffee, coffee);

            // 240 is the same cap the cappuccino applies, which shows the base recipe's updater
            // ran.
            Assert.Equal(240, coffee.CurrentValue);
        }

        /// <summary>
        /// For each aroma, the strength level becomes the two bytes 0 and the given strength. The
        /// aroma profile takes the selectable key at the given index, and coffee becomes 40.
        /// </summary>
        [Theory]
        [InlineData(AromaPreSelect.Torino, 2, 0, 40)]
        [InlineData(AromaPreSelect.Arezzo, 3, 2, 40)]
        [InlineData(AromaPreSelect.Milano, 4, 2, 40)]
        public void AromaPreSelectSetsTheEspressoOfA900(AromaPreSelect aroma, byte strength, int aromaIndex, int coffee)
        {
            var espresso = Recipe<Espresso>(CoffeeMachineModel.Talraro960);
            // Coffee starts at 99 so that the last assertion proves the modifier rewrote it.
            Fluid(espresso, ItemType.Coffee).CurrentValue = 99;

            AromaPreSelectModifier.Modify900Recipe(espresso, aroma);

            var items = espresso.RecipeItems.OfType<RecipeItemLookUp>().ToList();
            Assert.Equal(new byte[] { 0, strength }, items.Single(i => i.ItemType == ItemType.StrenghtLevel).SelectedValue);
            var profile = items.Single(i => i.ItemType == ItemType.AromaProfile);
            // ElementAt relies on the order of SelectableValues.Keys.
            Assert.Equal(profile.SelectableValues.Keys.ElementAt(aromaIndex), profile.SelectedValue);
            Assert.Equal(coffee, Fluid(espresso, ItemType.Coffee).CurrentValue);
        }

        [Fact]
        public void AromaPreSelectSetsTheCappuccinoFrothyMilk()
        {
            var cappuccino = Recipe<Cappuccino>(CoffeeMachineModel.Talraro960);

            AromaPreSelectModifier.Modify900Recipe(cappuccino, AromaPreSelect.Torino);

            // Torino also sets the cappuccino's frothy milk to 140.
            Assert.Equal(140, Fluid(cappuccino, ItemType.FrothyMilk).CurrentValue);
        }
    }
}
