using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace SyroRex.Droid.Adapters
{
    /// <summary>
    /// View holder of a list row (title, subtitle, value; the views a row layout lacks are null).
    /// </summary>
    public class RowViewHolder : RecyclerView.ViewHolder
    {
        public RowViewHolder(View itemView) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.textview_title);
            Subtitle = itemView.FindViewById<TextView>(Resource.Id.textview_subtitle);
            Value = itemView.FindViewById<TextView>(Resource.Id.textview_value);
        }

        public TextView Title { get; }

        public TextView Subtitle { get; }

        public TextView Value { get; }

        public static RowViewHolder Inflate(ViewGroup parent, int layout)
        {
            return new RowViewHolder(LayoutInflater.FromContext(parent.Context).Inflate(layout, parent, false));
        }
    }
}
