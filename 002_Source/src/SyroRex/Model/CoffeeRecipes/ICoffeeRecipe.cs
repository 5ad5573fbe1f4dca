/*
 * Describes a recipe for the app: its type, icon, name and items, plus flags that say which kinds
 * of item and features it offers. It carries an updater and a base address, and it can also give a
 * base address for a given model family.
 */
using System.Collections.Generic;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Services.RecipeService.RecipeUpdaters;

namespace SyroRex.Model.CoffeeRecipes
{
    public interface ICoffeeRecipe
    {
        IList<IRecipeItem> RecipeItems { get; set; }
        IEnumerable<IRecipeItem> FilteredRecipeItems { get; }
        CoffeeRecipeType Type { get; }
        short JobProductParameter { get; set; }
        RecipeIcon RecipeIcon { get; set; }
        string RecipeName { get; set; }
        IRecipeUpdater RecipeUpdater { get; set; }

        /// <summary>
        /// These three pair the recipe with a setting id and a value, as IRecipeItem does for its
        /// items.
        /// </summary>
        bool HasCondition { get; set; }
        short ConditionalSettingId { get; set; }
        int ConditionalSettingValue { get; set; }
        string ConditionViolationTextKey { get; set; }

        bool HasStrength { get; set; }
        bool HasProfile { get; set; }
        bool HasTemperature { get; set; }
        bool IsRecipeSupportsTwoCups { get; set; }
        bool IsRecipeSupportsMultipleCups { get; set; }
        int NoOfCups { get; set; }
        bool HasCoffee { get; set; }
        bool HasWater { get; set; }
        bool HasWayOfPreparation { get; set; }
        short RecipeBaseAddress { get; set; }
        bool HasMilk { get; set; }
        bool HasFrothyMilk { get; set; }
        bool HasTotalVolume { get; set; }
        int MaxVolume { get; set; }
        bool IsChilled { get; }
        bool HasWriteableName { get; set; }
        bool HasEnabled { get; set; }
        bool HasCustomIcon { get; set; }
        bool HasWriteableType { get; set; }
        bool HasFlow { get; set; }

        ICoffeeRecipe Clone();

        /// <summary>
        /// Unlike RecipeBaseAddress, this result depends on the model family passed in.
        /// </summary>
        short GetBaseAddress(TalraroModelFamily modelFamily);
    }
}
