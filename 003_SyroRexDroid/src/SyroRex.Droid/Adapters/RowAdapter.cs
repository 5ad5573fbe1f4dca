/*
 * Generic recycler adapter for plain title, subtitle and value rows. The caller's bind delegate
 * fills each row, and an optional selection delegate receives the item of a tapped row.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace SyroRex.Droid.Adapters
{
    /// <summary>
    /// A list of rows (title, subtitle, value): each item is bound to its row; a tap on a row hands its item on.
    /// </summary>
    public class RowAdapter<T> : RecyclerView.Adapter
    {
        private readonly IList<T> _items;
        private readonly Action<RowViewHolder, T> _bind;
        private readonly Action<T> _itemSelected;

        public RowAdapter(IList<T> items, Action<RowViewHolder, T> bind, Action<T> itemSelected = null)
        {
            _items = items;
            _bind = bind;
            _itemSelected = itemSelected;
        }

        public override int ItemCount => _items.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return RowViewHolder.Inflate(parent, Resource.Layout.listitem_row);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            RowViewHolder row = (RowViewHolder)holder;
            _bind(row, _items[position]);

            // Without a selection delegate, rows get no click handler and no Tag.
            if (_itemSelected != null)
            {
                row.ItemView.Tag = position;
                // Remove then add, so a recycled row holds the handler only once.
                row.ItemView.Click -= ItemClicked;
                row.ItemView.Click += ItemClicked;
            }
        }

        private void ItemClicked(object sender, EventArgs e)
        {
            // The Tag set at bind time is the row's index into the items.
            _itemSelected(_items[(int)((View)sender).Tag]);
        }
    }
}
