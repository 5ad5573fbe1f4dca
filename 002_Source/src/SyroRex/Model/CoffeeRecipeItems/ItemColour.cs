/*
 * Colours that a recipe item can carry through IRecipeItem.ItemColour.
 */
namespace SyroRex.Model.CoffeeRecipeItems
{
    public enum ItemColour
    {
        Black,
        Weiss,
        Beige,
        Beans,
        Dunkelrot,
        Red,
        Orange,
        Yellow,
        Green,
        Blue,
        HellBlauDunkler,
        Purple,
        CappuccinoConnaisseur
    }
}
