using System.Collections.Generic;
using SyroRex.Droid.Adapters;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Droid
{
    /// <summary>
    /// Rows of the maintenance state: title, state in percent and, when a maintenance is necessary, its description.
    /// </summary>
    public class MaintenanceItemStatisticsAdapter : RowAdapter<MaintenanceItem>
    {
        public MaintenanceItemStatisticsAdapter(List<MaintenanceItem> items) : base(items, Bind)
        {
        }

        private static void Bind(RowViewHolder row, MaintenanceItem item)
        {
            row.Title.Text = item.MaintenanceTitle;
            row.Subtitle.Text = item.MaintenanceNessary ? item.MaintenanceDescription : string.Empty;
            row.Value.Text = item.StatusInPercentCommand != null ? $"{item.StatusInPercent} %" : string.Empty;
        }
    }
}
