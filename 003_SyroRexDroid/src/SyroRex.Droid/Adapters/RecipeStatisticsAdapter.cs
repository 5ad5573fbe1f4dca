using System.Collections.Generic;
using SyroRex.Droid.Adapters;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Droid
{
    /// <summary>
    /// Rows of the beverage counters: recipe name and number made (and made today where the machine counts it).
    /// </summary>
    public class RecipeStatisticsAdapter : RowAdapter<RecipeStatisticItem>
    {
        public RecipeStatisticsAdapter(List<RecipeStatisticItem> items) : base(items, Bind)
        {
        }

        private static void Bind(RowViewHolder row, RecipeStatisticItem item)
        {
            row.Title.Text = item.RecipeName;
            row.Subtitle.Text = item.HasTodayStatistic ? item.NumberMadeToday.ToString() : string.Empty;
            row.Value.Text = item.NumberMadeTotal.ToString();
        }
    }
}
