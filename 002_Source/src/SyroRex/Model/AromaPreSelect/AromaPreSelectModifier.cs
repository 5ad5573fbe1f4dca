/*
 * Applies fixed aroma presets to a coffee recipe by overwriting the values of its recipe items in
 * place. Modify900Recipe picks a set of numbers from the recipe's runtime type and the chosen
 * preset, then passes each number to a private setter that finds the matching item in
 * recipe.RecipeItems and changes it. Lookup items (strength, aroma, temperature, way of
 * preparation) take a 1-based level that becomes a position in the item's selectable keys. Fluid
 * items (coffee, water, milk, frothy milk) take an amount written straight to CurrentValue. Items
 * that are absent or of another class are skipped, so a preset only touches what the recipe has.
 */
using System.Linq;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Model.AromaPreSelect
{
    public class AromaPreSelectModifier
    {
        #region Public Methods

        /// <summary>
        /// Mutates the given recipe and returns nothing. A recipe type other than the six tested
        /// below, or a preset other than Standard, Torino or Arezzo, leaves the recipe unchanged.
        /// Each setter in a branch touches a different item type, so their order within a branch
        /// does not change the result.
        /// </summary>
        public static void Modify900Recipe(ICoffeeRecipe recipe, AromaPreSelect aromaSelection)
        {
            // The is-tests run from top to bottom and the first match wins. If one of these recipe
            // types derives from another listed type, moving a branch would change which preset it
            // receives.
            if (recipe is Espresso)
            {
                if (aromaSelection == AromaPreSelect.Standard)
                {
                    // Levels here are 1-based: 5 selects the last of five strength keys and 3 the
                    // last of three aroma keys. The 40 is a raw amount for the coffee item.
                    SetBeans(recipe, 5);
                    SetAroma(recipe, 3);              
                    SetTemperature(recipe, 3);
                    SetCoffee(recipe, 40);
                }
                else if (aromaSelection == AromaPreSelect.Torino)
                {
                    SetBeans(recipe, 3);                
                    SetAroma(recipe, 1);                   
                    SetTemperature(recipe, 3);
                    SetCoffee(recipe, 40);
                }
                else if (aromaSelection == AromaPreSelect.Arezzo)
                {
                    SetBeans(recipe, 4);                
                    SetAroma(recipe, 3);                    
                    SetTemperature(recipe, 3);
                    SetCoffee(recipe, 40);
                }
            }
            else if (recipe is Coffee)
            {
                if (aromaSelection == AromaPreSelect.Standard)
                {
                    SetBeans(recipe, 5);                  
                    SetAroma(recipe, 3);                 
                    SetTemperature(recipe, 3);
                    SetCoffee(recipe, 120);
                }
                else if (aromaSelection == AromaPreSelect.Torino)
                {
                    SetBeans(recipe, 5);               
                    SetAroma(recipe, 1);                    
                    SetTemperature(recipe, 3);
                    SetCoffee(recipe, 120);
                }
                else if (aromaSelection == AromaPreSelect.Arezzo)
                {
                    SetBeans(recipe, 4);                 
                    SetAroma(recipe, 3);                    
                    SetTemperature(recipe, 3);
                    SetCoffee(recipe, 120);
                }
            }
            else if (recipe is CaffeAmericano)
            {
                if (aromaSelection == AromaPreSelect.Standard)
                {
                    SetBeans(recipe, 5);                 
                    SetAroma(recipe, 3);                   
                    SetTemperature(recipe, 3);
                    // Americano is the only type here that sets a water amount. SetWater does
                    // nothing if the recipe has no Water item of fluid class.
                    SetWater(recipe, 80);
                    SetCoffee(recipe, 40);
                }
                else if (aromaSelection == AromaPreSelect.Torino)
                {
                    SetBeans(recipe, 5);                 
                    SetAroma(recipe, 1);                    
                    SetTemperature(recipe, 3);
                    SetWater(recipe, 80);
                    SetCoffee(recipe, 40);
                }
                else if (aromaSelection == AromaPreSelect.Arezzo)
                {
                    SetBeans(recipe, 4);
                    SetAroma(recipe, 3);
                    SetTemperature(recipe, 3);
                    SetWater(recipe, 80);
                    SetCoffee(recipe, 80);
                }
            }
            else if (recipe is Cappuccino)
            {
                if (aromaSelection == AromaPreSelect.Standard)
                {
                    SetBeans(recipe, 5);
                    SetAroma(recipe, 3);                
                    SetTemperature(recipe, 3);
                    SetFrothyMilk(recipe, 140);
                    SetCoffee(recipe, 40);
                    // 2 selects the second of the two way-of-preparation keys. If the item offers
                    // any other number of keys, the setting is left as it was.
                    SetWayOfPreparation(recipe, 2);
                }
                else if (aromaSelection == AromaPreSelect.Torino)
                {
                    SetBeans(recipe, 5);
                    SetAroma(recipe, 1);
                    SetTemperature(recipe, 3);
                    SetFrothyMilk(recipe, 140);
                    SetCoffee(recipe, 40);
                    SetWayOfPreparation(recipe, 2);
                }
                else if (aromaSelection == AromaPreSelect.Arezzo)
                {
                    SetBeans(recipe, 4);
                    SetAroma(recipe, 3);
                    SetTemperature(recipe, 3);
                    SetFrothyMilk(recipe, 120);
                    SetCoffee(recipe, 40);
                    SetWayOfPreparation(recipe, 2);
                }
            }
            else if (recipe is CaffeLatte)
            {
                if (aromaSelection == AromaPreSelect.Standard)
                {
                    SetBeans(recipe, 5);                
                    SetAroma(recipe, 3);                   
                    SetTemperature(recipe, 3);
                    SetMilk(recipe, 100);
                    SetCoffee(recipe, 80);
                    SetWayOfPreparation(recipe, 2);
                }
                else if (aromaSelection == AromaPreSelect.Torino)
                {
                    SetBeans(recipe, 5);                   
                    SetAroma(recipe, 1);                    
                    // SetTemperature clamps this level to each item's key count. On an item with
                    // three keys, 4 becomes 3 and Keys[2] is chosen.
                    SetTemperature(recipe, 4);
                    SetMilk(recipe, 80);
                    SetCoffee(recipe, 80);
                    SetWayOfPreparation(recipe, 2);
                }
                else if (aromaSelection == AromaPreSelect.Arezzo)
                {
                    SetBeans(recipe, 4);
                    SetAroma(recipe, 3);
                    SetTemperature(recipe, 3);
                    SetMilk(recipe, 80);
                    SetCoffee(recipe, 80);
                    SetWayOfPreparation(recipe, 2);
                }
            }
            else if (recipe is LatteMacchiato)
            {
                if (aromaSelection == AromaPreSelect.Standard)
                {
                    SetBeans(recipe, 5);
                    SetAroma(recipe, 3);
                    SetTemperature(recipe, 4);
                    SetMilk(recipe, 40);
                    SetFrothyMilk(recipe, 180);
                    SetCoffee(recipe, 40);
                }
                else if (aromaSelection == AromaPreSelect.Torino)
                {
                    SetBeans(recipe, 5);
                    SetAroma(recipe, 1);
                    SetTemperature(recipe, 4);
                    SetMilk(recipe, 40);
                    SetFrothyMilk(recipe, 200);
                    SetCoffee(recipe, 40);
                }
                else if (aromaSelection == AromaPreSelect.Arezzo)
                {
                    SetBeans(recipe, 4);
                    SetAroma(recipe, 3);
                    SetTemperature(recipe, 4);
                    SetMilk(recipe, 40);
                    SetFrothyMilk(recipe, 200);
                    SetCoffee(recipe, 30);
                }
            }           
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the first StrenghtLevel item to the key at position value - 1. It acts only when
        /// that item is a RecipeItemLookUp with exactly five keys; any other count leaves it
        /// unchanged. Example: value 4 selects Keys[3], the fourth key in enumeration order.
        /// Callers must pass 1 to 5, because other values make the list indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static void SetBeans(ICoffeeRecipe recipe, int value)
        {
            var item = recipe.RecipeItems.FirstOrDefault(r => r.ItemType == ItemType.StrenghtLevel) as RecipeItemLookUp;
            if (item != null)
            {
                if (item.SelectableValues.Count == 5)
                {
                    item.SelectedValue = item.SelectableValues.Keys.ToList()[value - 1];
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as SetBeans for the first AromaProfile item, but requires
        /// exactly three keys, so value must be 1 to 3. Here 1 picks the first key and 3 the last.
        /// </summary>
        private static void SetAroma(ICoffeeRecipe recipe, int value)
        {
            var item = recipe.RecipeItems.FirstOrDefault(r => r.ItemType == ItemType.AromaProfile) as RecipeItemLookUp;
            if (item != null)
            {
                if (item.SelectableValues.Count == 3)
                {
                    item.SelectedValue = item.SelectableValues.Keys.ToList()[value - 1];
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for the first WayOfPreparation item, which must have exactly
        /// two keys. Value 1 or 2 picks the first or second key.
        /// </summary>
        private static void SetWayOfPreparation(ICoffeeRecipe recipe, int value)
        {
            var item = recipe.RecipeItems.FirstOrDefault(r => r.ItemType == ItemType.WayOfPreparation) as RecipeItemLookUp;
            if (item != null)
            {
                if (item.SelectableValues.Count == 2)
                {
                    item.SelectedValue = item.SelectableValues.Keys.ToList()[value - 1];
                }
            }
        }

        /// <summary>
        /// Unlike the other lookup setters, this updates every item of all four temperature types,
        /// not just the first, and accepts any key count above zero. A level above the count is
        /// lowered to the count, so one preset level fits items with different numbers of steps;
        /// for example, value 3 on a two-key item selects Keys[1]. Items with no keys, or not of
        /// lookup class, are skipped.
        /// </summary>
        private static void SetTemperature(ICoffeeRecipe recipe, int value)
        {
            foreach (var temperatureRecipeItem in recipe.RecipeItems.Where(r => r.ItemType == ItemType.Temperature||
                   r.ItemType == ItemType.TemperatureCoffee || r.ItemType == ItemType.TemperatureMilk || r.ItemType == ItemType.TemperatureWater))
            {
                var item = temperatureRecipeItem as RecipeItemLookUp;

                if (item != null)
                {
                    if (item.SelectableValues.Any())
                    {
                        var level = value;
                        if (level > item.SelectableValues.Count)
                        {
                            level = item.SelectableValues.Count;
                        }

                        item.SelectedValue = item.SelectableValues.Keys.ToList()[level - 1];
                    }
                }
            }
        }

        /// <summary>
        /// Writes the amount to the first Water fluid item, narrowed to short. Every preset amount
        /// here fits in that range.
        /// </summary>
        private static void SetWater(ICoffeeRecipe recipe, int value)
        {
            var item = recipe.RecipeItems.FirstOrDefault(r => r.ItemType == ItemType.Water) as RecipeItemFluid;
            if (item != null)
            {
                item.CurrentValue = (short)value;
            }
        }

        /// <summary>
        /// Works like SetWater, for the first Milk item.
        /// </summary>
        private static void SetMilk(ICoffeeRecipe recipe, int value)
        {
            var item = recipe.RecipeItems.FirstOrDefault(r => r.ItemType == ItemType.Milk) as RecipeItemFluid;
            if (item != null)
            {
                item.CurrentValue = (short)value;
            }
        }

        /// <summary>
        /// Works like SetWater, for the first FrothyMilk item; only Cappuccino and LatteMacchiato
        /// call it.
        /// </summary>
        private static void SetFrothyMilk(ICoffeeRecipe recipe, int value)
        {
            var item = recipe.RecipeItems.FirstOrDefault(r => r.ItemType == ItemType.FrothyMilk) as RecipeItemFluid;
            if (item != null)
            {
                item.CurrentValue = (short)value;
            }
        }

        /// <summary>
        /// Works like SetWater, for the first Coffee item; every preset branch above sets it.
        /// </summary>
        private static void SetCoffee(ICoffeeRecipe recipe, int value)
        {
            var item = recipe.RecipeItems.FirstOrDefault(r => r.ItemType == ItemType.Coffee) as RecipeItemFluid;
            if (item != null)
            {
                item.CurrentValue = (short)value;
            }
        }

        #endregion
    }
}
