/*
 * Keeps the fluid amounts of a coffee recipe inside a per-drink total-volume range that each
 * subclass sets through GetMaxVolume and GetMinVolume. UpdateRecipe stores the recipe in
 * CurrentRecipe. It then either spreads a new total over the ingredients or pushes any excess or
 * shortfall back into the changed ingredient. Next it lets the subclass clamp single ingredients
 * in FixIngredience, and last it rewrites the total-volume items. The helpers and FixIngredience
 * read CurrentRecipe, so they only see a recipe after UpdateRecipe or
 * GetCurrentTotalVolume(ICoffeeRecipe) has set it.
 */
using System;
using System.Linq;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Model;

namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
	internal abstract class BaseRecipeUpdater : IRecipeUpdater
    {
        /// <summary>
        /// Shared state for every helper below; replaced by each public call that takes a recipe
        /// and never cleared.
        /// </summary>
        public ICoffeeRecipe CurrentRecipe { get; private set; }

        protected bool IsTotalVolumeIsOverMax()
        {
            return GetCurrentTotalVolume() > GetMaxVolume();
        }

        protected bool IsTotalVolumeUnderMin()
        {
            return GetCurrentTotalVolume() < GetMinVolume();
        }

        protected int TotalVolumeIsOverMaxBy()
        {
            return GetCurrentTotalVolume() - GetMaxVolume();
        }

        protected int TotalVolumeIsUnderMinBy()
        {
            return GetMinVolume() - GetCurrentTotalVolume();
        }

        protected abstract int GetMaxVolume();

        protected abstract int GetMinVolume();

        protected void FixMinMax(RecipeItemFluid recipeItemFluid, int min, int max)
        {
            if (recipeItemFluid.CurrentValue > max)
            {
                recipeItemFluid.CurrentValue = max;
            }

            if (recipeItemFluid.CurrentValue < min)
            {
                recipeItemFluid.CurrentValue = min;
            }
        }

        protected abstract void FixIngredience();

        /// <summary>
        /// Unlike the parameterless overload, this rebinds CurrentRecipe and writes the clamped sum
        /// into the total-volume items, yet returns the unclamped sum; with max 360, a sum of 400
        /// returns 400 but shows 360.
        /// </summary>
        public int GetCurrentTotalVolume(ICoffeeRecipe coffeeRecipe)
        {
            CurrentRecipe = coffeeRecipe;
            var currentVolume = GetCurrentTotalVolume();
            SetTotalVolumeRecipeItem(currentVolume);
            return currentVolume;
        }

        /// <summary>
        /// Total-volume items are left out so the displayed total does not count itself; returns 0
        /// before any recipe is set.
        /// </summary>
        public int GetCurrentTotalVolume()
        {
            if (CurrentRecipe == null)
            {
                return 0;
            }

            return CurrentRecipe.RecipeItems.OfType<RecipeItemFluid>().WithoutTotalVolumeItems().Sum(recipeItemFluid => recipeItemFluid.CurrentValue);
        }

        /// <summary>
        /// Clamps the value into [GetMinVolume, GetMaxVolume] before writing it to each
        /// total-volume item; with 20..360, 10 becomes 20 and 400 becomes 360.
        /// </summary>
        private void SetTotalVolumeRecipeItem(int currentTotalVolumeToSet)
        {
            var totalVolumeItems = CurrentRecipe.RecipeItems.OfType<RecipeItemFluid>().OnlyTotalVolumeItems();

            foreach (var totalVolumeItem in totalVolumeItems)
            {
                if (currentTotalVolumeToSet <= GetMaxVolume())
                {
                    if (currentTotalVolumeToSet >= GetMinVolume())
                    {
                        totalVolumeItem.CurrentValue = currentTotalVolumeToSet;
                    }
                    else
                    {
                        totalVolumeItem.CurrentValue = GetMinVolume();
                    }
                }
                else
                {
                    totalVolumeItem.CurrentValue = GetMaxVolume();
                }
            }
        }

        /// <summary>
        /// Spreads the gap between the current sum and the selected total evenly, rounded to a
        /// multiple of 5 with Math.Round's default to-even midpoint rule. Three items summing to
        /// 200 with 150 selected give 50/3 = 16.67, and 16.67/5 rounds to 3, so each loses 15 and
        /// the sum becomes 155. A negative gap raises every item.
        /// </summary>
        private void FixNewTotalVolume(int selectedTotalVolume)
        {
            var numberOfMixItems = GetNumberOfNonTotalFluidRecipeItems();
            var currentVolume = GetCurrentTotalVolume();
            var volumeDiff = currentVolume - selectedTotalVolume;
            double doseDiffPerMixItem = (double)volumeDiff / numberOfMixItems;
            doseDiffPerMixItem = (int)(Math.Round(doseDiffPerMixItem / 5.0) * 5);

            CurrentRecipe.RecipeItems
                            .OfType<RecipeItemFluid>().WithoutTotalVolumeItems()
                            .ForEach(fluidItem => { fluidItem.CurrentValue -= (int)doseDiffPerMixItem; });
        }

        public void UpdateRecipe(ICoffeeRecipe coffeeRecipe, IRecipeItem changedRecipeItem)
        {
            CurrentRecipe = coffeeRecipe;

            if (changedRecipeItem is not RecipeItemFluid fluidUpdate)
            {
                return;
            }

            if (fluidUpdate.ItemType == ItemType.TotalVolume)
            {
                HandleTotalVolumeUpdate(fluidUpdate);
            }
            else
            {
                FixMax(fluidUpdate);
                FixMin(fluidUpdate);
            }

            // Runs after the total-range fix, so a per-ingredient clamp can move the sum again;
            // the next line then writes the clamped sum to the total items.
            FixIngredience();
            SetTotalVolumeRecipeItem(GetCurrentTotalVolume());
        }

        private void HandleTotalVolumeUpdate(RecipeItemFluid fluidUpdate)
        {
            if (fluidUpdate.ItemType != ItemType.TotalVolume)
            {
                throw new NotSupportedException();
            }

            //spread the new volume over the ingredients (outside the allowed range, clamp the total volume item first)
            if (fluidUpdate.CurrentValue <= GetMaxVolume() && fluidUpdate.CurrentValue >= GetMinVolume())
            {
                FixNewTotalVolume(fluidUpdate.CurrentValue);
            }
            else if (fluidUpdate.CurrentValue > GetMaxVolume())
            {
                SetTotalVolumeRecipeItem(GetMaxVolume());
                FixNewTotalVolume(fluidUpdate.CurrentValue);
            }
            else if (fluidUpdate.CurrentValue < GetMinVolume())
            {
                SetTotalVolumeRecipeItem(GetMinVolume());
                FixNewTotalVolume(fluidUpdate.CurrentValue);
            }
        }

        /// <summary>
        /// Takes the whole excess out of the ingredient that changed; with max 360 and a sum of
        /// 400, that item drops by 40.
        /// </summary>
        private void FixMax(RecipeItemFluid changedRecipeItemFluid)
        {
            if (!IsTotalVolumeIsOverMax())
            {
                return;
            }

            var currentOverMax = TotalVolumeIsOverMaxBy();
            changedRecipeItemFluid.CurrentValue -= currentOverMax;
        }

        /// <summary>
        /// Mirror of FixMax: the shortfall below the minimum is added to the changed item.
        /// </summary>
        private void FixMin(RecipeItemFluid recipeItemFluid)
        {
            if (!IsTotalVolumeUnderMin())
            {
                return;
            }

            var currentUnderMin = TotalVolumeIsUnderMinBy();
            recipeItemFluid.CurrentValue += currentUnderMin;
        }

        private int GetNumberOfNonTotalFluidRecipeItems()
        {
            return CurrentRecipe.RecipeItems.OfType<RecipeItemFluid>().WithoutTotalVolumeItems().Count;
        }
    }
}
