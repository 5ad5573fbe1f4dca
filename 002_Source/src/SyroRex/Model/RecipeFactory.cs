/*
 * Builds the recipes a coffee machine model offers and, for each recipe, the list of editable
 * items that tie a recipe parameter to a machine address. GetAvailableRecipesForCoffeeMachine is
 * the entry point. It hands the model's family to one standard-recipe builder, then appends
 * MyCoffee slots when the model has a capability record. Every recipe passes through AddRecipe,
 * which sets its job product parameter and updater and then calls GetRecipeItems to compute its
 * items at once. GetRecipeItems adds a per-field offset to the recipe's base address to get each
 * item's address, and picks labels, option lists and display conditions from the model, its family
 * and the recipe type. All state lives on the recipe objects, since the class has only static
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Model.TalraroCommands;
using SyroRex.Services.Localization;
using SyroRex.Services.RecipeService.RecipeUpdaters;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace SyroRex.Model
{
    /// <summary>
    /// Factory class defining the available recipes for a ceratin model and its settings
    /// </summary>
    public class RecipeFactory
    {
        #region all recipes

        /// <summary>
        /// Returns recipes in insertion order: the standard recipes of the model's family first,
        /// then any MyCoffee slots. Each recipe already carries its RecipeItems when it is
        /// returned. If the family has no standard builder, AddStandardRecipes throws
        /// NotImplementedException and this method returns nothing.
        /// </summary>
        public static IEnumerable<ICoffeeRecipe> GetAvailableRecipesForCoffeeMachine(CoffeeMachineModel coffeeMachineModel)
        {
            // A new list and new recipe instances are created on every call, so two results never
            // share recipe objects.
            var recipeList = new List<ICoffeeRecipe>();
            AddStandardRecipes(recipeList, coffeeMachineModel);
            // A null capability means no MyCoffee recipes are appended and only the standard
            // recipes are returned. The capability is fetched again inside AddMyCoffee, so this
            // null check is what protects that second lookup.
            var capability = coffeeMachineModel.GetCapability();
            if (capability != null)
            {
                // MyCoffee job product parameters start at the capability's
                // FirstMyCoffeJobProductParameter and count upward by one per slot. The recipes
                // are appended after the standard ones.
                AddMyCoffee(recipeList, coffeeMachineModel, capability.FirstMyCoffeJobProductParameter);
            }
            return recipeList;
        }

        /// <summary>
        /// create the recipe items list for the given recipe
        /// </summary>
        public static IEnumerable<IRecipeItem> GetRecipeItems(ICoffeeRecipe recipe, CoffeeMachineModel coffeeMachineModel)
        {
            // The service comes from the shared Ioc.Default container on every call.
            // GetRequiredService throws when no ILocalizationService is registered, so the
            // container must be configured before any recipe or item list is built.
            var localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();
            // The family decides the offset table, the base address and most branches below. It is
            // computed once here, though a few later checks call ToModelFamily on the model again.
            TalraroModelFamily modelFamily = coffeeMachineModel.ToModelFamily();

            // Offsets and base address are taken from the recipe as requested, before a MyCoffee
            // is swapped for its BaseRecipe. For a MyCoffee this gives the MyCoffee offset table,
            // which is why the temperature branches cast commandOffsets to the MyCoffee offset
            // classes whenever requestedRecipe is a MyCoffee.
            var commandOffsets = recipe.GetRecipeAddressOffset(modelFamily);
            var baseAddress = recipe.GetBaseAddress(modelFamily);
            ((ICoffeeRecipe)recipe).RecipeBaseAddress = baseAddress;
            // The original recipe is kept because recipe may be reassigned to the MyCoffee's
            // BaseRecipe. From then on, HasProfile, MaxVolume, the first IsChilled check and the
            // MyCoffee type tests read requestedRecipe. The ingredient, strength, preparation and
            // temperature flags read recipe.
            var requestedRecipe = recipe;

            // Items are appended in a fixed order: MyCoffee header items, strength, aroma profile,
            // preparation, two cups, fluids, temperatures, then the chilled marker.
            var itemsList = new List<IRecipeItem>();
            // Non-null only when the requested recipe is a MyCoffee. Every other recipe skips the
            // header items and keeps its family base address.
            var myCoffee = recipe as MyCoffee;
            if (myCoffee != null)
            {
                // process MyCoffee specific parts
                recipe = myCoffee.BaseRecipe;
                // Each MyCoffee slot takes a block of 100 addresses after the family base.
                // Example: with a family base of 500, MyCoffeeId 1 keeps 500 and MyCoffeeId 3 gets
                // (3 - 1) * 100 + 500 = 700. The short cast keeps only the low 16 bits, so a sum
                // above 32767 wraps to a negative address.
                baseAddress = (short)((myCoffee.MyCoffeeId - 1) * 100 + baseAddress);
                // The slot address replaces the family base stored at the start of the method.
                // Every later item of this MyCoffee, including the base recipe's fields, is
                // addressed inside the slot's block.
                myCoffee.RecipeBaseAddress = baseAddress;

                // The four header items exist only for a MyCoffee. Each is added only when the
                // matching capability flag is set, so a MyCoffee may have anywhere from zero to
                // four of them.
                if (myCoffee.HasWriteableName)
                {
                    // The name item is built with the command strings "HA" and "HB". Every other
                    // addressed item in this method uses "HR" and "HW".
                    itemsList.Add(new RecipeItemName(new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.RecipeName), "HA", "HB")));
                }
                if (myCoffee.HasEnabled)
                {
                    // The enable, icon and type items use the same slot base plus their own
                    // offsets from the MyCoffee offset table fetched above.
                    itemsList.Add(new RecipeItemEnabled(new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Enable), "HR", "HW")));
                }
                if (myCoffee.HasCustomIcon)
                {
                    itemsList.Add(new RecipeItemIcon(new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Icon), "HR", "HW")));
                }
                if (myCoffee.HasWriteableType)
                {
                    itemsList.Add(new RecipeItemType(new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.RecipeType), "HR", "HW")));
                }

                // Every check below dereferences recipe, so without a BaseRecipe the method stops
                // here. It returns only the header items, and that list may be empty.
                if (recipe == null)
                {
                    return itemsList; // integrity check
                }
            }

            // A null capability skips the strength item and the VELBENIA8000 profile. The
            // null-conditional check further down also skips the aroma balance profile.
            // Preparation, two cups, fluids, temperatures and the chilled marker are still built.
            var modelCapability = coffeeMachineModel.GetCapability();
            if (modelCapability != null)
            {
                // The flag comes from the base recipe, but the number of levels comes from the
                // model capability.
                if (recipe.HasStrength)
                {
                    // The item uses the Strength offset and the Beans colour. It is created before
                    // its options so the switch below can fill them in.
                    var roastingLvlLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_Staerke"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Strength), "HR", "HW"), ItemType.StrenghtLevel) { ItemColour = ItemColour.Beans };

                    // Only 3 and 5 levels are handled. Any other StrenghtLevels value still adds
                    // the lookup, but with no selectable values. Each option key is two bytes, a
                    // zero and then the level index, so level 2 is {0, 2}.
                    switch (modelCapability.StrenghtLevels)
                    {
                        case 3:
                            roastingLvlLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_StaerkeMild"));
                            roastingLvlLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_StaerkeNormal"));
                            roastingLvlLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_StaerkeStark"));
                            break;

                        // On five-level models the key used for index 0 on three-level models
                        // moves to index 1, and index 0 gets its own key. A stored {0, 1}
                        // therefore gets different labels on three-level and five-level models.
                        case 5:
                            roastingLvlLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_StaerkeSehrMild"));
                            roastingLvlLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_StaerkeMild"));
                            roastingLvlLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_StaerkeMittel"));
                            roastingLvlLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_StaerkeStark"));
                            roastingLvlLookup.SelectableValues.Add(new byte[] { 0, 4 }, localizationService.GetString("App_Recipe_StaerkeSehrStark"));
                            break;
                    }
                    itemsList.Add(roastingLvlLookup);
                }

                // Needs a non-null capability and applies only to VELBENIA8000. HasProfile and
                // IsChilled are read from the requested recipe, so a MyCoffee's own flags decide
                // this, and a chilled recipe gets no profile item here.
                if (requestedRecipe.HasProfile && modelFamily == TalraroModelFamily.VELBENIA8000 && !requestedRecipe.IsChilled)
                {
                    // Reads and writes the Profile offset. The five options are indexed 0 to 4.
                    var aromaProfileLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_Aroma"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Profile), "HR", "HW"), ItemType.AromaProfile) { ItemColour = ItemColour.Beige };

                    // The index order here differs from the aroma balance list below. Here the
                    // quick key is index 0 and the dynamic key index 1, while below dynamic is
                    // index 0. The same stored value therefore maps to a different label in the
                    // two blocks.
                    aromaProfileLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Options_FlavourQuick"));
                    aromaProfileLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Options_FlavourDynamic"));
                    aromaProfileLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Options_FlavourConstant"));
                    aromaProfileLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Options_FlavourTest"));
                    aromaProfileLookup.SelectableValues.Add(new byte[] { 0, 4 }, localizationService.GetString("App_Options_FlavourIntense"));

                    itemsList.Add(aromaProfileLookup);
                }
            }

            // Applies when the capability exists and reports HasAromaBalanceProfile, the base
            // recipe has a profile, and the model is neither NICR8103 nor NICR8101. It uses the
            // same Profile offset as the block above.
            if (modelCapability?.HasAromaBalanceProfile == true && recipe.HasProfile && coffeeMachineModel != CoffeeMachineModel.NICR8103 && coffeeMachineModel != CoffeeMachineModel.NICR8101)
            {
                var aromaProfileLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_Aroma"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Profile), "HR", "HW"), ItemType.AromaProfile) { ItemColour = ItemColour.Beige };

                // Three options, indexed 0 to 2, are common to every model that reaches this
                // block.
                aromaProfileLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Options_FlavourDynamic"));
                aromaProfileLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Options_FlavourConstant"));
                aromaProfileLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Options_FlavourIntense"));
                // Only NICR1040 adds a fourth option at index 3. Every other model offers indices
                // 0 to 2.
                if (coffeeMachineModel == CoffeeMachineModel.NICR1040)
                {
                    aromaProfileLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Options_FlavourQuick"));
                }
                // Sets the display condition by model. Talraro1000 models need setting 113 equal
                // to 4 on NICR1040 and 3 on the others. Talraro660, 670 and 680, and any family
                // other than the 900 pair, need setting 106 equal to 3. Talraro900 and
                // Talraro900Light show the item without a condition.
                if (coffeeMachineModel.ToModelFamily() == TalraroModelFamily.Talraro1000)
                {
                    aromaProfileLookup.DisplayWithCondition = true;
                    aromaProfileLookup.ConditionalSettingId = 113;
                    aromaProfileLookup.ConditionalSettingValue = coffeeMachineModel == CoffeeMachineModel.NICR1040 ? 4 : 3;
                }
                else
                {
                    if (coffeeMachineModel == CoffeeMachineModel.Talraro660 || coffeeMachineModel == CoffeeMachineModel.Talraro670 || coffeeMachineModel == CoffeeMachineModel.Talraro680)
                    {
                        aromaProfileLookup.DisplayWithCondition = true;
                        aromaProfileLookup.ConditionalSettingId = 106;
                        aromaProfileLookup.ConditionalSettingValue = 3;
                    }
                    else if (coffeeMachineModel.ToModelFamily() == TalraroModelFamily.Talraro900 || coffeeMachineModel.ToModelFamily() == TalraroModelFamily.Talraro900Light)
                    {
                        // No setting id or value is assigned here, because the item is not tied to
                        // a condition.
                        aromaProfileLookup.DisplayWithCondition = false;
                    }
                    else
                    {
                        aromaProfileLookup.DisplayWithCondition = true;
                        aromaProfileLookup.ConditionalSettingId = 106;
                        aromaProfileLookup.ConditionalSettingValue = 3;
                    }
                }

                itemsList.Add(aromaProfileLookup);
            }
            // Only two groups get a preparation item: Talraro1000 models, and Talraro960, 965, 970
            // and VELBENIA8000. A recipe with the flag in any other model gets none. Both blocks
            // use the Preparation offset.
            if (recipe.HasWayOfPreparation)
            {
                // milk/coffee or coffee/milk preparation
                if (modelFamily == TalraroModelFamily.Talraro1000)
                {
                    // The Talraro1000 variant offers three options, indices 0 to 2, in the Beige
                    // colour.
                    var wayOfPreparationLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_WayOfPreparation"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Preparation), "HR", "HW"), ItemType.WayOfPreparation) { ItemColour = ItemColour.Beige };

                    wayOfPreparationLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_PreparationMilkThenCoffee"));
                    wayOfPreparationLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_PreparationCoffeeThenMilk"));
                    wayOfPreparationLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_PreparationMilkAndCoffee"));

                    itemsList.Add(wayOfPreparationLookup);
                }

                // This group gets only indices 0 and 1, in the CappuccinoConnaisseur colour.
                if (coffeeMachineModel == CoffeeMachineModel.Talraro960 ||
                    coffeeMachineModel == CoffeeMachineModel.Talraro965 ||
                    coffeeMachineModel == CoffeeMachineModel.Talraro970 || modelFamily == TalraroModelFamily.VELBENIA8000)
                {
                    var wayOfPreparationLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_WayOfPreparation"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Preparation), "HR", "HW"), ItemType.WayOfPreparation) { ItemColour = ItemColour.CappuccinoConnaisseur };
                    wayOfPreparationLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_PreparationMilkThenCoffee"));
                    wayOfPreparationLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_PreparationCoffeeThenMilk"));

                    itemsList.Add(wayOfPreparationLookup);
                }
            }

            // The two-cups lookup is hidden and gets no selectable values. It only carries the
            // TwoCups address. The flag comes from the object initializers in the Add... builders,
            // so it must be set before AddRecipe calls this method.
            if (recipe.IsRecipeSupportsTwoCups)
            {
                var twoCupsLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_ZweiTassen"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.TwoCups), "HR", "HW"), ItemType.TwoCups) { IsVisible = false };

                itemsList.Add(twoCupsLookup);
            }

            // Coffee ranges from 20 up to the smaller of the requested recipe's MaxVolume and 240.
            // Example: MaxVolume 300 gives 20 to 240, and MaxVolume 180 gives 20 to 180. Because
            // MaxVolume is read from requestedRecipe, a MyCoffee's own limit caps its base
            // recipe's fluids.
            if (recipe.HasCoffee)
            {
                itemsList.Add(new RecipeItemFluid(localizationService.GetString("App_Recipe_Kaffee"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Coffee), "HR", "HW"), 20, Math.Min(requestedRecipe.MaxVolume, 240), ItemColour.Beige, ItemType.Coffee, true, true));
            }

            // Water is capped at 500 rather than 240. Example: MaxVolume 300 gives 20 to 300, and
            // MaxVolume 600 gives 20 to 500.
            if (recipe.HasWater)
            {
                itemsList.Add(new RecipeItemFluid(localizationService.GetString("App_Recipe_Wasser"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Water), "HR", "HW"), 20, Math.Min(requestedRecipe.MaxVolume, 500), ItemColour.HellBlauDunkler, ItemType.Water, true, true));
            }

            // Milk and frothy milk have a fixed range of 20 to 240 that ignores MaxVolume.
            if (recipe.HasMilk)
            {
                itemsList.Add(new RecipeItemFluid(localizationService.GetString("App_Recipe_Milch"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Milk), "HR", "HW"), 20, 240, ItemColour.Weiss, ItemType.Milk, true, true));
            }

            if (recipe.HasFrothyMilk)
            {
                itemsList.Add(new RecipeItemFluid(localizationService.GetString("App_Recipe_Milchschaum"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.FrothyMilk), "HR", "HW"), 20, 240, ItemColour.Weiss, ItemType.FrothyMilk, true, true));
            }

            // The total volume item is built with address 0 and empty command strings. Its range
            // runs from 0 to the requested recipe's MaxVolume without a cap. Its last two
            // arguments are false, while every other fluid passes true for both.
            if (recipe.HasTotalVolume)
            {
                itemsList.Add(new RecipeItemFluid(localizationService.GetString("App_Recipe_MengeGesamt"), new TalraroReadWriteCommand(0, "", ""), 0, requestedRecipe.MaxVolume, ItemColour.Beige, ItemType.TotalVolume, false, false));
            }

            // Temperature items branch first on family, then on recipe type. A recipe type that no
            // branch of its family matches gets no temperature item, even when HasTemperature is
            // true.
            if (recipe.HasTemperature)
            {
                // These branches read the typed offset classes. The `as` casts assume
                // GetRecipeAddressOffset returned RecipeAddressOffset1030MyCoffeeClass for a
                // MyCoffee and RecipeAddressOffset1030Class otherwise. Any other type gives null,
                // and the member access then throws NullReferenceException.
                if (modelFamily == TalraroModelFamily.Talraro1000)
                {
                    // Espresso, Coffee and Cappuccino get a coffee temperature item with three
                    // options that depends on setting 114 equal to 3. The type tests use recipe,
                    // so a MyCoffee is matched by its base recipe.
                    if ((recipe is Espresso) || (recipe is Coffee) || (recipe is Cappuccino))
                    {
                        int coffeeTempAddressOffset, milkTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            var mycoffeeCommandOffsets = (commandOffsets as RecipeAddressOffset1030MyCoffeeClass);
                            coffeeTempAddressOffset = mycoffeeCommandOffsets.CoffeeTemp;
                            milkTempAddressOffset = mycoffeeCommandOffsets.FrothyMilkTemp;
                        }
                        else
                        {
                            var recipeCommandOffsets = (commandOffsets as RecipeAddressOffset1030Class);
                            coffeeTempAddressOffset = recipeCommandOffsets.CoffeeTemp;
                            milkTempAddressOffset = recipeCommandOffsets.FrothyMilkTemp;
                        }

                        // coffee temperature setting
                        var coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempKaffee"), new TalraroReadWriteCommand((short)(baseAddress + coffeeTempAddressOffset), "HR", "HW"), ItemType.TemperatureCoffee);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = true;
                        coffeeTemperatureLookup.ConditionalSettingId = 114;
                        coffeeTemperatureLookup.ConditionalSettingValue = 3;

                        itemsList.Add(coffeeTemperatureLookup);

                        // Only a NICR1040 Cappuccino also gets a frothy milk temperature item. It
                        // reads the frothy milk temperature offset stored in milkTempAddressOffset
                        // and has two options, with index 1 using the Max key. It depends on
                        // setting 116 equal to 4.
                        if (coffeeMachineModel == CoffeeMachineModel.NICR1040 && recipe is Cappuccino)
                        {
                            // temperature of frothy milk setting
                            coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilchschaum"), new TalraroReadWriteCommand((short)(baseAddress + milkTempAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);

                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Warm"));
                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Max"));
                            coffeeTemperatureLookup.DisplayWithCondition = true;
                            coffeeTemperatureLookup.ConditionalSettingId = 116;
                            coffeeTemperatureLookup.ConditionalSettingValue = 4;

                            itemsList.Add(coffeeTemperatureLookup);
                        }
                    }
                    else if (recipe is HotWater)
                    {
                        int waterTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            waterTempAddressOffset = (commandOffsets as RecipeAddressOffset1030MyCoffeeClass).WaterTemp;
                        }
                        else
                        {
                            waterTempAddressOffset = (commandOffsets as RecipeAddressOffset1030Class).WaterTemp;
                        }

                        // water temperature setting
                        var waterTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempWasser"), new TalraroReadWriteCommand((short)(baseAddress + waterTempAddressOffset), "HR", "HW"), ItemType.TemperatureWater);
                        waterTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        waterTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        waterTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Max"));
                        waterTemperatureLookup.DisplayWithCondition = true;
                        waterTemperatureLookup.ConditionalSettingId = 115;
                        waterTemperatureLookup.ConditionalSettingValue = 3;

                        itemsList.Add(waterTemperatureLookup);
                    }
                    else if (recipe.Type == CoffeeRecipeType.Americano)
                    {
                        int coffeTempAddressOffset, waterTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            var coffeCommandOffsets = (commandOffsets as RecipeAddressOffset1030MyCoffeeClass);
                            coffeTempAddressOffset = coffeCommandOffsets.CoffeeTemp;
                            waterTempAddressOffset = coffeCommandOffsets.WaterTemp;
                        }
                        else
                        {
                            var coffeeCommandOffsets = (commandOffsets as RecipeAddressOffset1030Class);
                            coffeTempAddressOffset = coffeeCommandOffsets.CoffeeTemp;
                            waterTempAddressOffset = coffeeCommandOffsets.WaterTemp;
                        }

                        // coffee temperature setting
                        var coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempKaffee"), new TalraroReadWriteCommand((short)(baseAddress + coffeTempAddressOffset), "HR", "HW"), ItemType.TemperatureCoffee);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = true;
                        coffeeTemperatureLookup.ConditionalSettingId = 114;
                        coffeeTemperatureLookup.ConditionalSettingValue = 3;

                        itemsList.Add(coffeeTemperatureLookup);

                        // water temperature setting
                        coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempWasser"), new TalraroReadWriteCommand((short)(baseAddress + waterTempAddressOffset), "HR", "HW"), ItemType.TemperatureWater);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = true;
                        coffeeTemperatureLookup.ConditionalSettingId = 115;
                        coffeeTemperatureLookup.ConditionalSettingValue = 3;

                        itemsList.Add(coffeeTemperatureLookup);
                    }
                    else if ((recipe is CaffeLatte) || (recipe is LatteMacchiato))
                    {
                        int coffeeTempAddressOffset, milkTempAddressOffset, frothyMilkAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            var coffeeCommandOffsets = (commandOffsets as RecipeAddressOffset1030MyCoffeeClass);
                            coffeeTempAddressOffset = coffeeCommandOffsets.CoffeeTemp;
                            milkTempAddressOffset = coffeeCommandOffsets.MilkTemp;
                            frothyMilkAddressOffset = coffeeCommandOffsets.FrothyMilkTemp;
                        }
                        else
                        {
                            var recipeCommandOffsets = (commandOffsets as RecipeAddressOffset1030Class);
                            coffeeTempAddressOffset = recipeCommandOffsets.CoffeeTemp;
                            milkTempAddressOffset = recipeCommandOffsets.MilkTemp;
                            frothyMilkAddressOffset = recipeCommandOffsets.FrothyMilkTemp;
                        }

                        // coffee temperature setting
                        var coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempKaffee"), new TalraroReadWriteCommand((short)(baseAddress + coffeeTempAddressOffset), "HR", "HW"), ItemType.TemperatureCoffee);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = true;
                        coffeeTemperatureLookup.ConditionalSettingId = 114;
                        coffeeTemperatureLookup.ConditionalSettingValue = 3;

                        itemsList.Add(coffeeTemperatureLookup);

                        // milk temperature setting
                        coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilch"), new TalraroReadWriteCommand((short)(baseAddress + milkTempAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);

                        // NICR1030 gets two milk options and NICR1040 gets four. Any other
                        // Talraro1000 model gets the milk lookup with no options. The condition is
                        // setting 116 equal to 4 on NICR1040 and 2 otherwise, so on NICR1030 it
                        // needs 116 = 2.
                        if (coffeeMachineModel == CoffeeMachineModel.NICR1030)
                        {
                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Warm"));
                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        }
                        else if (coffeeMachineModel == CoffeeMachineModel.NICR1040)
                        {
                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        }
                        coffeeTemperatureLookup.DisplayWithCondition = true;
                        coffeeTemperatureLookup.ConditionalSettingId = 116;
                        coffeeTemperatureLookup.ConditionalSettingValue = coffeeMachineModel == CoffeeMachineModel.NICR1040 ? 4 : 2;

                        itemsList.Add(coffeeTemperatureLookup);

                        // On NICR1040 a LatteMacchiato adds frothy milk temperature with two
                        // options under 116 = 4. A CaffeLatte never gets this third item.
                        if (coffeeMachineModel == CoffeeMachineModel.NICR1040 && (recipe is LatteMacchiato))
                        {
                            // frothy milk temperature setting
                            coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilchschaum"), new TalraroReadWriteCommand((short)(baseAddress + frothyMilkAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);

                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Warm"));
                            coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Max"));
                            coffeeTemperatureLookup.DisplayWithCondition = true;
                            coffeeTemperatureLookup.ConditionalSettingId = 116;
                            coffeeTemperatureLookup.ConditionalSettingValue = 4;

                            itemsList.Add(coffeeTemperatureLookup);
                        }
                    }
                    else if ((recipe is WarmMilk) && (coffeeMachineModel == CoffeeMachineModel.NICR1040))
                    {
                        int milkTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            milkTempAddressOffset = (commandOffsets as RecipeAddressOffset1030MyCoffeeClass).MilkTemp;
                        }
                        else
                        {
                            milkTempAddressOffset = (commandOffsets as RecipeAddressOffset1030Class).MilkTemp;
                        }

                        // milk temperature setting
                        var milkTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilch"), new TalraroReadWriteCommand((short)(baseAddress + milkTempAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        milkTemperatureLookup.DisplayWithCondition = true;
                        milkTemperatureLookup.ConditionalSettingId = 116;
                        milkTemperatureLookup.ConditionalSettingValue = 4;

                        itemsList.Add(milkTemperatureLookup);
                    }
                    else if ((recipe is FrothyMilk) && (coffeeMachineModel == CoffeeMachineModel.NICR1040))
                    {
                        int frothyMilkAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            frothyMilkAddressOffset = (commandOffsets as RecipeAddressOffset1030MyCoffeeClass).FrothyMilkTemp;
                        }
                        else
                        {
                            frothyMilkAddressOffset = (commandOffsets as RecipeAddressOffset1030Class).FrothyMilkTemp;
                        }

                        // frothy milk temperature setting
                        var frothyMilkTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilchschaum"), new TalraroReadWriteCommand((short)(baseAddress + frothyMilkAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);

                        frothyMilkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Warm"));
                        frothyMilkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Max"));
                        frothyMilkTemperatureLookup.DisplayWithCondition = true;
                        frothyMilkTemperatureLookup.ConditionalSettingId = 116;
                        frothyMilkTemperatureLookup.ConditionalSettingValue = 4;

                        itemsList.Add(frothyMilkTemperatureLookup);
                    }
                }
                else if (modelFamily == TalraroModelFamily.Talraro600)
                {
                    var temperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_Temp"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Temperature), "HR", "HW"), ItemType.Temperature);

                    temperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                    temperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                    temperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Max"));
                    temperatureLookup.DisplayWithCondition = true;
                    temperatureLookup.ConditionalSettingId = 102;
                    temperatureLookup.ConditionalSettingValue = 3;

                    itemsList.Add(temperatureLookup);
                }
                else if (modelFamily == TalraroModelFamily.Talraro900)
                {
                    // Espresso and Coffee get only a coffee temperature item.
                    if ((recipe is Espresso) || (recipe is Coffee))
                    {
                        // coffee temperature setting
                        int coffeeTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            coffeeTempAddressOffset = (commandOffsets as RecipeAddressOffset900MyCoffeeClass).CoffeeTemp;
                        }
                        else
                        {
                            coffeeTempAddressOffset = (commandOffsets as RecipeAddressOffset900Class).CoffeeTemp;
                        }
                        var coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempKaffee"), new TalraroReadWriteCommand((short)(baseAddress + coffeeTempAddressOffset), "HR", "HW"), ItemType.TemperatureCoffee);

                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);
                    }
                    else if (recipe is Cappuccino)
                    {
                        // coffee temperature setting
                        int coffeeTempAddressOffset, frothyMilkAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            var coffeeCommandOffsets = (commandOffsets as RecipeAddressOffset900MyCoffeeClass);
                            coffeeTempAddressOffset = coffeeCommandOffsets.CoffeeTemp;
                            frothyMilkAddressOffset = coffeeCommandOffsets.FrothyMilkTemp;
                        }
                        else
                        {
                            var recipeCommandOffsets = (commandOffsets as RecipeAddressOffset900Class);
                            coffeeTempAddressOffset = recipeCommandOffsets.CoffeeTemp;
                            frothyMilkAddressOffset = recipeCommandOffsets.FrothyMilkTemp;
                        }

                        // coffee temperature setting
                        var coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempKaffee"), new TalraroReadWriteCommand((short)(baseAddress + coffeeTempAddressOffset), "HR", "HW"), ItemType.TemperatureCoffee);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);

                        // frothymilk temperature setting
                        coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilchschaum"), new TalraroReadWriteCommand((short)(baseAddress + frothyMilkAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);
                    }
                    else if (recipe is HotMilk)
                    {
                        int milkTempAddressOffset, frothyMilkTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            var coffeeCommandOffsets = (commandOffsets as RecipeAddressOffset900MyCoffeeClass);
                            milkTempAddressOffset = coffeeCommandOffsets.MilkTemp;
                            frothyMilkTempAddressOffset = coffeeCommandOffsets.FrothyMilkTemp;
                        }
                        else
                        {
                            var recipeCommandOffsets = (commandOffsets as RecipeAddressOffset900Class);
                            milkTempAddressOffset = recipeCommandOffsets.MilkTemp;
                            frothyMilkTempAddressOffset = recipeCommandOffsets.FrothyMilkTemp;
                        }

                        // milk temperature setting
                        var milkTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilch"), new TalraroReadWriteCommand((short)(baseAddress + milkTempAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        milkTemperatureLookup.DisplayWithCondition = false;
                        itemsList.Add(milkTemperatureLookup);

                        // frothymilk temperature setting
                        milkTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilchschaum"), new TalraroReadWriteCommand((short)(baseAddress + frothyMilkTempAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        milkTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Max"));
                        milkTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(milkTemperatureLookup);
                    }
                    else if (recipe is HotWater)
                    {
                        int waterTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            waterTempAddressOffset = (commandOffsets as RecipeAddressOffset900MyCoffeeClass).WaterTemp;
                        }
                        else
                        {
                            waterTempAddressOffset = (commandOffsets as RecipeAddressOffset900Class).WaterTemp;
                        }
                        // water temperature setting
                        var waterTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempWasser"), new TalraroReadWriteCommand((short)(baseAddress + waterTempAddressOffset), "HR", "HW"), ItemType.TemperatureWater);
                        waterTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        waterTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        waterTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        waterTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        waterTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(waterTemperatureLookup);
                    }
                    else if (recipe is CaffeAmericano)
                    {
                        int coffeTempAddressOffset, waterTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            var coffeeCommandOffsets = (commandOffsets as RecipeAddressOffset900MyCoffeeClass);
                            coffeTempAddressOffset = coffeeCommandOffsets.CoffeeTemp;
                            waterTempAddressOffset = coffeeCommandOffsets.WaterTemp;
                        }
                        else
                        {
                            var recipeCommandOffsets = (commandOffsets as RecipeAddressOffset900Class);
                            coffeTempAddressOffset = recipeCommandOffsets.CoffeeTemp;
                            waterTempAddressOffset = recipeCommandOffsets.WaterTemp;
                        }

                        // coffee temperature setting
                        var coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempKaffee"), new TalraroReadWriteCommand((short)(baseAddress + coffeTempAddressOffset), "HR", "HW"), ItemType.TemperatureCoffee);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);

                        // water temperature setting
                        coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempWasser"), new TalraroReadWriteCommand((short)(baseAddress + waterTempAddressOffset), "HR", "HW"), ItemType.TemperatureWater);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);
                    }
                    else if (recipe is CaffeLatte)
                    {
                        int coffeTempAddressOffset, milkTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            var coffeeCommandOffsets = (commandOffsets as RecipeAddressOffset900MyCoffeeClass);
                            coffeTempAddressOffset = coffeeCommandOffsets.CoffeeTemp;
                            milkTempAddressOffset = coffeeCommandOffsets.MilkTemp;
                        }
                        else
                        {
                            var recipeCommandOffsets = (commandOffsets as RecipeAddressOffset900Class);
                            coffeTempAddressOffset = recipeCommandOffsets.CoffeeTemp;
                            milkTempAddressOffset = recipeCommandOffsets.MilkTemp;
                        }

                        // coffee temperature setting
                        var coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempKaffee"), new TalraroReadWriteCommand((short)(baseAddress + coffeTempAddressOffset), "HR", "HW"), ItemType.TemperatureCoffee);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);

                        // milk temperature setting
                        coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilch"), new TalraroReadWriteCommand((short)(baseAddress + milkTempAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);
                    }
                    else if (recipe is LatteMacchiato)
                    {
                        int coffeTempAddressOffset, milkTempAddressOffset, frothyMilkTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            var coffeeCommandOffsets = (commandOffsets as RecipeAddressOffset900MyCoffeeClass);
                            coffeTempAddressOffset = coffeeCommandOffsets.CoffeeTemp;
                            milkTempAddressOffset = coffeeCommandOffsets.MilkTemp;
                            frothyMilkTempAddressOffset = coffeeCommandOffsets.FrothyMilkTemp;
                        }
                        else
                        {
                            var recipeCommandOffsets = (commandOffsets as RecipeAddressOffset900Class);
                            coffeTempAddressOffset = recipeCommandOffsets.CoffeeTemp;
                            milkTempAddressOffset = recipeCommandOffsets.MilkTemp;
                            frothyMilkTempAddressOffset = recipeCommandOffsets.FrothyMilkTemp;
                        }

                        // coffee temperature setting
                        var coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempKaffee"), new TalraroReadWriteCommand((short)(baseAddress + coffeTempAddressOffset), "HR", "HW"), ItemType.TemperatureCoffee);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);

                        // milk temperature setting
                        coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilch"), new TalraroReadWriteCommand((short)(baseAddress + milkTempAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);

                        // frothymilk temperature setting
                        coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempMilchschaum"), new TalraroReadWriteCommand((short)(baseAddress + frothyMilkTempAddressOffset), "HR", "HW"), ItemType.TemperatureMilk);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Heiss"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 3 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);
                    }
                }
                else if (modelFamily == TalraroModelFamily.Talraro900Light)
                {
                    if ((recipe is Espresso) || (recipe is Coffee) || (recipe is Cappuccino) || (recipe is HotWater) || (recipe is CaffeAmericano) ||
                        (recipe is CaffeLatte) || (recipe is LatteMacchiato))
                    {
                        int coffeeTempAddressOffset;

                        if (requestedRecipe is MyCoffee)
                        {
                            coffeeTempAddressOffset = (commandOffsets as RecipeAddressOffset900MyCoffeeClass).CoffeeTemp;
                        }
                        else
                        {
                            coffeeTempAddressOffset = (commandOffsets as RecipeAddressOffset900Class).CoffeeTemp;
                        }

                        // coffee temperature setting
                        var coffeeTemperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_TempKaffee"), new TalraroReadWriteCommand((short)(baseAddress + coffeeTempAddressOffset), "HR", "HW"), ItemType.Temperature);
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                        coffeeTemperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Max"));
                        coffeeTemperatureLookup.DisplayWithCondition = false;

                        itemsList.Add(coffeeTemperatureLookup);
                    }
                }
                else if ((modelFamily == TalraroModelFamily.VELBENIA8000) && !(recipe is HotWater) && !(recipe is HotMilk))
                {
                    var temperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_Temp"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Temperature), "HR", "HW"), ItemType.Temperature);

                    temperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                    temperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                    temperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Max"));

                    itemsList.Add(temperatureLookup);
                }
                else
                {
                    var temperatureLookup = new RecipeItemLookUp(localizationService.GetString("App_Recipe_Temp"), new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Temperature), "HR", "HW"), ItemType.Temperature);

                    temperatureLookup.SelectableValues.Add(new byte[] { 0, 0 }, localizationService.GetString("App_Recipe_Normal"));
                    temperatureLookup.SelectableValues.Add(new byte[] { 0, 1 }, localizationService.GetString("App_Recipe_Hoch"));
                    temperatureLookup.SelectableValues.Add(new byte[] { 0, 2 }, localizationService.GetString("App_Recipe_Max"));
                    temperatureLookup.DisplayWithCondition = true;
                    temperatureLookup.ConditionalSettingId = 102;
                    temperatureLookup.ConditionalSettingValue = 3;

                    itemsList.Add(temperatureLookup);
                }
            }

            // This block reads the base recipe's IsChilled, unlike the profile check above, which
            // reads the requested recipe. The marker is hidden, its label is a literal rather than
            // a localized key, and its single option is keyed by one byte instead of the two-byte
            // keys used elsewhere. It uses the same Temperature offset as the generic temperature
            // items.
            if (recipe.IsChilled)
            {
                var chilledTempLookup = new RecipeItemLookUp("ChilledTemp", new TalraroReadWriteCommand((short)(baseAddress + commandOffsets.Temperature), "HR", "HW"), ItemType.Temperature) { IsVisible = false };

                chilledTempLookup.SelectableValues.Add(new byte[] { 99 }, localizationService.GetString("App_Recipe_Chilled"));


                itemsList.Add(chilledTempLookup);
            }
            // Returns a list that is never null but may be empty. AddRecipe copies it with ToList
            // before storing it.
            return itemsList;
        }

        #endregion

        #region update recipes

        /// <summary>
        /// Exactly one builder runs per family, and the two 900 families share one. VELBENIA8000
        /// adds its chilled recipes after the standard eight, so their job products 8 to 10 follow
        /// 0 to 7. Any other family throws NotImplementedException with the model in the message.
        /// </summary>
        private static void AddStandardRecipes(IList<ICoffeeRecipe> recipesList, CoffeeMachineModel coffeeMachineModel)
        {
            switch (coffeeMachineModel.ToModelFamily())
            {
                case TalraroModelFamily.VELBENIA8000:
                    AddStandardRecipes8000(recipesList, coffeeMachineModel);
                    AddChilledRecipes(recipesList, coffeeMachineModel);
                    break;

                case TalraroModelFamily.Talraro1000:
                    AddStandardRecipes1000(recipesList, coffeeMachineModel);
                    break;

                case TalraroModelFamily.Talraro700:
                    AddStandardRecipes700(recipesList, coffeeMachineModel);
                    break;

                case TalraroModelFamily.Talraro79X:
                    AddStandardRecipes79x(recipesList, coffeeMachineModel);
                    break;

                case TalraroModelFamily.Talraro600:
                    AddStandardRecipes600(recipesList, coffeeMachineModel);
                    break;

                case TalraroModelFamily.Talraro900:
                case TalraroModelFamily.Talraro900Light:
                    AddStandardRecipes900(recipesList, coffeeMachineModel);
                    break;

                default:
                    throw new NotImplementedException("no standard recipes for " + coffeeMachineModel);
            }
        }

        /// <summary>
        /// Talraro600 gets six recipes with job products 0 to 5. Only Espresso and Coffee support
        /// two cups, and FrothyMilk is built with HasTemperature false, so it gets no temperature
        /// item.
        /// </summary>
        private static void AddStandardRecipes600(IList<ICoffeeRecipe> recipesList, CoffeeMachineModel coffeeMachineModel)
        {
            AddRecipe(recipesList, new Espresso { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 0, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new Coffee { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 1, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new CaffeAmericano { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 2, new UpdaterAmericano());
            AddRecipe(recipesList, new Cappuccino { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 3, new UpdaterCappuchino());
            AddRecipe(recipesList, new FrothyMilk { IsRecipeSupportsTwoCups = false, HasTemperature = false }, coffeeMachineModel, 4, new UpdateFrothyMilk());
            AddRecipe(recipesList, new HotWater { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 5, new UpdaterWater());
        }

        /// <summary>
        /// Talraro700 gets eight recipes with job products 0 to 7, with Cream and Lungo in place of
        /// Coffee. Espresso, Cream and Lungo share the same updater type.
        /// </summary>
        private static void AddStandardRecipes700(IList<ICoffeeRecipe> recipesList, CoffeeMachineModel coffeeMachineModel)
        {
            AddRecipe(recipesList, new Espresso { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 0, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new Cream { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 1, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new Lungo { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 2, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new CaffeAmericano { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 3, new UpdaterAmericano());
            AddRecipe(recipesList, new Cappuccino { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 4, new UpdaterCappuchino());
            AddRecipe(recipesList, new LatteMacchiato { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 5, new UpdaterLatteMacchiato());
            AddRecipe(recipesList, new Milk { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 6, new UpdaterWarmMilk());
            AddRecipe(recipesList, new HotWater { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 7, new UpdaterWater());
        }

        /// <summary>
        /// Talraro79X skips job product 4, so LatteMacchiato keeps 5 while sitting at list position
        /// 4. Job product parameters are therefore not list indices here.
        /// </summary>
        private static void AddStandardRecipes79x(IList<ICoffeeRecipe> recipesList, CoffeeMachineModel coffeeMachineModel)
        {
            AddRecipe(recipesList, new Espresso { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 0, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new Coffee { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 1, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new CaffeAmericano { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 2, new UpdaterAmericano());
            AddRecipe(recipesList, new Cappuccino { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 3, new UpdaterCappuchino());
            AddRecipe(recipesList, new LatteMacchiato { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 5, new UpdaterLatteMacchiato()); // job product 5
            AddRecipe(recipesList, new Milk { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 6, new UpdaterWarmMilk());
            AddRecipe(recipesList, new HotWater { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 7, new UpdaterWater());
        }

        /// <summary>
        /// The 900 builder serves both Talraro900 and Talraro900Light. CaffeLatte and
        /// LatteMacchiato share UpdaterLatteMacchiato. Every recipe except CaffeAmericano and
        /// HotWater supports two cups.
        /// </summary>
        private static void AddStandardRecipes900(IList<ICoffeeRecipe> recipesList, CoffeeMachineModel coffeeMachineModel)
        {
            AddRecipe(recipesList, new Espresso { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 0, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new Coffee { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 1, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new CaffeAmericano { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 2, new UpdaterAmericano());
            AddRecipe(recipesList, new Cappuccino { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 3, new UpdaterCappuchino());
            AddRecipe(recipesList, new CaffeLatte { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 4, new UpdaterLatteMacchiato()); // job product 4
            AddRecipe(recipesList, new LatteMacchiato { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 5, new UpdaterLatteMacchiato());
            AddRecipe(recipesList, new HotMilk { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 6, new UpdaterWarmMilk());
            AddRecipe(recipesList, new HotWater { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 7, new UpdaterWater());
        }

        /// <summary>
        /// Talraro1000 builds a model-specific set, then FrothyMilk for every model, then applies
        /// the milk condition. NICR1030 ends with ten recipes (0 to 8, then FrothyMilk at 9).
        /// NICR1040 ends with nine (0 to 7, then FrothyMilk at 8). Any other Talraro1000 model gets
        /// only FrothyMilk at 9.
        /// </summary>
        private static void AddStandardRecipes1000(IList<ICoffeeRecipe> recipesList, CoffeeMachineModel coffeeMachineModel)
        {
            if (coffeeMachineModel == CoffeeMachineModel.NICR1030)
            {
                AddRecipe(recipesList, new Espresso { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 0, new UpdaterEspressoCremeLungo());
                // Coffee sets IsRecipeSupportsMultipleCups instead of IsRecipeSupportsTwoCups. Its
                // two-cups item therefore depends on whatever IsRecipeSupportsTwoCups the Coffee
                // type holds without this initializer.
                AddRecipe(recipesList, new Coffee { IsRecipeSupportsMultipleCups = true }, coffeeMachineModel, 1, new UpdaterEspressoCremeLungo());
                AddRecipe(recipesList, new CaffeAmericano { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 2, new UpdaterAmericano());
                AddRecipe(recipesList, new Cappuccino { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 3, new UpdaterCappuchino());
                AddRecipe(recipesList, new CaffeLatte { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 4, new UpdaterLatteMacchiato()); // job product 4
                AddRecipe(recipesList, new LatteMacchiato { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 5, new UpdaterLatteMacchiato());
                AddRecipe(recipesList, new HotWater { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 6, new UpdaterWater());
                AddRecipe(recipesList, new WarmMilk { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 7, new UpdaterWarmMilk());
                AddRecipe(recipesList, new HotMilk { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 8, new UpdaterWarmMilk());
            }
            else if (coffeeMachineModel == CoffeeMachineModel.NICR1040)
            {
                AddRecipe(recipesList, new Espresso { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 0, new UpdaterEspressoCremeLungo());
                AddRecipe(recipesList, new Coffee { IsRecipeSupportsMultipleCups = true }, coffeeMachineModel, 1, new UpdaterEspressoCremeLungo());
                AddRecipe(recipesList, new CaffeAmericano { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 2, new UpdaterAmericano());
                AddRecipe(recipesList, new Cappuccino { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 3, new UpdaterCappuchino());
                AddRecipe(recipesList, new CaffeLatte { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 4, new UpdaterLatteMacchiato()); // job product 4
                AddRecipe(recipesList, new LatteMacchiato { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 5, new UpdaterLatteMacchiato());
                AddRecipe(recipesList, new HotWater { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 6, new UpdaterWater());
                AddRecipe(recipesList, new WarmMilk { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 7, new UpdaterWarmMilk());
            }
            // Frothy milk takes the next job product after the model's last recipe. That is 8 on
            // NICR1040, after WarmMilk at 7, and 9 otherwise, after HotMilk at 8 on NICR1030.
            short foamPrepjobProductParam = (short)(coffeeMachineModel == CoffeeMachineModel.NICR1040 ? 8 : 9);
            AddRecipe(recipesList, new FrothyMilk { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, foamPrepjobProductParam, new UpdaterWarmMilk());

            // set the recipes with milk or frothy milk to availablewhen milk is activated
            foreach (var recipe in recipesList.Where(r => r.HasMilk || r.HasFrothyMilk))
            {
                recipe.HasCondition = true;
                recipe.ConditionalSettingId = 105;
                recipe.ConditionalSettingValue = 1;
                recipe.ConditionViolationTextKey = "App_Error_DeactivatedMilkProduct";
            }
        }

        /// <summary>
        /// VELBENIA8000 gets eight recipes with job products 0 to 7. Milk is built with
        /// HasTemperature false, so it gets no temperature item. CaffeLatte and LatteMacchiato
        /// share UpdaterLatteMacchiato.
        /// </summary>
        private static void AddStandardRecipes8000(IList<ICoffeeRecipe> recipesList, CoffeeMachineModel coffeeMachineModel)
        {
            AddRecipe(recipesList, new Espresso { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 0, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new Coffee { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 1, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new CaffeAmericano { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 2, new UpdaterAmericano());
            AddRecipe(recipesList, new Cappuccino { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 3, new UpdaterCappuchino());
            AddRecipe(recipesList, new CaffeLatte { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 4, new UpdaterLatteMacchiato());
            AddRecipe(recipesList, new LatteMacchiato { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 5, new UpdaterLatteMacchiato());
            AddRecipe(recipesList, new Milk { IsRecipeSupportsTwoCups = true, HasTemperature = false }, coffeeMachineModel, 6, new UpdaterWarmMilk());
            AddRecipe(recipesList, new HotWater { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 7, new UpdaterWater());
        }

        /// <summary>
        /// iced coffee
        /// </summary>
        private static void AddChilledRecipes(IList<ICoffeeRecipe> recipesList, CoffeeMachineModel coffeeMachineModel)
        {
            // The check is per model, so a VELBENIA8000 model that is not chilled keeps only its
            // eight standard recipes.
            if (!coffeeMachineModel.IsChilled())
            {
                return;
            }

            // The chilled job products 8, 9 and 10 follow directly after the 8000 standard range
            // of 0 to 7. Their items include the hidden chilled marker.
            AddRecipe(recipesList, new ChilledEspresso { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 8, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new ChilledLungo { IsRecipeSupportsTwoCups = true }, coffeeMachineModel, 9, new UpdaterEspressoCremeLungo());
            AddRecipe(recipesList, new ChilledCaffeAmericano { IsRecipeSupportsTwoCups = false }, coffeeMachineModel, 10, new UpdaterAmericano());
        }

        /// <summary>
        /// adds a recipe to the recipe list and defines the recipe items
        /// </summary>
        private static void AddRecipe(IList<ICoffeeRecipe> recipesList, ICoffeeRecipe recipe, CoffeeMachineModel coffeeMachineModel, short jobProductParameter, IRecipeUpdater recipeUpdater)
        {
            // The recipe enters the list before its fields are set. The list holds the reference,
            // so the assignments below still show through it. If GetRecipeItems throws, the recipe
            // stays in the list without items while the exception leaves the builder.
            recipesList.Add(recipe);

            recipe.JobProductParameter = jobProductParameter;
            // Items are computed right after this, from the flags set in the recipe's object
            // initializer, so those flags must be set when the recipe is constructed. Changing a
            // flag later does not rebuild RecipeItems.
            recipe.RecipeUpdater = recipeUpdater;

            // create the recipe items list for the given recipe
            recipe.RecipeItems = GetRecipeItems(recipe, coffeeMachineModel).ToList();
        }

        /// <summary>
        /// add the “MyCoffee” recipes
        /// </summary>
        private static void AddMyCoffee(IList<ICoffeeRecipe> recipesList, CoffeeMachineModel coffeeMachineModel, short firstmyCoffeJobProductParameter)
        {
            // The capability is fetched again and used without a null check. This method relies on
            // its caller calling it only when GetCapability returned non-null, as
            // GetAvailableRecipesForCoffeeMachine does.
            int numberOfPossibleMyCoffees = coffeeMachineModel.GetCapability().NumberOfMyCoffees;
            // Slots run from 1 to NumberOfMyCoffees inclusive, and zero or a negative count adds
            // none. Each slot's job product is the first parameter plus (i - 1). Example: a first
            // parameter of 20 and three slots give MyCoffee(1) to MyCoffee(3) job products 20, 21
            // and 22. The short cast wraps if the sum leaves the short range.
            for (int i = 1; i <= numberOfPossibleMyCoffees; i++)
            {
                AddRecipe(recipesList, new MyCoffee(i), coffeeMachineModel, (short)(firstmyCoffeJobProductParameter + (i - 1)), new UpdaterMyCoffee());
            }
        }

        #endregion
    }
}
