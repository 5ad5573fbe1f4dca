/*
 * Event data that carries a single settable recipe item, given at construction.
 */
using System;
using SyroRex.Model.CoffeeRecipeItems;

namespace SyroRex.Droid
{
    public class RecipeChangedEventArgs : EventArgs
    {
        public IRecipeItem RecipeItem { get; set; }

        public RecipeChangedEventArgs(IRecipeItem item)
        {
            RecipeItem = item;
        }
    }
}
