// Stand-in for AndroidX RecyclerView (Xamarin.AndroidX.RecyclerView): adapters, view holders and layout managers.
// After SetAdapter or a Notify call the list lays itself out on the UI thread: one bound row per adapter position,
// holders kept for reuse by view type. Rows are the list's child views, in adapter order.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        Adapter _adapter;
        LayoutManager _layoutManager;
        bool _layoutPending;
        List<ViewHolder> _rows = new List<ViewHolder>();

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>The bound rows, by adapter position.</summary>
        public IReadOnlyList<ViewHolder> Rows => _rows;

        public Adapter GetAdapter() => _adapter;

        public void SetAdapter(Adapter adapter)
        {
            if (_adapter != null)
            {
                _adapter.Owner = null;
            }
            _adapter = adapter;
            if (adapter != null)
            {
                adapter.Owner = this;
            }
            RequestRows();
        }

        /// <summary>
        /// The manager is only stored and plays no part in layout. AndroidX lays out no rows at all
        /// until a layout manager is set.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) => _layoutManager = layout;

        internal void RequestRows()
        {
            if (!_layoutPending)
            {
                _layoutPending = true;
                Looper.Main.Post(LayoutRows);
            }
        }

        /// <summary>Binds a row for each adapter position now (the layout pass).</summary>
        public void LayoutRows()
        {
            _layoutPending = false;
            var old = _rows;
            _rows = new List<ViewHolder>();
            RemoveAllViews();
            // Every position gets a bound row at once, unlike AndroidX, which binds only the rows
            // on screen.
            for (var position = 0; _adapter != null && position < _adapter.ItemCount; position++)
            {
                var type = _adapter.GetItemViewType(position);
                var holder = old.FirstOrDefault(h => h.ItemViewType == type);
                if (holder != null)
                {
                    old.Remove(holder);
                }
                else
                {
                    holder = _adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                }
                holder.AdapterPosition = position;
                _rows.Add(holder);
                AddView(holder.ItemView);
                _adapter.OnBindViewHolder(holder, position);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal RecyclerView Owner { get; set; }

            public abstract int ItemCount { get; }

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public virtual int GetItemViewType(int position) => 0;

            public void NotifyDataSetChanged() => Owner?.RequestRows();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }

            public int ItemViewType { get; internal set; }

            public int AdapterPosition { get; internal set; } = -1;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }
}
