/*
 * Looks up a recipe's base address for one machine family. Each method is a switch from
 * CoffeeRecipeType to a short, and CoffeeRecipe.GetBaseAddress picks the method from the model
 * family. Standard recipes sit at multiples of 100 from 10000 upward, while MyCoffee is at 20000
 * in every table. The same type can land at different addresses in different families, so a table
 * must not be reused for another family. A type that a table does not list throws
 * ArgumentException rather than yielding a default.
 */
using SyroRex.Adapters.Communication;
using System;

namespace SyroRex.Model.CoffeeRecipes
{
    public static class Addresses
    {
        /// <summary>
        /// Seven entries; 10200 and 10500 are not assigned here, and Coffee, not Creme, takes
        /// 10100. For example, Americano gives 10300 here but 10200 in the 79x, 9, 10 and 8000
        /// tables.
        /// </summary>
        public static short GetRecipeBaseAddressFor6er(CoffeeRecipeType type)
        {
            switch (type)
            {
                case CoffeeRecipeType.Espresso: return 10000;
                case CoffeeRecipeType.Coffee: return 10100;
                case CoffeeRecipeType.Americano: return 10300;
                case CoffeeRecipeType.Cappuccino: return 10400;
                case CoffeeRecipeType.HotWater: return 10700;
                case CoffeeRecipeType.FrothyMilk: return 10600;
                case CoffeeRecipeType.MyCoffee: return 20000;
                // Reached for any type not listed above, for example Lungo or LatteMacchiato on
                // this family; the message carries the enum name.
                default: throw new ArgumentException(string.Format("Address for type \"{0}\" unknown.", type));
            }
        }

        /// <summary>
        /// This is the only table with Creme and Lungo, and it fills 10000 to 10700 without gaps.
        /// </summary>
        public static short GetRecipeBaseAddressFor7er(CoffeeRecipeType type)
        {
            switch (type)
            {
                case CoffeeRecipeType.Espresso: return 10000;
                case CoffeeRecipeType.Creme: return 10100;
                case CoffeeRecipeType.Lungo: return 10200;
                case CoffeeRecipeType.Americano: return 10300;
                case CoffeeRecipeType.Cappuccino: return 10400;
                case CoffeeRecipeType.LatteMacchiato: return 10500;
                case CoffeeRecipeType.Milk: return 10600;
                case CoffeeRecipeType.HotWater: return 10700;
                case CoffeeRecipeType.MyCoffee: return 20000;
                default: throw new ArgumentException(string.Format("Address for type \"{0}\" unknown.", type));
            }
        }

        /// <summary>
        /// Americano and Cappuccino sit 100 lower than in the 6 and 7 tables (10200 and 10300), and
        /// 10400 is left unassigned.
        /// </summary>
        public static short GetRecipeBaseAddressFor79xer(CoffeeRecipeType type)
        {
            switch (type)
            {
                case CoffeeRecipeType.Espresso: return 10000;
                case CoffeeRecipeType.Coffee: return 10100;
                case CoffeeRecipeType.Americano: return 10200;
                case CoffeeRecipeType.Cappuccino: return 10300;
                case CoffeeRecipeType.LatteMacchiato: return 10500;
                case CoffeeRecipeType.Milk: return 10600;
                case CoffeeRecipeType.HotWater: return 10700;
                case CoffeeRecipeType.MyCoffee: return 20000;
                default: throw new ArgumentException(string.Format("Address for type \"{0}\" unknown.", type));
            }
        }

        /// <summary>
        /// Uses CaffeLatte at 10400 and puts HotMilk at 10600, where the 6 table has FrothyMilk and
        /// the 7 table has Milk; entries run from 10000 to 10700 without gaps.
        /// </summary>
        public static short GetRecipeBaseAddressFor9er(CoffeeRecipeType type)
        {
            switch (type)
            {
                case CoffeeRecipeType.Espresso: return 10000;
                case CoffeeRecipeType.Coffee: return 10100;
                case CoffeeRecipeType.Americano: return 10200;
                case CoffeeRecipeType.Cappuccino: return 10300;
                case CoffeeRecipeType.CaffeLatte: return 10400;
                case CoffeeRecipeType.LatteMacchiato: return 10500;
                case CoffeeRecipeType.HotMilk: return 10600;
                case CoffeeRecipeType.HotWater: return 10700;
                case CoffeeRecipeType.MyCoffee: return 20000;
                default: throw new ArgumentException(string.Format("Address for type \"{0}\" unknown.", type));
            }
        }

        /// <summary>
        /// Extends to 10900: HotWater moves down to 10600, and WarmMilk, HotMilk and FrothyMilk
        /// follow at 10700, 10800 and 10900.
        /// </summary>
        public static short GetRecipeBaseAddressFor10er(CoffeeRecipeType type)
        {
            switch (type)
            {
                case CoffeeRecipeType.Espresso: return 10000;
                case CoffeeRecipeType.Coffee: return 10100;
                case CoffeeRecipeType.Americano: return 10200;
                case CoffeeRecipeType.Cappuccino: return 10300;
                case CoffeeRecipeType.CaffeLatte: return 10400;
                case CoffeeRecipeType.LatteMacchiato: return 10500;
                case CoffeeRecipeType.HotWater: return 10600;
                case CoffeeRecipeType.WarmMilk: return 10700;
                case CoffeeRecipeType.HotMilk: return 10800;
                case CoffeeRecipeType.FrothyMilk: return 10900;
                case CoffeeRecipeType.MyCoffee: return 20000;
                default: throw new ArgumentException(string.Format("Address for type \"{0}\" unknown.", type));
            }
        }

        /// <summary>
        /// Extends to 11000 so the three chilled recipes follow HotWater at 10800, 10900 and 11000;
        /// the entries up to 10500 match the 9 table, and Milk takes 10600 where that table has
        /// HotMilk.
        /// </summary>
        public static short GetRecipeBaseAddressFor8000er(CoffeeRecipeType type)
        {
            switch (type)
            {
                case CoffeeRecipeType.Espresso: return 10000;
                case CoffeeRecipeType.Coffee: return 10100;
                case CoffeeRecipeType.Americano: return 10200;
                case CoffeeRecipeType.Cappuccino: return 10300;
                case CoffeeRecipeType.CaffeLatte: return 10400;
                case CoffeeRecipeType.LatteMacchiato: return 10500;
                case CoffeeRecipeType.Milk: return 10600;
                case CoffeeRecipeType.HotWater: return 10700;
                case CoffeeRecipeType.ChilledEspresso: return 10800;
                case CoffeeRecipeType.ChilledLungo: return 10900;
                case CoffeeRecipeType.ChilledAmericano: return 11000;
                case CoffeeRecipeType.MyCoffee: return 20000;
                default: throw new ArgumentException(string.Format("Address for type \"{0}\" unknown.", type));
            }
        }
    }
}
