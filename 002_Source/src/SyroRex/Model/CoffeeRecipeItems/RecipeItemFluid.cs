/*
 * Recipe item for a numeric amount bounded by FluidMin and FluidMax and tied to a read/write
 * command. The constructor sets the bounds, colour, type and access flags and marks the item
 * enabled. CurrentValue and Default stay 0 until callers fill them.
 */
using SyroRex.Model.TalraroCommands;

namespace SyroRex.Model.CoffeeRecipeItems
{
    public class RecipeItemFluid : IRecipeItem
    {
        public TalraroReadWriteCommand ReadWriteCommand { get; set; }
        /// <summary>
        /// Nothing in this class checks this value against FluidMin and FluidMax.
        /// </summary>
        public int CurrentValue { get; set; }
        public ItemColour ItemColour { get; set; }
        public bool DisplayWithCondition { get; set; }
        public short ConditionalSettingId { get; set; }
        public int ConditionalSettingValue { get; set; }
        public string ItemName { get; set; }
        public int FluidMax { get; set; }
        public int FluidMin { get; set; }
        public int Default { get; set; }
        public bool Enabled { get; set; }
        public bool IsReadable { get; set; }
        public bool IsWritable { get; set; }
        /// <summary>
        /// Defaults to true, unlike RecipeItemEnabled, Icon, Name and Type, whose IsVisible starts
        /// false.
        /// </summary>
        public bool IsVisible { get; set; } = true;
        /// <summary>
        /// isReadable and isWritable default to true, so a caller passes false only to take away
        /// reading or writing.
        /// </summary>
        public RecipeItemFluid(string itemName, TalraroReadWriteCommand talraroCommand, int fluidMin, int fluidMax, ItemColour itemColour, ItemType itemType, bool isReadable = true, bool isWritable = true)
        {

            ItemName = itemName;
            ReadWriteCommand = talraroCommand;

            FluidMin = fluidMin;
            FluidMax = fluidMax;
            ItemColour = itemColour;
            ItemType = itemType;
            Enabled = true;
            IsReadable = isReadable;
            IsWritable = isWritable;
        }

        public ItemType ItemType { get; set; }
    }

}
