/*
 * Holds offset tables for recipe settings. RecipeAddressOffset declares one int per setting, and
 * each subclass assigns the values for one machine family, either for a standard recipe or for a
 * MyCoffee slot. Settings a subclass does not assign keep the int default 0. Each MyCoffee layout
 * reserves 0 to 3 for Enable, Icon, RecipeName and RecipeType and pushes the other settings back
 * by 3, so Strength goes from 1 to 4. The 900, 1030 and 8000 classes also declare get-only
 * per-fluid temperature offsets, which only their own constructors can assign.
 */
namespace SyroRex.Model.CoffeeRecipes
{
    public class RecipeAddressOffset
    {
        public int Strength { get; set; }
        public int Profile { get; set; }
        public int Temperature { get; set; }
        public int Preparation { get; set; }
        public int TwoCups { get; set; }
        public int Coffee { get; set; }
        public int Water { get; set; }
        public int Milk { get; set; }
        public int FrothyMilk { get; set; }
        public int RecipeName { get; set; }
        public int RecipeType { get; set; }
        public int Enable { get; set; }
        public int Icon { get; set; }
    }

    /// <summary>
    /// Standard layout without Milk: no setting is assigned offset 7, and Milk stays 0.
    /// </summary>
    class RecipeAddressOffset600Class : RecipeAddressOffset
    {
        public RecipeAddressOffset600Class()
        {
            Strength = 1;
            Profile = 2;
            Temperature = 3;
            TwoCups = 4;
            Coffee = 5;
            Water = 6;
            FrothyMilk = 8;
            Preparation = 9;
        }
    }

    /// <summary>
    /// Same settings as RecipeAddressOffset600Class, each 3 higher: FrothyMilk 8 becomes 11 and
    /// Preparation 9 becomes 12.
    /// </summary>
    class RecipeAddressOffset600MyCoffeeClass : RecipeAddressOffset
    {
        public RecipeAddressOffset600MyCoffeeClass()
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
            FrothyMilk = 11;
            Preparation = 12;
        }
    }

    /// <summary>
    /// Offsets 1 to 8 in order, with Milk at 7; Preparation is not assigned and stays 0.
    /// </summary>
    class RecipeAddressOffset700Class : RecipeAddressOffset
    {
        public RecipeAddressOffset700Class()
        {
            Strength = 1;
            Profile = 2;
            Temperature = 3;
            TwoCups = 4;
            Coffee = 5;
            Water = 6;
            Milk = 7;
            FrothyMilk = 8;
        }
    }

    /// <summary>
    /// The 700 layout shifted by 3 behind the four MyCoffee fields, ending with FrothyMilk at 11.
    /// </summary>
    class RecipeAddressOffset700MyCoffeeClass : RecipeAddressOffset
    {
        public RecipeAddressOffset700MyCoffeeClass()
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
        }
    }

    /// <summary>
    /// Preparation comes third, followed by four per-fluid temperatures at 5 to 8, then the four
    /// amounts at 9 to 12, with the overall Temperature last at 13.
    /// </summary>
    class RecipeAddressOffset900Class : RecipeAddressOffset
    {
        public int CoffeeTemp { get; }
        public int WaterTemp { get; }
        public int MilkTemp { get; }
        public int FrothyMilkTemp { get; }

        public RecipeAddressOffset900Class()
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
            Temperature = 13;
        }
    }

    /// <summary>
    /// The 900 layout shifted by 3, so Temperature ends at 16.
    /// </summary>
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

    /// <summary>
    /// Identical to the 900 layout, except that Temperature is not assigned and stays 0.
    /// </summary>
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

    /// <summary>
    /// The 1030 layout shifted by 3; as there, Temperature stays 0.
    /// </summary>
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

    /// <summary>
    /// Same order as the 600 layout plus Milk at 7; this constructor assigns none of the
    /// temperature properties, so they read 0.
    /// </summary>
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


    /// <summary>
    /// The 8000 layout shifted by 3, ending with Preparation at 12.
    /// </summary>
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
}
