/*
 * Converts recipe types, and the icon ids a machine stores, into RecipeIcon values, and converts
 * icons back into ids. An icon's id depends on the model family: Flower is 12 on Talraro600,
 * Talraro700 and Talraro79X but 16 on Talraro1000, and VELBENIA8000 counts from 0. For that reason
 * every conversion of an id takes the family. ToRecipeIcon on an int gives Undefined for anything
 * it has no case for, while ToInt has its own fallback per family.
 */
using System;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeRecipeItems;

namespace SyroRex.Model.CoffeeRecipes
{
    public static class IconConverter
    {
        /// <summary>
        /// Each recipe type has one fixed icon, whatever the family. Every case keeps its name
        /// except LatteMacchiato, which gives Macchiato, and HotWater, which gives Water.
        /// </summary>
        public static RecipeIcon ToRecipeIcon(this CoffeeRecipeType coffeeRecipeType)
        {
            switch (coffeeRecipeType)
            {
                case CoffeeRecipeType.Espresso:
                    return RecipeIcon.Espresso;
                case CoffeeRecipeType.Creme:
                    return RecipeIcon.Creme;
                case CoffeeRecipeType.Lungo:
                    return RecipeIcon.Lungo;
                case CoffeeRecipeType.Americano:
                    return RecipeIcon.Americano;
                case CoffeeRecipeType.Cappuccino:
                    return RecipeIcon.Cappuccino;
                case CoffeeRecipeType.LatteMacchiato:
                    return RecipeIcon.Macchiato;
                case CoffeeRecipeType.Milk:
                    return RecipeIcon.Milk;
                case CoffeeRecipeType.HotWater:
                    return RecipeIcon.Water;
                case CoffeeRecipeType.CaffeLatte:
                    return RecipeIcon.CaffeLatte;
                case CoffeeRecipeType.Coffee:
                    return RecipeIcon.Coffee;
                case CoffeeRecipeType.FrothyMilk:
                    return RecipeIcon.FrothyMilk;
                case CoffeeRecipeType.HotMilk:
                    return RecipeIcon.HotMilk;
                case CoffeeRecipeType.WarmMilk:
                    return RecipeIcon.WarmMilk;
                case CoffeeRecipeType.MyCoffee:
                    return RecipeIcon.MyCoffee;
                case CoffeeRecipeType.ChilledEspresso:
                    return RecipeIcon.ChilledEspresso;
                case CoffeeRecipeType.ChilledLungo:
                    return RecipeIcon.ChilledLungo;
                case CoffeeRecipeType.ChilledAmericano:
                    return RecipeIcon.ChilledAmericano;
                // Reached only by values outside the declared members, such as a cast integer.
                default:
                    throw new ArgumentOutOfRangeException(nameof(coffeeRecipeType), coffeeRecipeType, null);
            }
        }

