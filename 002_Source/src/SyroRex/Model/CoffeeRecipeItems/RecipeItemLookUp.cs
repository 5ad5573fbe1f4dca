/*
 * Recipe item whose value is chosen from a set of options, each mapping raw bytes to a label, with
 * the current choice kept in SelectedValue. The constructor stores the name, type and command, and
 * starts SelectedValue as two zero bytes.
 */
using System.Collections.Generic;
using SyroRex.Model.TalraroCommands;

namespace SyroRex.Model.CoffeeRecipeItems
{
    public class RecipeItemLookUp : IRecipeItem
    {
        public RecipeItemLookUp(string itemName, TalraroReadWriteCommand talraroCommand, ItemType itemType)
        {
            ItemName = itemName;
            ItemType = itemType;
            ReadWriteCommand = talraroCommand;
            SelectedValue = new byte[2];
        }
       
        public string ItemName { get; set; }
        /// <summary>
        /// Array keys use reference equality, so finding SelectedValue here needs the very same
        /// array, not just equal bytes.
        /// </summary>
        public Dictionary<byte[], string> SelectableValues { get; set; } = new Dictionary<byte[], string>();
        public byte[] SelectedValue { get; set; }
        public TalraroReadWriteCommand ReadWriteCommand { get; set; }
        /// <summary>
        /// Starts as ItemColour.Dunkelrot rather than the enum's default value.
        /// </summary>
        public ItemColour ItemColour { get; set; } = ItemColour.Dunkelrot;
        public bool IsVisible { get; set; } = true;

        public bool DisplayWithCondition { get; set; }
        public short ConditionalSettingId { get; set; }
        public int ConditionalSettingValue { get; set; }
        public ItemType ItemType { get; set; }
    }
}
