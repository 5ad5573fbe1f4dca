/*
 * Moves coffee recipes between the in-memory model and the connected machine: it reads recipe
 * values, type and enabled state through the connector, and writes edited recipes back item by
 * item. Every public entry point bails out when the connector is not Ready, and the machine's
 * SelectedCoffeeMachine.CoffeeRecipes list supplies both the built-in recipes and the fixed pool
 * of MyCoffee slots. A MyCoffee slot is a user recipe that borrows its items, value ranges and
 * updater from a base recipe, whose type travels to and from the machine as a per-model-family
 * numeric id. Several paths chain the same helpers: loading resolves the base type before pruning
 * items, and creating, deleting, temporary sending and aroma presets all end in
 * SendRecipeToCoffeeMachine. Lookup values are held as big-endian byte arrays and fluid values are
 * scaled by ten on the Talraro900 families, so each read conversion has a matching write
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyroRex.Adapters.Communication;
using SyroRex.Model;
using SyroRex.Model.AromaPreSelect;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Model.TalraroCommands;
using Microsoft.Extensions.DependencyInjection;

namespace SyroRex.Services.RecipeService
{
    /// <summary>
    /// Recipe service for the currently selected machine; it holds no machine state itself and
    /// relies on the connector for readiness, the selected machine and its model family.
    /// </summary>
    public class RecipeService : IRecipeService
    {
        /// <summary>
        /// Single route to the machine: readiness, model, recipe list and every numeric or string
        /// read and write go through it.
        /// </summary>
        private readonly ICoffeeMachineConnector _coffeeMachineConnector;
        /// <summary>
        /// Recipes registered through AddRecipeToCache; nothing in this class removes entries, so
        /// the list only grows, and LoadRecipeWithRecipeItems consults it when asked to use the
        /// cache.
        /// </summary>
        private readonly IList<ICoffeeRecipe> _coffeRecipesCache = new List<ICoffeeRecipe>();

        public RecipeService(ICoffeeMachineConnector coffeeMachineConnector)
        {
            _coffeeMachineConnector = coffeeMachineConnector;
        }

        /// <summary>
        /// Writes a whole recipe to the machine: the two-cups value is fixed up first, then each
        /// item is written in the order of RecipeItems, with the write chosen by the item's runtime
        /// type; items of any other type are skipped silently.
        /// </summary>
        public async Task SendRecipeToCoffeeMachine(ICoffeeRecipe recipe)
        {
            if (!_coffeeMachineConnector.Ready)
                return;

            // A MyCoffee is pruned to the items its base recipe actually has on the machine, so
            // the loop below only writes settings that exist for that base type.
            if (recipe is MyCoffee myCoffee)
                RemoveNotUsedRecipeItems(myCoffee);

            // Must run before the loop so the TwoCups lookup item already carries the value
            // derived from NoOfCups when it is written.
            WriteRecipeChangeTwoCupsState(recipe);
            foreach (IRecipeItem recipeItem in recipe.RecipeItems)
            {
                switch (recipeItem)
                {
                    case RecipeItemLookUp recipeItemLookUp:
                        await WriteRecipeItemLookup(recipeItemLookUp);
                        break;
                    case RecipeItemFluid recipeItemFluid:
                        await WriteRecipeItemFluid(recipeItemFluid);
                        break;
                    case RecipeItemName recipeItemName:
                        // The name is written upper-cased, so RecipeName must be non-null whenever
                        // the recipe contains a name item.
                        await WriteRecipeItemName(recipeItemName, recipe.RecipeName.ToUpper());
                        break;
                    case RecipeItemEnabled recipeItemEnabled:
                        await WriteRecipeEnabled(recipe, recipeItemEnabled);
                        break;
                    case RecipeItemType recipeItemType:
                        await WriteRecipeType(recipe, recipeItemType);
                        break;
                    case RecipeItemIcon recipeItemIcon:
                        await WriteRecipeIcon(recipe, recipeItemIcon);
                        break;
                }
            }
        }

        /// <summary>
        /// Derives the TwoCups lookup value from NoOfCups; nothing changes if the recipe has no
        /// TwoCups item, if that item is not a lookup, or if the recipe supports neither two nor
        /// multiple cups.
        /// </summary>
        private void WriteRecipeChangeTwoCupsState(ICoffeeRecipe recipe)
        {
            // SingleOrDefault throws if a recipe ever holds more than one TwoCups item, so the
            // item lists must keep that type unique.
            if (recipe.RecipeItems
                    .SingleOrDefault(s => s.ItemType == ItemType.TwoCups) is RecipeItemLookUp coffeeOrNoOfCups)
            {
                // Two-cup-only recipes reduce any positive count to one, e.g. NoOfCups 2 gives
                // {0,1} and 0 gives {0,0}.
                if (recipe.IsRecipeSupportsTwoCups && recipe.IsRecipeSupportsMultipleCups == false)
                {
                    coffeeOrNoOfCups.SelectedValue = recipe.NoOfCups > 0 ? new byte[] {0, 1} : new byte[] {0, 0};
                }
                else if (recipe.IsRecipeSupportsMultipleCups)
                {
                    // Only the counts 0, 1, 3, 5 and 7 are carried over as the low byte;
                    // WriteRecipeItemLookup later turns {0,3} into the integer 3.
                    switch (recipe.NoOfCups)
                    {
                        case 0:
                            coffeeOrNoOfCups.SelectedValue = new byte[] {0, 0};
                            break;
                        case 1:
                            coffeeOrNoOfCups.SelectedValue = new byte[] {0, 1};
                            break;
                        case 3:
                            coffeeOrNoOfCups.SelectedValue = new byte[] {0, 3};
                            break;
                        case 5:
                            coffeeOrNoOfCups.SelectedValue = new byte[] {0, 5};
                            break;
                        case 7:
                            coffeeOrNoOfCups.SelectedValue = new byte[] {0, 7};
                            break;
                        // Any other count, e.g. 2 or 4, falls back to {0,0}, the same as zero
                        // cups.
                        default:
                            coffeeOrNoOfCups.SelectedValue = new byte[] {0, 0};
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the machine to reset every lookup and fluid setting of the recipe by command id;
        /// name, type, icon and enabled items are left alone, and nothing is read back here.
        /// </summary>
        public void ResetToDefaultSettings(ICoffeeRecipe coffeeRecipe)
        {
            if (!_coffeeMachineConnector.Ready)
                return;

            foreach (var recipeItem in coffeeRecipe.RecipeItems)
            {
                // Only value-carrying items are reset; the identity items of a MyCoffee slot keep
                // their machine values.
                if (recipeItem is RecipeItemLookUp || recipeItem is RecipeItemFluid)
                {
                    _coffeeMachineConnector.SetDefaultNumericValue(recipeItem.ReadWriteCommand.CommandId);
                }
            }
        }

        /// <summary>
        /// Reads every MyCoffee slot from the machine and returns only the enabled ones with their
        /// name, icon, base recipe and a fresh item list; an empty list comes back when the machine
        /// is not ready.
        /// </summary>
        public async Task<List<ICoffeeRecipe>> GetFullyLoadedMyCoffeeRecipes()
        {
            var myCoffeeRecipes = new List<ICoffeeRecipe>();

            if (!_coffeeMachineConnector.Ready) // CoffeeMachine not available
                return myCoffeeRecipes;

            var coffeeMachineModel = _coffeeMachineConnector.SelectedCoffeeMachineModel;
            // SelectedCoffeeMachine is dereferenced without a null check, so Ready is expected to
            // imply a selected machine here.
            List<MyCoffee> myCoffees = _coffeeMachineConnector.SelectedCoffeeMachine.CoffeeRecipes.OfType<MyCoffee>()
                .ToList();

            foreach (MyCoffee myCoffee in myCoffees)
            {
                // Uses the slot's current items to find the enabled, name and icon command ids, so
                // this must run before RecipeItems is replaced below.
                await ReadMyCoffeeIsEnabledAndName(myCoffee);

                // Disabled slots are neither completed nor returned, though their Enabled flag has
                // still been refreshed on the shared slot object.
                if (myCoffee.Enabled)
                {
                    await LoadRecipeBaseType(myCoffee);
                    // The item list is rebuilt from the factory only after LoadRecipeBaseType, so
                    // the factory sees the base recipe just read from the machine.
                    myCoffee.RecipeItems = RecipeFactory.GetRecipeItems(myCoffee, coffeeMachineModel).ToList();
                    myCoffeeRecipes.Add(myCoffee);
                }
            }

            return myCoffeeRecipes;
        }

        /// <summary>
        /// Refreshes a slot's Enabled flag from the machine and, only for an enabled slot, its name
        /// and icon; a slot without an enabled item keeps its existing flag and triggers no reads.
        /// </summary>
        private async Task ReadMyCoffeeIsEnabledAndName(MyCoffee myCoffee)
        {
            var enabled =
                myCoffee.RecipeItems.FirstOrDefault(i => i is RecipeItemEnabled) as RecipeItemEnabled;

            if (enabled == null)
                return;

            // Because && binds tighter than ||, status 2 means enabled on every family while 1
            // means enabled only off the Talraro900 family, e.g. 1 on Talraro700 is enabled, 1 on
            // Talraro900 is disabled, and 0 is disabled everywhere.
            int enabledStatus = await _coffeeMachineConnector.ReadNumericValue(enabled.ReadWriteCommand.CommandId);
            // a 900 keeps 1 for a disabled MyCoffee (see WriteRecipeEnabledFalse)
            myCoffee.Enabled = enabledStatus == 2 || enabledStatus == 1 &&
                _coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily() != TalraroModelFamily.Talraro900;

            // Skipping the name and icon reads keeps disabled slots from costing two further
            // machine round trips.
            if (!myCoffee.Enabled) // do not continue if not enabled
                return;

            await TryGetRecipeName(myCoffee);
            await TryGetIcon(myCoffee);
        }
        /// <summary>
        /// Copies the machine's stored name into RecipeName when the slot has a name item;
        /// otherwise the name is untouched.
        /// </summary>
        private async Task TryGetRecipeName(MyCoffee myCoffee)
        {
            if (myCoffee.RecipeItems.FirstOrDefault(i => i is RecipeItemName) is RecipeItemName recipeName)
            {
                string readValue = await _coffeeMachineConnector.ReadString(recipeName.ReadWriteCommand.CommandId);
                myCoffee.RecipeName = readValue;
            }
        }

        /// <summary>
        /// Reads the stored icon number and converts it with the model family; the read happens
        /// even when its value is then ignored.
        /// </summary>
        private async Task TryGetIcon(MyCoffee myCoffee)
        {
            if (myCoffee.RecipeItems.FirstOrDefault(i => i is RecipeItemIcon) is RecipeItemIcon recipeIcon)
            {
                int readValue = await _coffeeMachineConnector.ReadNumericValue(recipeIcon.ReadWriteCommand.CommandId);
                var modelFamily = _coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily();
                // On Talraro79X the read value is discarded and the icon comes from the slot's
                // Type instead.
                var is79X = modelFamily == TalraroModelFamily.Talraro79X;
                myCoffee.RecipeIcon = is79X
                    ? IconConverter.ToRecipeIcon(myCoffee.Type)
                    : IconConverter.ToRecipeIcon(readValue, modelFamily);
            }
        }

        /// <summary>
        /// Returns the machine's built-in recipes, i.e. all except MyCoffee slots, or an empty list
        /// when not ready or no machine is selected.
        /// </summary>
        public IEnumerable<ICoffeeRecipe> GetDefaultRecipes()
        {
            if (_coffeeMachineConnector.Ready == false || _coffeeMachineConnector.SelectedCoffeeMachine == null)
                return new List<ICoffeeRecipe>();

            // The exact type comparison removes only objects whose runtime type is MyCoffee; the
            // returned list is new, but its recipes are the machine's own instances, so changes to
            // them change the machine model.
            return _coffeeMachineConnector.SelectedCoffeeMachine.CoffeeRecipes
                .Where(s => s.GetType() != typeof(MyCoffee)).ToList();
        }

        /// <summary>
        /// Fills a MyCoffee slot from a base recipe and sends it: with baseAddressToUse 0 the first
        /// disabled slot is taken as a new recipe, otherwise the slot whose RecipeBaseAddress
        /// matches is updated in place; null is returned when no slot qualifies.
        /// </summary>
        public async Task<ICoffeeRecipe> CreateMyCoffeeRecipe(ICoffeeRecipe baseRecipe, bool enableIt, int baseAddressToUse = 0)
        {
            List<MyCoffee> myCoffees = _coffeeMachineConnector.SelectedCoffeeMachine.CoffeeRecipes.OfType<MyCoffee>()
                .ToList();
            foreach (MyCoffee myCoffee in myCoffees)
            {
                if (myCoffee != null)
                {
                    // Example: with baseAddressToUse 0 and slots {enabled, disabled, disabled} the
                    // second slot is chosen; with a non-zero address only a slot at exactly that
                    // address matches, whatever its Enabled state.
                    bool check = baseAddressToUse == 0 && !myCoffee.Enabled ||
                                 baseAddressToUse != 0 && myCoffee.RecipeBaseAddress == baseAddressToUse;
                    if (check)
                    {
                        var coffeeMachineModel = _coffeeMachineConnector.SelectedCoffeeMachineModel;
                        myCoffee.Enabled = enableIt;
                        myCoffee.BaseRecipe = baseRecipe;

                        // Only a fresh slot gets the base icon and a default name, e.g. MyCoffeeId
                        // 3 gives "MyCoffee3"; an edited slot keeps its name.
                        if (baseAddressToUse == 0)
                        {
                            // reuse the base recipe icon
                            myCoffee.RecipeIcon = baseRecipe.RecipeIcon;

                            // set a unique default programme name
                            myCoffee.RecipeName = "MyCoffee" + myCoffee.MyCoffeeId;
                        }

                        var modelFamily = coffeeMachineModel.ToModelFamily();
                        // On the Talraro900 families the base icon is copied even when editing an
                        // existing slot.
                        if (modelFamily == TalraroModelFamily.Talraro900 ||
                            modelFamily == TalraroModelFamily.Talraro900Light)
                        {
                            myCoffee.RecipeIcon = baseRecipe.RecipeIcon;
                        }

                        // Factory items are merged, not replaced: an item is added only if no
                        // existing item has the same ItemType and ItemName pair, so existing
                        // values stay.
                        foreach (IRecipeItem item in RecipeFactory.GetRecipeItems(myCoffee, coffeeMachineModel))
                        {
                            if (!myCoffee.RecipeItems.Any(i => i.ItemType == item.ItemType && i.ItemName == item.ItemName))
                            {
                                myCoffee.RecipeItems.Add(item);
                            }
                        }

                        // A null updater on the base recipe leaves the slot's current updater in
                        // place.
                        if (baseRecipe.RecipeUpdater != null)
                        {
                            myCoffee.RecipeUpdater = baseRecipe.RecipeUpdater;
                        }

                        // Values are copied before pruning and sending so the slot starts with the
                        // base recipe's settings and only items the base type supports are
                        // written.
                        CopyBaseRecipeDataToMyCoffee(myCoffee, baseRecipe);
                        RemoveNotUsedRecipeItems(myCoffee);

                        // If the connector is not Ready the send returns without writing, yet the
                        // slot is still returned with its in-memory changes.
                        await SendRecipeToCoffeeMachine(myCoffee);
                        return myCoffee;
                    }
                }
            }
            // Reached when every slot is in use (for address 0) or no slot has the requested
            // address.
            return null;
        }
        /// <summary>
        /// Copies fluid CurrentValue by matching ItemType and lookup SelectedValue by matching
        /// ItemName from the base recipe onto the slot; items are filtered by exact runtime type,
        /// and when several base items match one slot item the last one wins.
        /// </summary>
        private static void CopyBaseRecipeDataToMyCoffee(MyCoffee myCoffee, ICoffeeRecipe baseRecipe)
        {
            if (myCoffee == null)
                throw new ArgumentNullException(nameof(myCoffee));

            // Each base fluid is compared against every slot fluid, so cost grows with the product
            // of both item counts.
            foreach (var baseRecipeItem in baseRecipe.RecipeItems.Where(item =>
                item.GetType() == typeof(RecipeItemFluid)))
            {
                foreach (var myCoffeeItem in myCoffee.RecipeItems.Where(item =>
                    item.GetType() == typeof(RecipeItemFluid)))
                {
                    if (baseRecipeItem is RecipeItemFluid fluidItem)
                    {
                        if (myCoffeeItem is RecipeItemFluid myFluidItem)
                        {
                            if (myFluidItem.ItemType == fluidItem.ItemType)
                                myFluidItem.CurrentValue = fluidItem.CurrentValue;
                        }
                    }
                }
            }

            // Lookups are matched by ItemName rather than ItemType, unlike the fluid pass above.
            foreach (var baseRecipeItem in baseRecipe.RecipeItems.Where(item =>
                item.GetType() == typeof(RecipeItemLookUp)))
            {
                foreach (var myCoffeeItem in myCoffee.RecipeItems.Where(item =>
                    item.GetType() == typeof(RecipeItemLookUp)))
                {
                    if (baseRecipeItem is RecipeItemLookUp lookUpItem)
                    {
                        if (myCoffeeItem is RecipeItemLookUp myLookUpItem)
                        {
                            if (myLookUpItem.ItemName == lookUpItem.ItemName)
                                myLookUpItem.SelectedValue = lookUpItem.SelectedValue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes from a MyCoffee every value item whose ItemType does not occur in the machine's
        /// recipe of the same type as its BaseRecipe; with no selected machine or no such recipe
        /// the list is left unchanged.
        /// </summary>
        private void RemoveNotUsedRecipeItems(MyCoffee recipe)
        {
            List<IRecipeItem> listOfItemsToRemove = new List<IRecipeItem>();

            ICoffeeMachine coffeeMachine = _coffeeMachineConnector.SelectedCoffeeMachine;
            if (coffeeMachine == null)
                return;

            // BaseRecipe must be set before this runs, since its runtime type is read here.
            ICoffeeRecipe baseRecipeFromCoffeeMachine =
                coffeeMachine.CoffeeRecipes.FirstOrDefault(i => i.GetType() == recipe.BaseRecipe.GetType());

            if (baseRecipeFromCoffeeMachine == null)
                return;

            foreach (IRecipeItem recipeItem in recipe.RecipeItems)
            {
                // Type, name, icon and enabled items are always kept, because they describe the
                // slot itself rather than a brewing setting.
                if (!(recipeItem is RecipeItemType)
                    && !(recipeItem is RecipeItemName)
                    && !(recipeItem is RecipeItemIcon)
                    && !(recipeItem is RecipeItemEnabled)
                    && baseRecipeFromCoffeeMachine.RecipeItems.All(i => i.ItemType != recipeItem.ItemType))
                {
                    listOfItemsToRemove.Add(recipeItem);
                }
            }

            // Removal happens after the scan because changing RecipeItems while enumerating it
            // would make the foreach throw.
            foreach (IRecipeItem recipeItem in listOfItemsToRemove)
            {
                recipe.RecipeItems.Remove(recipeItem);
            }
        }
        /// <summary>
        /// Disables a MyCoffee by clearing Enabled on the machine's slot objects with the same
        /// MyCoffeeId and sending each; non-MyCoffee recipes and unknown ids do nothing.
        /// </summary>
        public async Task DeleteMyCoffeeRecipe(ICoffeeRecipe coffeeRecipe)
        {
            if (!_coffeeMachineConnector.Ready)
                return;

            if (!(coffeeRecipe is MyCoffee myCoffeeToDelete))
                return;

            // The machine's own slot objects are updated, so the passed instance's Enabled flag
            // changes only if it is one of them.
            List<MyCoffee> myCoffees = _coffeeMachineConnector.SelectedCoffeeMachine.CoffeeRecipes.OfType<MyCoffee>()
                .Where(s => s.MyCoffeeId == myCoffeeToDelete.MyCoffeeId).ToList();
            if (!myCoffees.Any())
                return;

            foreach (var myCoffee in myCoffees)
            {
                // Sending with Enabled false makes WriteRecipeEnabled write the family's disabled
                // value to the enabled item.
                myCoffee.Enabled = false;
                await SendRecipeToCoffeeMachine(myCoffee);
            }
        }

        /// <summary>
        /// Answers from cached Enabled flags without any machine reads: true when ready and some
        /// slot is disabled.
        /// </summary>
        public bool MyCoffeeRecipeAvailable()
        {
            if (_coffeeMachineConnector.Ready)
                return _coffeeMachineConnector.SelectedCoffeeMachine.CoffeeRecipes.OfType<MyCoffee>()
                    .Any(s => s.Enabled == false);

            // When the machine is not ready the answer is true rather than false.
            return true;
        }

        /// <summary>
        /// Like MyCoffeeRecipeAvailable but refreshes each slot from the machine first; returns
        /// false when not ready or no machine is selected.
        /// </summary>
        public async Task<bool> MyCoffeeRecipeAvailableGetValues()
        {
            if (_coffeeMachineConnector.Ready == false || _coffeeMachineConnector.SelectedCoffeeMachine == null)
                return false;

            bool myCoffeeRecipeAvailable = false;

            // Slots are read one by one in list order, so a free slot early in the list saves the
            // remaining reads.
            foreach (MyCoffee myCoffee in _coffeeMachineConnector.SelectedCoffeeMachine.CoffeeRecipes.OfType<MyCoffee>
                ())
            {
                await ReadMyCoffeeIsEnabledAndName(myCoffee);
                if (myCoffee.Enabled == false)
                {
                    myCoffeeRecipeAvailable = true;
                    // Slots after the first free one are not refreshed and keep their previous
                    // Enabled, name and icon values.
                    break;
                }
            }
            return myCoffeeRecipeAvailable;
        }

        /// <summary>
        /// Sends a recipe into the machine's temporary recipe area by shifting every item's command
        /// id by a fixed offset on a clone, then writes the product parameter to the temporary type
        /// command.
        /// </summary>
        public async Task SendTemporaryRecipe(ICoffeeRecipe coffeeRecipe)
        {
            if (_coffeeMachineConnector.Ready == false || _coffeeMachineConnector.SelectedCoffeeMachine == null)
                return;

            ICoffeeMachine coffeeMachine = _coffeeMachineConnector.SelectedCoffeeMachine;

            // The offset rebases ids from the recipe's own address to the temporary area, e.g.
            // with CommandIdTemporaryRecipeType 1000 and RecipeBaseAddress 400 it is 600, so an
            // item at 412 is sent to 1012; the cast truncates results outside the short range.
            short temporaryRecipeTypeCommandId =
                (short)(coffeeMachine.CommandIdTemporaryRecipeType - coffeeRecipe.RecipeBaseAddress);

            // The id shifts below are applied to the clone's items, and the original recipe is
            // what supplies the offset and the product parameter.
            var recipe = coffeeRecipe.Clone();
            if (recipe is MyCoffee myCoffee)
            {
                RemoveNotUsedRecipeItems(myCoffee);
                // MyCoffee slots are shifted 3 ids further than other recipes.
                temporaryRecipeTypeCommandId -= 3;
            }

            // Every remaining item is shifted, including name, icon, type and enabled items of a
            // MyCoffee.
            foreach (var item in recipe.RecipeItems)
            {
                item.ReadWriteCommand.CommandId += temporaryRecipeTypeCommandId;
            }

            // This command is built at the unshifted temporary type id, so it is not affected by
            // the offset loop.
            var temporaryRecipeTypeCommand = new TalraroReadWriteCommand(coffeeMachine.CommandIdTemporaryRecipeType, "HR", "HW");
            // The product parameter is stored as the low byte of a two-byte big-endian value; the
            // byte cast keeps only its low 8 bits, e.g. 260 becomes 4.
            var temporaryRecipeType = new RecipeItemLookUp(String.Empty, temporaryRecipeTypeCommand, ItemType.Unknown)
            {
                SelectedValue = new byte[] { 0, (byte)coffeeRecipe.JobProductParameter }
            };

            // Any readiness check inside the send has already passed here, since the method
            // returned early otherwise.
            await SendRecipeToCoffeeMachine(recipe);
            // written last, after the recipe's items (a MyCoffee's own type item lands on the same id)
            await WriteRecipeItemLookup(temporaryRecipeType);
        }

        /// <summary>
        /// Registers a recipe for cache hits in LoadRecipeWithRecipeItems; the same recipe can be
        /// added more than once.
        /// </summary>
        public void AddRecipeToCache(ICoffeeRecipe coffeeRecipe)
        {
            _coffeRecipesCache.Add(coffeeRecipe);
        }

        /// <summary>
        /// Fills a recipe's items with the machine's current values, visibility and total volume;
        /// with useCachedRecipe and a cached recipe, or when the machine is not ready, it returns
        /// the recipe untouched without reads.
        /// </summary>
        public async Task<ICoffeeRecipe> LoadRecipeWithRecipeItems(ICoffeeRecipe coffeeRecipe, bool useCachedRecipe)
        {
            // Contains uses the recipe's equality, and a hit returns the passed instance itself,
            // not a stored copy.
            if (useCachedRecipe && _coffeRecipesCache.Contains(coffeeRecipe))
            {
                return await Task.FromResult(coffeeRecipe);
            }

            // Reached only on a cache miss or when the cache is bypassed, as SetAromaPreSelect
            // does.
            if (!_coffeeMachineConnector.Ready)
                return coffeeRecipe;

            // special treatment necessary to set correct RecipeUpdater in case of MyCoffee
            if (coffeeRecipe is MyCoffee myCoffee)
            {
                // The base type is read first because the pruning and updater lookup below both
                // depend on BaseRecipe.
                await LoadRecipeBaseType(myCoffee);
                RemoveNotUsedRecipeItems(myCoffee);
                // The updater of the machine's same-typed recipe is set first and then overridden
                // by the base recipe's own updater when that is non-null.
                SetRecipeUpdater(myCoffee);

                if (myCoffee.BaseRecipe.RecipeUpdater != null)
                {
                    myCoffee.RecipeUpdater = myCoffee.BaseRecipe.RecipeUpdater;
                }
            }

            // get the machine specific values and update the current recipe items
            foreach (IRecipeItem recipeItem in coffeeRecipe.RecipeItems)
            {
                // A conditionally displayed item is visible only when the machine's value at
                // ConditionalSettingId equals ConditionalSettingValue.
                if (recipeItem.DisplayWithCondition)
                {
                    int conditionalValue =
                        await _coffeeMachineConnector.ReadNumericValue(recipeItem.ConditionalSettingId);

                    recipeItem.IsVisible = recipeItem.ConditionalSettingValue == conditionalValue;
                }

                switch (recipeItem)
                {
                    // The machine value is reduced to 16 bits and stored as two big-endian bytes,
                    // e.g. 3 is read as {3,0} on a little-endian host and reversed to {0,3}; a
                    // value like 65539 truncates to 3.
                    case RecipeItemLookUp lookup:
                        // for now, individual bytes are not supported
                        byte[] byteArrayValue =
                            BitConverter.GetBytes((short) await _coffeeMachineConnector.ReadNumericValue(recipeItem
                                .ReadWriteCommand.CommandId));
                        // Reversal gives the most significant byte first, the layout
                        // WriteRecipeItemLookup expects when it converts back.
                        Array.Reverse(byteArrayValue);

                        lookup.SelectedValue = byteArrayValue;
                        break;
                    case RecipeItemFluid fluid:

                        // Disabled or unreadable fluids keep their current value and cost no read.
                        if (fluid.Enabled && fluid.IsReadable)
                        {
                            short value =
                                (short)await _coffeeMachineConnector.ReadNumericValue(recipeItem.ReadWriteCommand.CommandId);

                            var modelFamily = _coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily();
                            if (modelFamily == TalraroModelFamily.Talraro900 ||
                                modelFamily == TalraroModelFamily.Talraro900Light)
                            {
                                // Integer division drops the remainder, e.g. 125 becomes 12, and
                                // writing it back multiplies to 120.
                                fluid.CurrentValue = value / 10;
                            }
                            else
                            {
                                fluid.CurrentValue = value;
                            }
                        }
                        break;
                }
            }

            // Total volume is recomputed after all item values are loaded, so it reflects the
            // machine's settings.
            if (coffeeRecipe.RecipeUpdater != null)
            {
                coffeeRecipe.RecipeUpdater?.GetCurrentTotalVolume(coffeeRecipe);
            }

            return coffeeRecipe;
        }
        /// <summary>
        /// Takes the updater of the machine's recipe with the same type as the slot's base recipe,
        /// even when that updater is null; with no such recipe the slot's updater is left as is.
        /// </summary>
        private void SetRecipeUpdater(MyCoffee myCoffee)
        {
            var sameRecipeFromConnectedMachine =
                _coffeeMachineConnector.SelectedCoffeeMachine.CoffeeRecipes.FirstOrDefault(item =>
                    item.GetType() == myCoffee.BaseRecipe.GetType());
            if (sameRecipeFromConnectedMachine != null)
            {
                myCoffee.RecipeUpdater = sameRecipeFromConnectedMachine.RecipeUpdater;
            }
        }

        /// <summary>
        /// Reads the base recipe id from each type item and maps it to a new base recipe instance;
        /// with several type items the last read wins, with none BaseRecipe stays unchanged.
        /// </summary>
        public async Task LoadRecipeBaseType(MyCoffee myCoffee)
        {
            List<RecipeItemType> recipeItemTypes = myCoffee.RecipeItems.OfType<RecipeItemType>().ToList();
            foreach (var recipeItemType in recipeItemTypes)
            {
                var recipeTypeId = (short)await _coffeeMachineConnector.ReadNumericValue(recipeItemType.ReadWriteCommand.CommandId);
                // An id missing from the model family's table sets BaseRecipe to null.
                myCoffee.BaseRecipe = GetBaseRecipeFromRecipeTypeId(recipeTypeId);
            }
        }
        /// <summary>
        /// Maps a machine recipe id to a new instance of the matching recipe type, or null for a
        /// model family without a table or an id not in it, e.g. id 7 gives WarmMilk on Talraro1000
        /// but HotWater on Talraro700.
        /// </summary>
        private ICoffeeRecipe GetBaseRecipeFromRecipeTypeId(short recipeTypeId)
        {
            Dictionary<short, Type> dictionary = null;

            TalraroModelFamily modelFamily = _coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily();
            // Only id-to-type tables are chosen here; the type-to-id tables used for writing must
            // mirror them so a written type reads back as the same type.
            switch (modelFamily)
            {
                case TalraroModelFamily.VELBENIA8000:
                    dictionary = RecipeIdTypeDictionary8000;
                    break;
                case TalraroModelFamily.Talraro600:
                    dictionary = RecipeIdTypeDictionary600;
                    break;
                case TalraroModelFamily.Talraro700:
                    dictionary = RecipeIdTypeDictionary700;
                    break;
                case TalraroModelFamily.Talraro79X:
                    dictionary = RecipeIdTypeDictionary79x;
                    break;
                case TalraroModelFamily.Talraro900:
                    dictionary = RecipeIdTypeDictionary900;
                    break;
                case TalraroModelFamily.Talraro900Light:
                    dictionary = RecipeIdTypeDictionary900Light;
                    break;
                case TalraroModelFamily.Talraro1000:
                    dictionary = RecipeIdTypeDictionary1000;
                    break;
            }

            // Both unknown families and unknown ids end up as null instead of throwing.
            if (dictionary == null || !dictionary.ContainsKey(recipeTypeId))
            {
                return null;
            }

            Type type = dictionary[recipeTypeId];
            ICoffeeRecipe result = null;
            if (type != null)
            {
                // The recipe type needs a public parameterless constructor for this call to
                // succeed.
                result = (ICoffeeRecipe)Activator.CreateInstance(type);
            }
            return result;
        }
        /// <summary>
        /// Type-to-id and id-to-type tables come in pairs per model family and must stay exact
        /// inverses of each other, otherwise a written base type reads back as a different recipe.
        /// </summary>
        private readonly static Dictionary<Type, short> RecipeTypeIdDictionary600 =
            new Dictionary<Type, short>
            {
                {typeof(Espresso), (short) 0},
                {typeof(Coffee), (short) 1},
                {typeof(CaffeAmericano), (short) 2},
                {typeof(Cappuccino), (short) 3},
                {typeof(FrothyMilk), (short) 4},
                {typeof(HotWater), (short) 5},
            };

        /// <summary>
        /// Read counterpart of the table above, used by GetBaseRecipeFromRecipeTypeId.
        /// </summary>
        private readonly static Dictionary<short, Type> RecipeIdTypeDictionary600 =
            new Dictionary<short, Type>
            {
                {(short) 0, typeof(Espresso)},
                {(short) 1, typeof(Coffee)},
                {(short) 2, typeof(CaffeAmericano)},
                {(short) 3, typeof(Cappuccino)},
                {(short) 4, typeof(FrothyMilk)},
                {(short) 5, typeof(HotWater)},
            };

        /// <summary>
        /// Talraro700 is the only family here that has Cream and Lungo, so a MyCoffee based on them
        /// can only be written on that family.
        /// </summary>
        private readonly static Dictionary<Type, short> RecipeTypeIdDictionary700 =
            new Dictionary<Type, short>
            {
                {typeof(Espresso), (short) 0},
                {typeof(Cream), (short) 1},
                {typeof(Lungo), (short) 2},
                {typeof(CaffeAmericano), (short) 3},
                {typeof(Cappuccino), (short) 4},
                {typeof(LatteMacchiato), (short) 5},
                {typeof(Milk), (short) 6},
                {typeof(HotWater), (short) 7},
            };

        private readonly static Dictionary<short, Type> RecipeIdTypeDictionary700 =
            new Dictionary<short, Type>
            {
                {(short) 0, typeof(Espresso)},
                {(short) 1, typeof(Cream)},
                {(short) 2, typeof(Lungo)},
                {(short) 3, typeof(CaffeAmericano)},
                {(short) 4, typeof(Cappuccino)},
                {(short) 5, typeof(LatteMacchiato)},
                {(short) 6, typeof(Milk)},
                {(short) 7, typeof(HotWater)},
            };

        /// <summary>
        /// Same layout as Talraro700 from id 3 upward, except CaffeLatte at 4; Lungo and Cream have
        /// no id here.
        /// </summary>
        private readonly static Dictionary<Type, short> RecipeTypeIdDictionary79x =
            new Dictionary<Type, short>
            {
                {typeof(Espresso), (short) 0},
                {typeof(Coffee), (short) 1},
                {typeof(CaffeAmericano), (short) 2},
                {typeof(Cappuccino), (short) 3},
                {typeof(CaffeLatte), (short) 4},
                {typeof(LatteMacchiato), (short) 5},
                {typeof(Milk), (short) 6},
                {typeof(HotWater), (short) 7},
            };

        private readonly static Dictionary<short, Type> RecipeIdTypeDictionary79x =
            new Dictionary<short, Type>
            {
                {(short) 0, typeof(Espresso)},
                {(short) 1, typeof(Coffee)},
                {(short) 2, typeof(CaffeAmericano)},
                {(short) 3, typeof(Cappuccino)},
                {(short) 4, typeof(CaffeLatte)},
                {(short) 5, typeof(LatteMacchiato)},
                {(short) 6, typeof(Milk)},
                {(short) 7, typeof(HotWater)},
            };

        /// <summary>
        /// The Talraro900 and Talraro900Light tables hold identical entries, with HotMilk at id 6
        /// where other families have Milk.
        /// </summary>
        private readonly static Dictionary<short, Type> RecipeIdTypeDictionary900 =
            new Dictionary<short, Type>
            {
                {(short) 0, typeof(Espresso)},
                {(short) 1, typeof(Coffee)},
                {(short) 2, typeof(CaffeAmericano)},
                {(short) 3, typeof(Cappuccino)},
                {(short) 4, typeof(CaffeLatte)},
                {(short) 5, typeof(LatteMacchiato)},
                {(short) 6, typeof(HotMilk)},
                {(short) 7, typeof(HotWater)},
            };

        /// <summary>
        /// Kept separate from the Talraro900 table so the two families can be mapped independently.
        /// </summary>
        private readonly static Dictionary<short, Type> RecipeIdTypeDictionary900Light =
            new Dictionary<short, Type>
            {
                {(short) 0, typeof(Espresso)},
                {(short) 1, typeof(Coffee)},
                {(short) 2, typeof(CaffeAmericano)},
                {(short) 3, typeof(Cappuccino)},
                {(short) 4, typeof(CaffeLatte)},
                {(short) 5, typeof(LatteMacchiato)},
                {(short) 6, typeof(HotMilk)},
                {(short) 7, typeof(HotWater)},
            };

        private readonly static Dictionary<Type, short> RecipeTypeIdDictionary900 =
            new Dictionary<Type, short>
            {
                {typeof(Espresso), (short) 0},
                {typeof(Coffee), (short) 1},
                {typeof(CaffeAmericano), (short) 2},
                {typeof(Cappuccino), (short) 3},
                {typeof(CaffeLatte), (short) 4},
                {typeof(LatteMacchiato), (short) 5},
                {typeof(HotMilk), (short) 6},
                {typeof(HotWater), (short) 7},
            };

        private readonly static Dictionary<Type, short> RecipeTypeIdDictionary900Light =
            new Dictionary<Type, short>
            {
                {typeof(Espresso), (short) 0},
                {typeof(Coffee), (short) 1},
                {typeof(CaffeAmericano), (short) 2},
                {typeof(Cappuccino), (short) 3},
                {typeof(CaffeLatte), (short) 4},
                {typeof(LatteMacchiato), (short) 5},
                {typeof(HotMilk), (short) 6},
                {typeof(HotWater), (short) 7},
            };

        /// <summary>
        /// Talraro1000 moves HotWater to id 6 and adds three milk variants at 7 to 9, so ids 6 and
        /// 7 differ from every other family.
        /// </summary>
        private readonly static Dictionary<short, Type> RecipeIdTypeDictionary1000 =
            new Dictionary<short, Type>
            {
                {(short) 0, typeof(Espresso)},
                {(short) 1, typeof(Coffee)},
                {(short) 2, typeof(CaffeAmericano)},
                {(short) 3, typeof(Cappuccino)},
                {(short) 4, typeof(CaffeLatte)},
                {(short) 5, typeof(LatteMacchiato)},
                {(short) 6, typeof(HotWater)},
                {(short) 7, typeof(WarmMilk)},
                {(short) 8, typeof(HotMilk)},
                {(short) 9, typeof(FrothyMilk)},
            };

        private readonly static Dictionary<Type, short> RecipeTypeIdDictionary1000 =
            new Dictionary<Type, short>
            {
                {typeof(Espresso), (short) 0},
                {typeof(Coffee), (short) 1},
                {typeof(CaffeAmericano), (short) 2},
                {typeof(Cappuccino), (short) 3},
                {typeof(CaffeLatte), (short) 4},
                {typeof(LatteMacchiato), (short) 5},
                {typeof(HotWater), (short) 6},
                {typeof(WarmMilk), (short) 7},
                {typeof(HotMilk), (short) 8},
                {typeof(FrothyMilk), (short) 9},
            };

        /// <summary>
        /// VELBENIA8000 extends the common 0 to 7 layout with three chilled recipes at 8 to 10.
        /// </summary>
        private readonly static Dictionary<short, Type> RecipeIdTypeDictionary8000 =
            new Dictionary<short, Type>
            {
                {(short) 0, typeof(Espresso)},
                {(short) 1, typeof(Coffee)},
                {(short) 2, typeof(CaffeAmericano)},
                {(short) 3, typeof(Cappuccino)},
                {(short) 4, typeof(CaffeLatte)},
                {(short) 5, typeof(LatteMacchiato)},
                {(short) 6, typeof(Milk)},
                {(short) 7, typeof(HotWater)},
                {(short) 8, typeof(ChilledEspresso)},
                {(short) 9, typeof(ChilledLungo)},
                {(short) 10, typeof(ChilledCaffeAmericano)},
            };

        private readonly static Dictionary<Type, short> RecipeTypeIdDictionary8000 = 
            new Dictionary<Type, short>
            {
                {typeof(Espresso), (short) 0},
                {typeof(Coffee), (short) 1},
                {typeof(CaffeAmericano), (short) 2},
                {typeof(Cappuccino), (short) 3},
                {typeof(CaffeLatte), (short) 4},
                {typeof(LatteMacchiato), (short) 5},
                {typeof(Milk), (short) 6},
                {typeof(HotWater), (short) 7},
                {typeof(ChilledEspresso), (short) 8},
                {typeof(ChilledLungo), (short) 9},
                {typeof(ChilledCaffeAmericano), (short) 10},
            };

        /// <summary>
        /// Writes the model-specific numeric id of the recipe's type (or base type for a MyCoffee)
        /// to the type item's command.
        /// </summary>
        private async Task WriteRecipeType(ICoffeeRecipe recipe, RecipeItemType recipeType)
        {
            int recipeTypeId = GetMachineSpecificRecipeTypeId(recipe);
            await _coffeeMachineConnector.WriteNumericValue(recipeType.ReadWriteCommand.CommandId,
                recipeTypeId);
        }
        /// <summary>
        /// Looks up the id of a recipe type in the current family's type-to-id table; a type
        /// missing from that table, e.g. Lungo on Talraro79X, makes the indexer throw
        /// KeyNotFoundException, and an unlisted family throws NotImplementedException.
        /// </summary>
        private int GetMachineSpecificRecipeTypeId(ICoffeeRecipe recipe)
        {
            var key = recipe.GetType();
            if (recipe is MyCoffee myCoffee)
            {
                // fallback if recipe type is missing
                if (myCoffee.BaseRecipe == null)
                {
                    // The fallback is stored on the slot permanently, and Espresso has id 0 in
                    // every family table, so the lookup below cannot miss.
                    myCoffee.BaseRecipe = new Espresso();
                }

                key = myCoffee.BaseRecipe.GetType();
            }

            var machineRecipeType = _coffeeMachineConnector.SelectedCoffeeMachineModel;
            // The family is resolved twice only on the default path, once for the switch and once
            // for the exception message.
            switch (machineRecipeType.ToModelFamily())
            {
                case TalraroModelFamily.VELBENIA8000:
                    return RecipeTypeIdDictionary8000[key];
                case TalraroModelFamily.Talraro600:
                    return RecipeTypeIdDictionary600[key];
                case TalraroModelFamily.Talraro700:
                    return RecipeTypeIdDictionary700[key];
                case TalraroModelFamily.Talraro79X:
                    return RecipeTypeIdDictionary79x[key];
                case TalraroModelFamily.Talraro900:
                    return RecipeTypeIdDictionary900[key];
                case TalraroModelFamily.Talraro900Light:
                    return RecipeTypeIdDictionary900Light[key];
                case TalraroModelFamily.Talraro1000:
                    return RecipeTypeIdDictionary1000[key];
                default:
                    throw new NotImplementedException("can not map recipeTypeId for model family " + machineRecipeType.ToModelFamily());
            }
        }
        /// <summary>
        /// Converts the recipe's icon to the family's numeric icon value and writes it; nothing is
        /// written when not ready.
        /// </summary>
        private async Task WriteRecipeIcon(ICoffeeRecipe recipe, RecipeItemIcon recipeItem)
        {
            if (!_coffeeMachineConnector.Ready)
                return;

            var modelFamily = _coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily();
            int iconValue = IconConverter.ToInt(recipe.RecipeIcon, modelFamily);
            await _coffeeMachineConnector.WriteNumericValue(recipeItem.ReadWriteCommand.CommandId, iconValue);
        }

        /// <summary>
        /// Only MyCoffee slots have an enabled state to write; any other recipe is ignored.
        /// </summary>
        private async Task WriteRecipeEnabled(ICoffeeRecipe recipe, RecipeItemEnabled recipeItemEnabled)
        {
            if (!(recipe is MyCoffee myCoffee))
                return;

            if (myCoffee.Enabled)
            {
                await WriteRecipeEnabledTrue(recipeItemEnabled);
            }
            else
            {
                await WriteRecipeEnabledFalse(recipeItemEnabled);
            }
        }
        /// <summary>
        /// Writes 2 on Talraro900 and Talraro900Light and 1 on other families, both of which
        /// ReadMyCoffeeIsEnabledAndName reads back as enabled.
        /// </summary>
        private async Task WriteRecipeEnabledTrue(RecipeItemEnabled recipeItem)
        {
            var modelFamily = _coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily();
            byte value =(byte) (modelFamily == TalraroModelFamily.Talraro900 || modelFamily == TalraroModelFamily.Talraro900Light
                ? 2
                : 1);
            await _coffeeMachineConnector.WriteNumericValue(recipeItem.ReadWriteCommand.CommandId, value);
        }
        /// <summary>
        /// Writes 1 on Talraro900 and 0 on all other families, Talraro900Light included, so each
        /// value reads back as disabled.
        /// </summary>
        private async Task WriteRecipeEnabledFalse(RecipeItemEnabled recipeItem)
        {
            var modelFamily = _coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily();
            byte value =(byte) (modelFamily == TalraroModelFamily.Talraro900 ? 1 : 0);
            await _coffeeMachineConnector.WriteNumericValue(recipeItem.ReadWriteCommand.CommandId, (int)value);
        }

        /// <summary>
        /// Writes a fluid's value unless it is not writable or disabled, scaling by ten on the
        /// Talraro900 families, e.g. 12 becomes 120, the inverse of the division on load.
        /// </summary>
        private async Task WriteRecipeItemFluid(RecipeItemFluid recipeItem)
        {
            if (!recipeItem.IsWritable || !recipeItem.Enabled)
                return;

            var modelFamily = _coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily();
            int val = recipeItem.CurrentValue;
            if (modelFamily == TalraroModelFamily.Talraro900 || modelFamily == TalraroModelFamily.Talraro900Light)
            {
                val = recipeItem.CurrentValue * 10;
            }

            await _coffeeMachineConnector.WriteNumericValue(recipeItem.ReadWriteCommand.CommandId, val);
        }

        /// <summary>
        /// Returns the connector's task directly, so the caller's await covers the string write.
        /// </summary>
        private Task WriteRecipeItemName(RecipeItemName recipeItem, string recipeName)
        {
            return _coffeeMachineConnector.WriteString(recipeItem.ReadWriteCommand.CommandId, recipeName);
        }

        /// <summary>
        /// Turns a big-endian byte array of up to four bytes into an int and writes it, e.g. {0,5}
        /// becomes 5 and {1,0} becomes 256 on a little-endian host.
        /// </summary>
        private async Task WriteRecipeItemLookup(RecipeItemLookUp recipeItem)
        {
            byte[] buffer = new byte[4];

            // The bytes are right-aligned in the four-byte buffer, so a shorter array is
            // zero-extended at the top; an array longer than four bytes gives a negative
            // destination index and Array.Copy throws.
            Array.Copy(recipeItem.SelectedValue, 0, buffer, buffer.Length - recipeItem.SelectedValue.Length,
                recipeItem.SelectedValue.Length);
            // Reversal puts the least significant byte first, which BitConverter.ToInt32 reads
            // correctly on little-endian hosts.
            Array.Reverse(buffer);
            await _coffeeMachineConnector.WriteNumericValue(recipeItem.ReadWriteCommand.CommandId,
                BitConverter.ToInt32(buffer, 0));
        }

        /// <summary>
        /// Lets the recipe's updater react to one changed item, for example by adjusting dependent
        /// values; without an updater the recipe is returned unchanged.
        /// </summary>
        public ICoffeeRecipe RecipeItemValueChanged(ICoffeeRecipe coffeeRecipe, IRecipeItem changedRecipeItem)
        {
            if (coffeeRecipe.RecipeUpdater != null)
            {
                coffeeRecipe.RecipeUpdater.UpdateRecipe(coffeeRecipe, changedRecipeItem);
            }

            return coffeeRecipe;
        }

        /// <summary>
        /// Applies an aroma selection to every built-in recipe, on the Talraro900 families only:
        /// each recipe is freshly loaded, modified and written back one after another.
        /// </summary>
        public async Task SetAromaPreSelect(AromaPreSelect aromaSelection)
        {
            if (!_coffeeMachineConnector.Ready)
                return;

            // Other families return without any reads or writes.
            if (_coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily() != TalraroModelFamily.Talraro900 &&
                _coffeeMachineConnector.SelectedCoffeeMachineModel.ToModelFamily() !=
                TalraroModelFamily.Talraro900Light)
            {
                return;
            }

            // These are the machine's own recipe objects, so the modified values remain in the
            // model after sending.
            var recipes = GetDefaultRecipes();
            foreach (ICoffeeRecipe recipe in recipes)
            {
                // Passing false bypasses the cache so the modification starts from the values
                // currently on the machine.
                await LoadRecipeWithRecipeItems(recipe, false);
                AromaPreSelectModifier.Modify900Recipe(recipe, aromaSelection);
                await SendRecipeToCoffeeMachine(recipe);
            }
        }
    }
}