        /// <summary>
        /// Reads an icon id stored on the machine. The result starts as Undefined and changes only
        /// when both the family and the id have a case. So Unknown, EF6xxx, BarcoBasic and any id a
        /// family lacks give Undefined, and nothing throws. NIVO8000 shares the value of
        /// VELBENIA8000 and takes that branch.
        /// </summary>
        public static RecipeIcon ToRecipeIcon(this int iconId, TalraroModelFamily modelFamily)
        {
            var value = RecipeIcon.Undefined;

            if (modelFamily == TalraroModelFamily.Talraro700 || modelFamily == TalraroModelFamily.Talraro79X)
            {
                // Talraro700 and Talraro79X share one table: drinks at 1 to 9 and decorative icons
                // at 12 to 16. Ids 10 and 11 have no case and give Undefined. Example: 13 gives
                // Heart.
                switch (iconId)
                {
                    case 1:
                        value = RecipeIcon.Espresso;
                        break;
                    case 2:
                        value = RecipeIcon.Creme;
                        break;
                    case 3:
                        value = RecipeIcon.Lungo;
                        break;
                    case 4:
                        value = RecipeIcon.Americano;
                        break;
                    case 5:
                        value = RecipeIcon.Cappuccino;
                        break;
                    case 6:
                        value = RecipeIcon.Macchiato;
                        break;
                    case 7:
                        value = RecipeIcon.Milk;
                        break;
                    case 8:
                        value = RecipeIcon.Water;
                        break;
                    case 9:
                        value = RecipeIcon.MyCoffee;
                        break;
                    case 12:
                        value = RecipeIcon.Flower;
                        break;
                    case 13:
                        value = RecipeIcon.Heart;
                        break;
                    case 14:
                        value = RecipeIcon.Smily;
                        break;
                    case 15:
                        value = RecipeIcon.Sun;
                        break;
                    case 16:
                        value = RecipeIcon.Star;
                        break;

                }
            }
            else if (modelFamily == TalraroModelFamily.Talraro600)
            {
                // Talraro600 has no Creme, Lungo, Macchiato or Milk, so ids 2, 3, 6 and 7 give
                // Undefined. It has Coffee at 19 and FrothyMilk at 20, ids the 700 table leaves
                // unmapped. Example: 19 gives Coffee here but Undefined for Talraro700.
                switch (iconId)
                {
                    case 1:
                        value = RecipeIcon.Espresso;
                        break;
                    case 4:
                        value = RecipeIcon.Americano;
                        break;
                    case 5:
                        value = RecipeIcon.Cappuccino;
                        break;
                    case 8:
                        value = RecipeIcon.Water;
                        break;
                    case 9:
                        value = RecipeIcon.MyCoffee;
                        break;
                    case 12:
                        value = RecipeIcon.Flower;
                        break;
                    case 13:
                        value = RecipeIcon.Heart;
                        break;
                    case 14:
                        value = RecipeIcon.Smily;
                        break;
                    case 15:
                        value = RecipeIcon.Sun;
                        break;
                    case 16:
                        value = RecipeIcon.Star;
                        break;
                    case 19:
                        value = RecipeIcon.Coffee;
                        break;
                    case 20:
                        value = RecipeIcon.FrothyMilk;
                        break;
                }
            }
            else if (modelFamily == TalraroModelFamily.Talraro900 || modelFamily == TalraroModelFamily.Talraro900Light)
            {
                // Talraro900 and Talraro900Light map only the drinks 1 to 9, in another order than
                // the 700 table. Here 2 is Coffee rather than Creme, and 7 is HotMilk rather than
                // Milk. No decorative icon is mapped.
                switch (iconId)
                {
                    case 1:
                        value = RecipeIcon.Espresso;
                        break;
                    case 2:
                        value = RecipeIcon.Coffee;
                        break;
                    case 3:
                        value = RecipeIcon.Americano;
                        break;
                    case 4:
                        value = RecipeIcon.Cappuccino;
                        break;
                    case 5:
                        value = RecipeIcon.CaffeLatte;
                        break;
                    case 6:
                        value = RecipeIcon.Macchiato;
                        break;
                    case 7:
                        value = RecipeIcon.HotMilk;
                        break;
                    case 8:
                        value = RecipeIcon.Water;
                        break;
                    case 9:
                        value = RecipeIcon.MyCoffee;
                        break;
                }
            }
            else if (modelFamily == TalraroModelFamily.Talraro1000)
            {
                // Talraro1000 keeps the 900 order for 1 to 9 except that 7 is WarmMilk. It adds
                // HotMilk at 13 and FrothyMilk at 14, and places the decorative icons at 15 to 20
                // in another order than the 600 and 700 tables, with Cloud at 20.
                switch (iconId)
                {
                    case 1:
                        value = RecipeIcon.Espresso;
                        break;
                    case 2:
                        value = RecipeIcon.Coffee;
                        break;
                    case 3:
                        value = RecipeIcon.Americano;
                        break;
                    case 4:
                        value = RecipeIcon.Cappuccino;
                        break;
                    case 5:
                        value = RecipeIcon.CaffeLatte;
                        break;
                    case 6:
                        value = RecipeIcon.Macchiato;
                        break;
                    case 7:
                        value = RecipeIcon.WarmMilk;
                        break;
                    case 8:
                        value = RecipeIcon.Water;
                        break;
                    case 9:
                        value = RecipeIcon.MyCoffee;
                        break;
                    case 13:
                        // HotMilk is 7 on Talraro900 but 13 here, because 7 is WarmMilk in this
                        // family. A stored 7 therefore names a different drink depending on the
                        // family.
                        value = RecipeIcon.HotMilk;
                        break;
                    case 14:
                        value = RecipeIcon.FrothyMilk;
                        break;
                    case 15:
                        value = RecipeIcon.Star;
                        break;
                    case 16:
                        value = RecipeIcon.Flower;
                        break;
                    case 17:
                        value = RecipeIcon.Sun;
                        break;
                    case 18:
                        value = RecipeIcon.Heart;
                        break;
                    case 19:
                        value = RecipeIcon.Smily;
                        break;
                    case 20:
                        value = RecipeIcon.Cloud;
                        break;
                }
            }
            else if (modelFamily == TalraroModelFamily.VELBENIA8000)
            {
                // VELBENIA8000 numbers its drinks from 0. The first six sit one below their
                // Talraro900 ids (Espresso 0, Macchiato 5), and the chilled drinks sit at 21 to
                // 23.
                switch (iconId)
                {
                    // Id 0 has a case only in this family; in every other family it gives
                    // Undefined.
                    case 0:
                        value = RecipeIcon.Espresso;
                        break;
                    case 1:
                        value = RecipeIcon.Coffee;
                        break;
                    case 2:
                        value = RecipeIcon.Americano;
                        break;
                    case 3:
                        value = RecipeIcon.Cappuccino;
                        break;
                    case 4:
                        value = RecipeIcon.CaffeLatte;
                        break;
                    case 5:
                        value = RecipeIcon.Macchiato;
                        break;
                    case 6:
                        value = RecipeIcon.Milk;
                        break;
                    case 7:
                        value = RecipeIcon.Water;
                        break;
                    case 21:
                        value = RecipeIcon.ChilledEspresso;
                        break;
                    case 22:
                        value = RecipeIcon.ChilledLungo;
                        break;
                    case 23:
                        value = RecipeIcon.ChilledAmericano;
                        break;
                }
            }

            return value;
        }

