// Stand-in for Mono.Android's adapter views (Android.Widget.BaseAdapter, AdapterView, GridView): after the
// adapter is set or notified, the view lays itself out on the UI thread with one row view per position (GetView),
// kept as its children in adapter order; ItemClick fires for a tapped row.
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IListAdapter
    {
        int Count { get; }

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>
        /// Observers here are plain Actions, while Android's BaseAdapter takes a DataSetObserver.
        /// </summary>
        void RegisterDataSetObserver(Action observer);

        void UnregisterDataSetObserver(Action observer);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged() => Changed?.Invoke();

        public void RegisterDataSetObserver(Action observer) => Changed += observer;

        public void UnregisterDataSetObserver(Action observer) => Changed -= observer;
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    public abstract class AdapterView : ViewGroup
    {
        IListAdapter _adapter;
        bool _layoutPending;

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool HasItemClick => ItemClick != null;

        public IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter?.UnregisterDataSetObserver(RequestRows);
                _adapter = value;
                _adapter?.RegisterDataSetObserver(RequestRows);
                RequestRows();
            }
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
            {
                return false;
            }
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        void RequestRows()
        {
            if (!_layoutPending)
            {
                _layoutPending = true;
                Looper.Main.Post(LayoutRows);
            }
        }

        /// <summary>Makes the row views now (the layout pass).</summary>
        public void LayoutRows()
        {
            _layoutPending = false;
            RemoveAllViews();
            for (var position = 0; _adapter != null && position < _adapter.Count; position++)
            {
                // Each position gets a new view made with a null convertView, even off screen.
                // Android's GridView makes views only for visible positions and passes recycled
                // views for reuse.
                AddView(_adapter.GetView(position, null, this));
            }
        }
    }

    public class GridView : AdapterView
    {
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
