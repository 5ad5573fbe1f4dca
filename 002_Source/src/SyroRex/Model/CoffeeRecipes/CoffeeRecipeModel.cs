using System;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Services.Localization;

namespace SyroRex.Model.CoffeeRecipes
{
    internal class RecipeAddressOffset900MyCoffeeClass : RecipeAddressOffset
    {
        public int CoffeeTemp { get; }
        public int WaterTemp { get; }
        public int MilkTemp { get; }
        public int FrothyMilkTemp { get; }

        public RecipeAddressOffset900MyCoffeeClass() : base()
        {
            Enable = 0;
            Icon = 1;
            RecipeName = 2;
            RecipeType = 3;
            Strength = 4;
            Profile = 5;
            Preparation = 6;
            TwoCups = 7;
            CoffeeTemp = 8;
            WaterTemp = 9;
            MilkTemp = 10;
            FrothyMilkTemp = 11;
            Coffee = 12;
            Water = 13;
            Milk = 14;
            FrothyMilk = 15;
            Temperature = 16;
        }
    }

    internal class RecipeAddressOffset1030Class : RecipeAddressOffset
    {
        public int CoffeeTemp { get; }
        public int WaterTemp { get; }
        public int MilkTemp { get; }
        public int FrothyMilkTemp { get; }

        public RecipeAddressOffset1030Class()
        {
            Strength = 1;
            Profile = 2;
            Preparation = 3;
            TwoCups = 4;
            CoffeeTemp = 5;
            WaterTemp = 6;
            MilkTemp = 7;
            FrothyMilkTemp = 8;
            Coffee = 9;
            Water = 10;
            Milk = 11;
            FrothyMilk = 12;
        }
    }

    internal class RecipeAddressOffset1030MyCoffeeClass : RecipeAddressOffset
    {
        public int CoffeeTemp { get; }
        public int WaterTemp { get; }
        public int MilkTemp { get; }
        public int FrothyMilkTemp { get; }

        public RecipeAddressOffset1030MyCoffeeClass() : base()
        {
            Enable = 0;
            Icon = 1;
            RecipeName = 2;
            RecipeType = 3;
            Strength = 4;
            Profile = 5;
            Preparation = 6;
            TwoCups = 7;
            CoffeeTemp = 8;
            WaterTemp = 9;
            MilkTemp = 10;
            FrothyMilkTemp = 11;
            Coffee = 12;
            Water = 13;
            Milk = 14;
            FrothyMilk = 15;
        }
    }

    internal class RecipeAddressOffset8000Class : RecipeAddressOffset
    {
        public int CoffeeTemp { get; }
        public int WaterTemp { get; }
        public int MilkTemp { get; }
        public int FrothyMilkTemp { get; }

        public RecipeAddressOffset8000Class() : base()
        {
            Strength = 1;
            Profile = 2;
            Temperature = 3;
            TwoCups = 4;
            Coffee = 5;
            Water = 6;
            Milk = 7;
            FrothyMilk = 8;
            Preparation = 9;
        }
    }


    internal class RecipeAddressOffset8000MyCoffeeClass : RecipeAddressOffset
    {
        public int CoffeeTemp { get; }
        public int WaterTemp { get; }
        public int MilkTemp { get; }
        public int FrothyMilkTemp { get; }

        public RecipeAddressOffset8000MyCoffeeClass() : base()
        {
            Enable = 0;
            Icon = 1;
            RecipeName = 2;
            RecipeType = 3;
            Strength = 4;
            Profile = 5;
            Temperature = 6;
            TwoCups = 7;
            Coffee = 8;
            Water = 9;
            Milk = 10;
            FrothyMilk = 11;
            Preparation = 12;
        }
    }

    public static class IconConverter
    {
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
                default:
                    throw new ArgumentOutOfRangeException(nameof(coffeeRecipeType), coffeeRecipeType, null);
            }
        }

        public static RecipeIcon ToRecipeIcon(this int iconId, TalraroModelFamily modelFamily)
        {
            var value = RecipeIcon.Undefined;

            if (modelFamily == TalraroModelFamily.Talraro700 || modelFamily == TalraroModelFamily.Talraro79X)
            {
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
                switch (iconId)
                {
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

        public static int ToInt(this RecipeIcon recipeIcon, TalraroModelFamily modelFamily)
        {
            switch (modelFamily)
            {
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

                        break;
                    }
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
                            default:
                                return 10;
                        }
                    }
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
                            case RecipeIcon.MyCoffee:
                            default:
                                return 9;
                        }
                    }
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

                        break;
                    }
                case TalraroModelFamily.Unknown:
                default:
                    break;
            }

            return 0;
        }
    }

    public class WarmMilk : CoffeeRecipe
    {
        public WarmMilk() : base(CoffeeRecipeType.WarmMilk)
        {
            var localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();
            RecipeName = localizationService.GetString("App_WarmeMilch");
            RecipeIcon = RecipeIcon.WarmMilk;
            IsRecipeSupportsTwoCups = true;
            NoOfCups = 0;
            HasProfile = false;
            HasStrength = false;
            HasCoffee = false;
            HasWater = false;
            HasFrothyMilk = false;
        }
    }

}
