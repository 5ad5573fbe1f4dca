/*
 * Builds the cells of the coffee grid. Each cell shows its item's icon on an image button with the
 * item's name below it. Tapping the button runs the item's command with the item's parameter. The
 * items are copied into a list once, so later changes to the source sequence do not reach the
 * grid.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;

namespace SyroRex.Droid
{
    /// <summary>
    /// Adapter of the coffee grid: icon and name of each item; a tap on the icon runs the item's command.
    /// </summary>
    public class CoffeeGridAdapter : BaseAdapter<GridItem>
    {
        private readonly List<GridItem> _gridItems;

        public CoffeeGridAdapter(IEnumerable<GridItem> gridItems)
        {
            _gridItems = gridItems.ToList();
        }

        #region BaseAdapter

        public override GridItem this[int position] => _gridItems[position];

        public override int Count => _gridItems.Count;

        /// <summary>
        /// The position serves as the id; the copied list never changes, so the id stays unique.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            GridItem item = _gridItems[position];
            // convertView is not reused: every call inflates a new cell, so the Click handler
            // below is attached to a fresh button only once.
            View view = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.griditem_coffee, parent, false);

            ImageButton image = view.FindViewById<ImageButton>(Resource.Id.GridItemImage);
            image.SetImageResource(item.Icon);
            // With no command nothing happens; the lambda captures the item of this call.
            image.Click += (sender, e) => item.ItemClickedCommand?.Execute(item.Parameter);
            view.FindViewById<TextView>(Resource.Id.GridItemTitle).Text = item.Name;

            return view;
        }

        #endregion
    }
}
