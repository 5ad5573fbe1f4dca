/*
 * Base recipe model for every concrete recipe. The constructor sets default feature flags and a
 * 500 cap, which subclass constructors override after base() has run. Editable settings live in a
 * list of IRecipeItem, and Clone copies that list so edits to a copy leave the source's items
 * alone. GetBaseAddress combines Type with the machine's model family through the Addresses
 * tables.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.TalraroCommands;
using SyroRex.Services.RecipeService.RecipeUpdaters;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SyroRex.Model.CoffeeRecipes
{
    public class CoffeeRecipe : ICoffeeRecipe
    {
        /// <summary>
        /// Starts empty, so Clone and FilteredRecipeItems can run on a recipe that has no items
        /// yet; the setter can still replace it.
        /// </summary>
        public IList<IRecipeItem> RecipeItems { get; set; } = new List<IRecipeItem>();

        /// <summary>
        /// IsRecipeSupportsTwoCups, IsRecipeSupportsMultipleCups, HasWayOfPreparation and IsChilled
        /// are not set here and so start false.
        /// </summary>
        public CoffeeRecipe(CoffeeRecipeType type)
        {
            Type = type;
            HasProfile = true;
            NoOfCups = 0;
            HasStrength = true;
            HasCoffee = true;
            HasWater = true;
            HasTotalVolume = false;
            HasFrothyMilk = true;
            HasMilk = true;
            HasFrothyMilk = true;
            HasTemperature = true;
            HasWriteableName = false;
            HasEnabled = false;
            HasWriteableType = false;
            MaxVolume = 500;
        }

        public CoffeeRecipeType Type { get; }
        public short JobProductParameter { get; set; }
        public RecipeIcon RecipeIcon { get; set; }
        public string RecipeName { get; set; }
        public IRecipeUpdater RecipeUpdater { get; set; }

        public bool HasCondition { get; set; }
        public short ConditionalSettingId { get; set; }
        public int ConditionalSettingValue { get; set; }
        public string ConditionViolationTextKey { get; set; }

        public bool HasStrength { get; set; }
        public bool HasProfile { get; set; }
        public bool HasTemperature { get; set; }
        public bool IsRecipeSupportsTwoCups { get; set; }
        public bool IsRecipeSupportsMultipleCups { get; set; }
        public int NoOfCups { get; set; }
        public bool HasCoffee { get; set; }
        public bool HasWater { get; set; }
        public bool HasWayOfPreparation { get; set; }
        public short RecipeBaseAddress { get; set; }
        public bool HasMilk { get; set; }
        public bool HasFrothyMilk { get; set; }
        public bool HasTotalVolume { get; set; }
        public int MaxVolume { get; set; }
        /// <summary>
        /// Settable only from subclasses; the chilled recipe classes are the ones here that set it
        /// to true.
        /// </summary>
        public bool IsChilled { get; protected set; }
        public bool HasWriteableName { get; set; }
        public bool HasEnabled { get; set; }
        public bool HasCustomIcon { get; set; }
        public bool HasWriteableType { get; set; }

        /// <summary>
        /// Rebuilt as a new list on every read, so callers get a snapshot. Hidden items, and items
        /// of any other kind such as RecipeItemType, are left out.
        /// </summary>
        public IEnumerable<IRecipeItem> FilteredRecipeItems => RecipeItems
            .Where(i => i.IsVisible && (i is RecipeItemFluid || i is RecipeItemLookUp)).ToList();

        public bool HasFlow { get; set; }

        public ICoffeeRecipe Clone()
        {
            // MemberwiseClone copies fields shallowly, so RecipeUpdater and, on a MyCoffee,
            // BaseRecipe stay shared with the source; only RecipeItems is replaced.
            var clone = (ICoffeeRecipe)MemberwiseClone();
            clone.RecipeItems = new List<IRecipeItem>();

            // Items matching none of the three branches are not added, so the clone can hold fewer
            // items than the source.
            foreach (var recipeItem in RecipeItems)
            {
                // Each item gets its own command object with the same id and read/write strings,
                // so the copy never shares a command with the source.
                var readWriteCommand = new TalraroReadWriteCommand(
                    recipeItem.ReadWriteCommand.CommandId,
                    recipeItem.ReadWriteCommand.ReadCommandString,
                    recipeItem.ReadWriteCommand.WriteCommandString);

                // Type items are rebuilt from the command alone; no other state of the source item
                // is carried over.
                if (recipeItem is RecipeItemType)
                {
                    var typeItem = new RecipeItemType(readWriteCommand);
                    clone.RecipeItems.Add(typeItem);
                }
                else if (recipeItem is RecipeItemLookUp lookUpItem)
                {
                    var lookupItem = new RecipeItemLookUp(
                        recipeItem.ItemName,
                        readWriteCommand,
                        recipeItem.ItemType)
                    {
                        SelectedValue = lookUpItem.SelectedValue
                    };

                    clone.RecipeItems.Add(lookupItem);
                }
                else if (recipeItem is RecipeItemFluid fluidItem)
                {
                    // Fluid items keep their range, colour, access flags and current value.
                    var fluid = new RecipeItemFluid(
                        recipeItem.ItemName,
                        readWriteCommand,
                        fluidItem.FluidMin,
                        fluidItem.FluidMax,
                        fluidItem.ItemColour,
                        fluidItem.ItemType,
                        fluidItem.IsReadable,
                        fluidItem.IsWritable)
                    {
                        CurrentValue = fluidItem.CurrentValue
                    };

                    clone.RecipeItems.Add(fluid);
                }
            }

            return clone;
        }

        /// <summary>
        /// Talraro900 and Talraro900Light share the 9 table. For example, an Americano returns
        /// 10300 on Talraro600 and 10200 on Talraro1000. An unlisted family throws
        /// NotSupportedException, while a listed family with an unmapped type throws
        /// ArgumentException from Addresses.
        /// </summary>
        public short GetBaseAddress(TalraroModelFamily modelFamily)
        {
            switch (modelFamily)
            {
                case TalraroModelFamily.VELBENIA8000:
                    return Addresses.GetRecipeBaseAddressFor8000er(Type);
                case TalraroModelFamily.Talraro1000:
                    return Addresses.GetRecipeBaseAddressFor10er(Type);
                case TalraroModelFamily.Talraro700:
                    return Addresses.GetRecipeBaseAddressFor7er(Type);
                case TalraroModelFamily.Talraro79X:
                    return Addresses.GetRecipeBaseAddressFor79xer(Type);
                case TalraroModelFamily.Talraro600:
                    return Addresses.GetRecipeBaseAddressFor6er(Type);
                case TalraroModelFamily.Talraro900:
                case TalraroModelFamily.Talraro900Light:
                    return Addresses.GetRecipeBaseAddressFor9er(Type);
                default:
                    throw new NotSupportedException($"Coffeemachine model not supported: {modelFamily}");
            }
        }
    }
}
