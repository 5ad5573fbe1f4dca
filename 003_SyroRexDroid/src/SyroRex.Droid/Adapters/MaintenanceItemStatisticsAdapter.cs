using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using SyroRex.Droid.Adapters;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Droid
{
    /// <summary>
    /// Rows of the maintenance state: title, state in percent and, when a maintenance is necessary, its description.
    /// </summary>
    public class MaintenanceItemStatisticsAdapter : RecyclerView.Adapter
    {
        private readonly List<MaintenanceItem> _items;

        public MaintenanceItemStatisticsAdapter(List<MaintenanceItem> items)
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
            MaintenanceItem item = _items[position];
            RowViewHolder row = (RowViewHolder)holder;

            row.Title.Text = item.MaintenanceTitle;
            row.Subtitle.Text = item.MaintenanceNessary ? item.MaintenanceDescription : string.Empty;
            row.Value.Text = item.StatusInPercentCommand != null ? $"{item.StatusInPercent} %" : string.Empty;
        }
    }
}
