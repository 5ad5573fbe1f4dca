/*
 * Kinds of recipe items. TwoCup has the same value as TwoCups, so the two compare equal.
 */
namespace SyroRex.Model.CoffeeRecipeItems
{
    public enum ItemType
    {
        Unknown,
        StrenghtLevel,
        AromaProfile,
        Temperature,
        TemperatureCoffee,
        TemperatureWater,
        TemperatureMilk,
        WayOfPreparation,
        TwoCups,
        TwoCup = TwoCups,
        Coffee,
        Water,
        Milk,
        FrothyMilk,
        TotalVolume
    }
}
