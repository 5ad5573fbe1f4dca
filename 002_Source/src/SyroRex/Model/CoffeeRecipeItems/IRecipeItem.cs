/*
 * One item of a recipe: its type, name, colour, visibility and read-write command, with an
 * optional condition on a setting id and value.
 */
using SyroRex.Model.TalraroCommands;

namespace SyroRex.Model.CoffeeRecipeItems
{
    public interface IRecipeItem
    {
        ItemType ItemType { get; }
        string ItemName { get; set; }
        TalraroReadWriteCommand ReadWriteCommand { get; set; }
        ItemColour ItemColour { get; set; }
        bool IsVisible { get; set; }

        bool DisplayWithCondition { get; set; }
        short ConditionalSettingId { get; set; }
        int ConditionalSettingValue { get; set; }
    }
}