        /// <summary>
        /// Turns an icon into the id to store on the machine for the family. For an icon without a
        /// case, Talraro700, Talraro79X and Talraro600 give 10, and Talraro900 and Talraro900Light
        /// give 9. Talraro1000 and VELBENIA8000 break out to the final return 0, and Unknown or any
        /// family without a case gives 0.
        /// </summary>
        public static int ToInt(this RecipeIcon recipeIcon, TalraroModelFamily modelFamily)
        {
            // The three families in the middle return from every inner case through their
            // defaults. The Talraro1000 and VELBENIA8000 switches have no default and fall out
            // with a break.
            switch (modelFamily)
            {
                // Same ids as the Talraro1000 table of ToRecipeIcon, so each icon listed here
                // reads back unchanged. Example: Star gives 15, and ToRecipeIcon(15, Talraro1000)
                // gives Star again.
                case TalraroModelFamily.Talraro1000:
                    {
                        switch (recipeIcon)
                        {
                            case RecipeIcon.Espresso:
                                return 1;
                            case RecipeIcon.Coffee:
                                return 2;
                            case RecipeIcon.Americano:
                                return 3;
                            case RecipeIcon.Cappuccino:
                                return 4;
                            case RecipeIcon.CaffeLatte:
                                return 5;
                            case RecipeIcon.Macchiato:
                                return 6;
                            case RecipeIcon.WarmMilk:
                                return 7;
                            case RecipeIcon.Water:
                                return 8;
                            case RecipeIcon.MyCoffee:
                                return 9;
                            case RecipeIcon.HotMilk:
                                return 13;
                            case RecipeIcon.FrothyMilk:
                                return 14;
                            case RecipeIcon.Star:
                                return 15;
                            case RecipeIcon.Flower:
                                return 16;
                            case RecipeIcon.Sun:
                                return 17;
                            case RecipeIcon.Heart:
                                return 18;
                            case RecipeIcon.Smily:
                                return 19;
                            case RecipeIcon.Cloud:
                                return 20;
                        }

                        // Reached by icons such as Creme or Lungo. The method then returns 0,
                        // which the Talraro1000 table has no case for, so the id reads back as
                        // Undefined.
                        break;
                    }
                // Also covers Talraro79X. Example: Cappuccino gives 5, and ToRecipeIcon(5,
                // Talraro700) gives Cappuccino.
                case TalraroModelFamily.Talraro700:
                case TalraroModelFamily.Talraro79X:
                    {
                        switch (recipeIcon)
                        {
                            case RecipeIcon.Espresso:
                                return 1;
                            case RecipeIcon.Creme:
                                return 2;
                            case RecipeIcon.Lungo:
                                return 3;
                            case RecipeIcon.Americano:
                                return 4;
                            case RecipeIcon.Cappuccino:
                                return 5;
                            case RecipeIcon.Macchiato:
                                return 6;
                            case RecipeIcon.Milk:
                                return 7;
                            case RecipeIcon.FrothyMilk:
                                return 20;
                            case RecipeIcon.Water:
                                return 8;
                            case RecipeIcon.MyCoffee:
                                return 9;
                            case RecipeIcon.Flower:
                                return 12;
                            case RecipeIcon.Heart:
                                return 13;
                            case RecipeIcon.Smily:
                                return 14;
                            case RecipeIcon.Sun:
                                return 15;
                            case RecipeIcon.Star:
                                return 16;
                            // Any other icon, Undefined included, becomes 10. That id has no case
                            // in the ToRecipeIcon table for these families, so it reads back as
                            // Undefined.
                            default:
                                return 10;
                        }
                    }
                // Same ids as the Talraro600 table of ToRecipeIcon. Example: Coffee gives 19 and
                // FrothyMilk gives 20.
                case TalraroModelFamily.Talraro600:
                    {
                        switch (recipeIcon)
                        {
                            case RecipeIcon.Espresso:
                                return 1;
                            case RecipeIcon.Americano:
                                return 4;
                            case RecipeIcon.Cappuccino:
                                return 5;
                            case RecipeIcon.Water:
                                return 8;
                            case RecipeIcon.MyCoffee:
                                return 9;
                            case RecipeIcon.Flower:
                                return 12;
                            case RecipeIcon.Heart:
                                return 13;
                            case RecipeIcon.Smily:
                                return 14;
                            case RecipeIcon.Sun:
                                return 15;
                            case RecipeIcon.Star:
                                return 16;
                            case RecipeIcon.Coffee:
                                return 19;
                            case RecipeIcon.FrothyMilk:
                                return 20;
                            // Unlisted icons such as Creme or Milk also become 10 here. 10 has no
                            // case in the Talraro600 table, so it reads back as Undefined.
                            default:
                                return 10;
                        }
                    }
                case TalraroModelFamily.Talraro900:
                case TalraroModelFamily.Talraro900Light:
                    {
                        switch (recipeIcon)
                        {
                            case RecipeIcon.Espresso:
                                return 1;
                            case RecipeIcon.Coffee:
                                return 2;
                            case RecipeIcon.Americano:
                                return 3;
                            case RecipeIcon.Cappuccino:
                                return 4;
                            case RecipeIcon.CaffeLatte:
                                return 5;
                            case RecipeIcon.Macchiato:
                                return 6;
                            case RecipeIcon.HotMilk:
                                return 7;
                            case RecipeIcon.Water:
                                return 8;
                            // MyCoffee and every unlisted icon share id 9, so Star or Flower read
                            // back as MyCoffee for these families.
                            case RecipeIcon.MyCoffee:
                            default:
                                return 9;
                        }
                    }
                // Ids count from 0, as in the VELBENIA8000 table of ToRecipeIcon. NIVO8000 has the
                // same value and takes this case. Example: Water gives 7 and ChilledLungo gives
                // 22.
                case TalraroModelFamily.VELBENIA8000:
                    {
                        switch (recipeIcon)
                        {
                            case RecipeIcon.Espresso:
                                return 0;
                            case RecipeIcon.Coffee:
                                return 1;
                            case RecipeIcon.Americano:
                                return 2;
                            case RecipeIcon.Cappuccino:
                                return 3;
                            case RecipeIcon.CaffeLatte:
                                return 4;
                            case RecipeIcon.Macchiato:
                                return 5;
                            case RecipeIcon.Milk:
                                return 6;
                            case RecipeIcon.Water:
                                return 7;
                            case RecipeIcon.ChilledEspresso:
                                return 21;
                            case RecipeIcon.ChilledLungo:
                                return 22;
                            case RecipeIcon.ChilledAmericano:
                                return 23;
                        }

                        // Unlisted icons break out here and get the final 0.
                        break;
                    }
                // EF6xxx, BarcoBasic and any value without a case reach default as well, like
                // Unknown.
                case TalraroModelFamily.Unknown:
                default:
                    break;
            }

            // Shared result for Unknown, for families without a case, and for icons that
            // Talraro1000 or VELBENIA8000 do not list.
            return 0;
        }
    }
}
