/*
 * Internal recipe item holding only a read/write command, which its constructor stores while
 * naming the item after its own class; all other properties keep their defaults.
 */
using SyroRex.Adapters.Communication;
using SyroRex.Model.TalraroCommands;

namespace SyroRex.Model.CoffeeRecipeItems
{
    internal class RecipeItemName : IRecipeItem
    {
        /// <summary>
        /// Get-only with no assignment, so it always holds the enum's default value.
        /// </summary>
        public ItemType ItemType { get; }
        public string ItemName { get; set; }
        public TalraroReadWriteCommand ReadWriteCommand { get; set; }
        public ItemColour ItemColour { get; set; }
        /// <summary>
        /// Starts false, and nothing in this class makes it visible.
        /// </summary>
        public bool IsVisible { get; set; }
        public bool DisplayWithCondition { get; set; }
        public short ConditionalSettingId { get; set; }
        public int ConditionalSettingValue { get; set; }

        public RecipeItemName(TalraroReadWriteCommand readWriteCommand)
        {
            ItemName = nameof(RecipeItemName);
            ReadWriteCommand = readWriteCommand;
        }
    }

}
