/*
 * Internal recipe item that stores a read/write command and names itself after its class. Colour,
 * visibility and the condition settings keep their defaults unless set later.
 */
using SyroRex.Model.TalraroCommands;

namespace SyroRex.Model.CoffeeRecipeItems
{
    internal class RecipeItemIcon : IRecipeItem
    {
        public RecipeItemIcon(TalraroReadWriteCommand readWriteCommand)
        {
            ReadWriteCommand = readWriteCommand;
            ItemName = nameof(RecipeItemIcon);

        }

        /// <summary>
        /// Never assigned, so it always holds the enum's default value; IsVisible likewise starts
        /// false.
        /// </summary>
        public ItemType ItemType { get; }
        public string ItemName { get; set; }
        public TalraroReadWriteCommand ReadWriteCommand { get; set; }
        public ItemColour ItemColour { get; set; }
        public bool IsVisible { get; set; }

        public bool DisplayWithCondition { get; set; }
        public short ConditionalSettingId { get; set; }
        public int ConditionalSettingValue { get; set; }
    }
}
