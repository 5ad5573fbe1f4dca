/*
 * Turns a machine serial number into a model, a model into its family and capability record, and a
 * recipe plus family into an address offset object. A typical path runs ToCoffeeMachineModel, then
 * ToModelFamily, then GetRecipeAddressOffset, while GetCapability reads the static capability
 * table. That table is the only shared state, and it is only read after initialisation. An
 * unrecognised serial gives CoffeeMachineModel.Unknown, ToModelFamily turns that into
 * TalraroModelFamily.Unknown, and GetRecipeAddressOffset throws for it, so callers must handle
 * Unknown before asking for offsets.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Model;

public static class ExtensionMethods
{
    /// <summary>
    /// Picks one offset class per family, using the MyCoffee variant when the recipe is a MyCoffee.
    /// Each call returns a new instance. For example, a MyCoffee recipe on the Talraro1000 family
    /// yields RecipeAddressOffset1030MyCoffeeClass, and any other recipe yields
    /// RecipeAddressOffset1030Class.
    /// </summary>
    public static RecipeAddressOffset GetRecipeAddressOffset(this ICoffeeRecipe recipe, TalraroModelFamily modelFamily)
    {
        // The type test also matches subclasses of MyCoffee, and a null recipe gives false, so it
        // gets the ordinary offset class.
        var isMyCoffee = recipe is MyCoffee;

        switch (modelFamily)
        {
            case TalraroModelFamily.Talraro1000:
                if (!isMyCoffee)
                    return new RecipeAddressOffset1030Class();
                return new RecipeAddressOffset1030MyCoffeeClass();
            case TalraroModelFamily.Talraro600:
                if (!isMyCoffee)
                    return new RecipeAddressOffset600Class();
                return new RecipeAddressOffset600MyCoffeeClass();
            case TalraroModelFamily.Talraro900:
            // Talraro900Light has no offset classes of its own and shares the 900 ones.
            case TalraroModelFamily.Talraro900Light:
                if (!isMyCoffee)
                    return new RecipeAddressOffset900Class();
                return new RecipeAddressOffset900MyCoffeeClass();
            case TalraroModelFamily.Talraro700:
            // Talraro79X is a separate family in ToModelFamily but uses the same offsets as
            // Talraro700.
            case TalraroModelFamily.Talraro79X:
                if (!isMyCoffee)
                    return new RecipeAddressOffset700Class();
                return new RecipeAddressOffset700MyCoffeeClass();
            case TalraroModelFamily.VELBENIA8000:
                if (!isMyCoffee)
                    return new RecipeAddressOffset8000Class();
                return new RecipeAddressOffset8000MyCoffeeClass();
            // Unknown and any family value without a case throw, so a new family needs a case
            // added here.
            case TalraroModelFamily.Unknown:
            default:
                throw new ArgumentException($"Coffeemachine family \"{modelFamily}\" unknown");
        }
    }

    /// <summary>
    /// Groups each concrete model into its family, for example NICR920 to Talraro900Light and
    /// NICR8103 to VELBENIA8000. Unknown maps to Unknown rather than throwing, and only a model
    /// value missing from every arm throws ArgumentOutOfRangeException.
    /// </summary>
    public static TalraroModelFamily ToModelFamily(this CoffeeMachineModel coffeeMachine)
    {
        return coffeeMachine switch
        {
            CoffeeMachineModel.Talraro660 or
                CoffeeMachineModel.Talraro670 or
                CoffeeMachineModel.Talraro675 or
                CoffeeMachineModel.Talraro680 => TalraroModelFamily.Talraro600,
            CoffeeMachineModel.Talraro768 or
                CoffeeMachineModel.Talraro756 or
                CoffeeMachineModel.Talraro758 or
                CoffeeMachineModel.Talraro759 or
                CoffeeMachineModel.Talraro769 or
                CoffeeMachineModel.Talraro778 or
                CoffeeMachineModel.Talraro779 or
                CoffeeMachineModel.Talraro788 or
                CoffeeMachineModel.Talraro789 => TalraroModelFamily.Talraro700,
            CoffeeMachineModel.Talraro790 or
                CoffeeMachineModel.Talraro791 or
                CoffeeMachineModel.Talraro792 or
                CoffeeMachineModel.Talraro793 or
                CoffeeMachineModel.Talraro794 or
                CoffeeMachineModel.Talraro795 or
                CoffeeMachineModel.Talraro796 or
                CoffeeMachineModel.Talraro797 or
                CoffeeMachineModel.Talraro799 => TalraroModelFamily.Talraro79X,
            CoffeeMachineModel.NICR920 or
                CoffeeMachineModel.NICR930 => TalraroModelFamily.Talraro900Light,
            CoffeeMachineModel.Talraro960 or
                CoffeeMachineModel.Talraro965 or
                CoffeeMachineModel.Talraro970 => TalraroModelFamily.Talraro900,
            CoffeeMachineModel.NICR1030 or
                CoffeeMachineModel.NICR1040 => TalraroModelFamily.Talraro1000,
            CoffeeMachineModel.NICR8101 or
                CoffeeMachineModel.NICR8103 or
                CoffeeMachineModel.NICR8107 => TalraroModelFamily.VELBENIA8000,
            CoffeeMachineModel.Unknown => TalraroModelFamily.Unknown,
            _ => throw new ArgumentOutOfRangeException(nameof(coffeeMachine), coffeeMachine, null)
        };
    }

    /// <summary>
    /// Capability record per model, keyed by the same model that is passed as the first constructor
    /// argument. Every model that ToModelFamily places in a family has an entry here, but Unknown
    /// has none. Talraro758 is the only entry whose last argument is false.
    /// </summary>
    private static readonly Dictionary<CoffeeMachineModel, CoffeeMachineRecipeCapability>
        CoffeeMachineRecipeCapabilityDictionary = new()
        {
            { CoffeeMachineModel.Talraro660, new(CoffeeMachineModel.Talraro660, 5, 1, 20, true) },
            { CoffeeMachineModel.Talraro670, new(CoffeeMachineModel.Talraro670, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro675, new(CoffeeMachineModel.Talraro675, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro680, new(CoffeeMachineModel.Talraro680, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro756, new(CoffeeMachineModel.Talraro756, 3, 1, 20, true) },
            { CoffeeMachineModel.Talraro758, new(CoffeeMachineModel.Talraro758, 3, 1, 20, false) },
            { CoffeeMachineModel.Talraro759, new(CoffeeMachineModel.Talraro759, 3, 1, 20, true) },
            { CoffeeMachineModel.Talraro768, new(CoffeeMachineModel.Talraro768, 5, 1, 20, true) },
            { CoffeeMachineModel.Talraro769, new(CoffeeMachineModel.Talraro769, 5, 1, 20, true) },
            { CoffeeMachineModel.Talraro778, new(CoffeeMachineModel.Talraro778, 5, 1, 20, true) },
            { CoffeeMachineModel.Talraro779, new(CoffeeMachineModel.Talraro779, 5, 1, 20, true) },
            { CoffeeMachineModel.Talraro788, new(CoffeeMachineModel.Talraro788, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro789, new(CoffeeMachineModel.Talraro789, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro790, new(CoffeeMachineModel.Talraro790, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro791, new(CoffeeMachineModel.Talraro791, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro792, new(CoffeeMachineModel.Talraro792, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro793, new(CoffeeMachineModel.Talraro793, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro794, new(CoffeeMachineModel.Talraro794, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro795, new(CoffeeMachineModel.Talraro795, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro796, new(CoffeeMachineModel.Talraro796, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro797, new(CoffeeMachineModel.Talraro797, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro799, new(CoffeeMachineModel.Talraro799, 5, 5, 20, true) },
            { CoffeeMachineModel.Talraro960, new(CoffeeMachineModel.Talraro960, 5, 9, 8, true) },
            { CoffeeMachineModel.Talraro965, new(CoffeeMachineModel.Talraro965, 5, 9, 8, true) },
            { CoffeeMachineModel.Talraro970, new(CoffeeMachineModel.Talraro970, 5, 9, 8, true) },
            { CoffeeMachineModel.NICR920, new(CoffeeMachineModel.NICR920, 5, 9, 20, true) },
            { CoffeeMachineModel.NICR930, new(CoffeeMachineModel.NICR930, 5, 9, 20, true) },
            { CoffeeMachineModel.NICR1030, new(CoffeeMachineModel.NICR1030, 5, 18, 10, true) },
            { CoffeeMachineModel.NICR1040, new(CoffeeMachineModel.NICR1040, 5, 18, 10, true) },
            { CoffeeMachineModel.NICR8101, new(CoffeeMachineModel.NICR8101, 5, 9, 20, true) },
            { CoffeeMachineModel.NICR8103, new(CoffeeMachineModel.NICR8103, 5, 9, 20, true) },
            { CoffeeMachineModel.NICR8107, new(CoffeeMachineModel.NICR8107, 5, 9, 20, true) },
        };

    /// <summary>
    /// Returns null for any model without a table entry, which includes Unknown. Callers must
    /// therefore check for null before using the record.
    /// </summary>
    public static CoffeeMachineRecipeCapability? GetCapability(this CoffeeMachineModel coffeeMachine)
    {
        return !CoffeeMachineRecipeCapabilityDictionary.ContainsKey(coffeeMachine)
            ? null
            : CoffeeMachineRecipeCapabilityDictionary[coffeeMachine];
    }

    /// <summary>
    /// Derives the model from a fixed-length prefix of the serial number. Strings shorter than
    /// three characters are Unknown at once. For example, "8107..." gives NICR8107, "0301..." gives
    /// NICR1030 and "12" gives Unknown.
    /// </summary>
    public static CoffeeMachineModel ToCoffeeMachineModel(this string serialNumber)
    {
        if (serialNumber.Length < 3)
            return CoffeeMachineModel.Unknown;

        // The four-character check has to run first, because the three-character prefix "810" of
        // the 8000-series serials has no entry below. Without it, those serials would come out as
        // Unknown.
        if (serialNumber.Length >= 4)
            switch (serialNumber.Substring(0, 4))
            {
                // Only these three four-character prefixes are recognised. A serial such as
                // "8109..." falls through to the three-character switch, finds no match for "810"
                // and becomes Unknown.
                case "8101":
                    return CoffeeMachineModel.NICR8101;
                case "8103":
                    return CoffeeMachineModel.NICR8103;
                case "8107":
                    return CoffeeMachineModel.NICR8107;
            }

        // Matching is exact and on the first three characters only, so "7561", "756A" and "756"
        // all give Talraro756. A three-character serial skips the four-character check and is
        // decided here alone.
        return serialNumber.Substring(0, 3) switch
        {
            "030" => CoffeeMachineModel.NICR1030,
            "040" => CoffeeMachineModel.NICR1040,
            "660" => CoffeeMachineModel.Talraro660,
            "670" => CoffeeMachineModel.Talraro670,
            "675" => CoffeeMachineModel.Talraro675,
            "680" => CoffeeMachineModel.Talraro680,
            "756" => CoffeeMachineModel.Talraro756,
            "758" => CoffeeMachineModel.Talraro758,
            "759" => CoffeeMachineModel.Talraro759,
            "768" => CoffeeMachineModel.Talraro768,
            "769" => CoffeeMachineModel.Talraro769,
            "778" => CoffeeMachineModel.Talraro778,
            "779" => CoffeeMachineModel.Talraro779,
            "788" => CoffeeMachineModel.Talraro788,
            "789" => CoffeeMachineModel.Talraro789,
            "790" => CoffeeMachineModel.Talraro790,
            "791" => CoffeeMachineModel.Talraro791,
            "792" => CoffeeMachineModel.Talraro792,
            "793" => CoffeeMachineModel.Talraro793,
            "794" => CoffeeMachineModel.Talraro794,
            "795" => CoffeeMachineModel.Talraro795,
            "796" => CoffeeMachineModel.Talraro796,
            "797" => CoffeeMachineModel.Talraro797,
            "799" => CoffeeMachineModel.Talraro799,
            "920" => CoffeeMachineModel.NICR920,
            "930" => CoffeeMachineModel.NICR930,
            "960" => CoffeeMachineModel.Talraro960,
            "965" => CoffeeMachineModel.Talraro965,
            "970" => CoffeeMachineModel.Talraro970,
            _ => CoffeeMachineModel.Unknown
        };
    }

    /// <summary>
    /// Only NICR8107 counts as chilled, and every other model, including Unknown, returns false.
    /// </summary>
    public static bool IsChilled(this CoffeeMachineModel model)
    {
        return model == CoffeeMachineModel.NICR8107;
    }

    /// <summary>
    /// Lists the same nine models that ToModelFamily maps to Talraro79X. Adding a 79x model means
    /// updating both lists, or the two checks will disagree.
    /// </summary>
    public static bool Is79XModel(this CoffeeMachineModel model)
    {
        return model == CoffeeMachineModel.Talraro790
            || model == CoffeeMachineModel.Talraro791
            || model == CoffeeMachineModel.Talraro792
            || model == CoffeeMachineModel.Talraro793
            || model == CoffeeMachineModel.Talraro794
            || model == CoffeeMachineModel.Talraro795
            || model == CoffeeMachineModel.Talraro796
            || model == CoffeeMachineModel.Talraro797
            || model == CoffeeMachineModel.Talraro799;
    }

    /// <summary>
    /// Keeps every fluid item whose type is not TotalVolume, in input order, in a new list.
    /// Together with OnlyTotalVolumeItems it splits the input into two parts that do not overlap.
    /// </summary>
    public static List<RecipeItemFluid> WithoutTotalVolumeItems(this IEnumerable<RecipeItemFluid> fluids)
    {
        return fluids.Where(s => s.ItemType != ItemType.TotalVolume).ToList();
    }

    /// <summary>
    /// The complement of WithoutTotalVolumeItems: only the TotalVolume items, in input order.
    /// Calling both on a lazy sequence enumerates it twice, once per call.
    /// </summary>
    public static List<RecipeItemFluid> OnlyTotalVolumeItems(this IEnumerable<RecipeItemFluid> fluids)
    {
        return fluids.Where(s => s.ItemType == ItemType.TotalVolume).ToList();
    }
}
