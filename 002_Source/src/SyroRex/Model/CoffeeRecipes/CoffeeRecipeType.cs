/*
 * Recipe kinds. IconConverter.ToRecipeIcon has a case for each one, and a new member needs a case
 * there or that call throws.
 */
namespace SyroRex.Model.CoffeeRecipes
{
    public enum CoffeeRecipeType
    {
        Espresso,
        Creme,
        Lungo,
        Coffee,
        Americano,
        Cappuccino,
        CaffeLatte,
        LatteMacchiato,
        Milk,
        WarmMilk,
        HotMilk,
        FrothyMilk,
        HotWater,
        ChilledEspresso,
        ChilledLungo,
        ChilledAmericano,
        MyCoffee
    }
}
