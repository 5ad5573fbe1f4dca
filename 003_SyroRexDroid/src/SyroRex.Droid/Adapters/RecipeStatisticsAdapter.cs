using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using SyroRex.Droid.Adapters;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Droid
{
    /// <summary>
    /// Rows of the beverage counters: recipe name and number made (and made today where the machine counts it).
    /// </summary>
    public class RecipeStatisticsAdapter : RecyclerView.Adapter
    {
        private readonly List<RecipeStatisticItem> _items;

        public RecipeStatisticsAdapter(List<RecipeStatisticItem> items)
        {
            _items = items;
        }

        public override int ItemCount => _items.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return RowViewHolder.Inflate(parent, Resource.Layout.listitem_row);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            RecipeStatisticItem item = _items[position];
            RowViewHolder row = (RowViewHolder)holder;

            row.Title.Text = item.RecipeName;
            row.Subtitle.Text = item.HasTodayStatistic ? item.NumberMadeToday.ToString() : string.Empty;
            row.Value.Text = item.NumberMadeTotal.ToString();
        }
    }
}
