/*
 * Binds a list of GridItem tiles to a RecyclerView. Each tile shows an icon and a title and runs
 * its own RelayCommand with its own parameter when tapped. During binding the adapter stores each
 * item's position in the clickable view's Tag, and one shared click handler reads it back to find
 * the item. GridItemType decides whether the frame or the image button takes taps.
 * ColorTransformer maps a recipe colour to a color resource, and CustomTextView changes how a
 * one-line limit is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using CommunityToolkit.Mvvm.Input;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Droid
{
    /// <summary>
    /// Enum for common purposes on grid item
    /// </summary>
    public enum GridItemType
    {
        SpecialOption,
        ExtraOption,
    }

    /// <summary>
    /// Basic type of item in grid
    /// </summary>
    public class GridItem
    {
        public int Icon { get; set; }

        public string Name { get; set; }

        public RelayCommand<object> ItemClickedCommand { get; set; }

        public object Parameter { get; set; }

        public GridItem(int icon, string name, RelayCommand<object> itemClickedCommand, object parameter)
        {
            Icon = icon;
            Name = name;
            ItemClickedCommand = itemClickedCommand;
            Parameter = parameter;
        }

        /// <summary>
        /// Wraps a plain delegate in a RelayCommand, so both constructors produce items of the same
        /// shape.
        /// </summary>
        public GridItem(int icon, string name, Action<object> itemClicked, object parameter)
            : this(icon, name, new RelayCommand<object>(itemClicked), parameter)
        {
        }
    }

    public class CustomTextView : TextView
    {
        /// <summary>
        /// Declared with new, so it hides rather than overrides: only code holding a CustomTextView
        /// reference reaches this setter, not code typed as TextView.
        /// </summary>
        public new int MaxLines 
        { 
            get { return base.MaxLines; } 
            set 
            {
                // Values of 1 or less go to SetLines(1), which sets both the minimum and the
                // maximum line count, so 0 or -3 still shows exactly one line.
                if (value <= 1)
                {
                    base.SetLines(1);
                }
                else
                {
                    base.MaxLines = value;
                }
            }
        }


        public CustomTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CustomTextView(Context context) : this(context, null) { }
    }

    public class GridAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Casting the application context assumes it is a MainApplication; any other type would
        /// throw InvalidCastException.
        /// </summary>
        MainApplication MainApplication => (MainApplication)Application.Context;

        private Context Context;
        private Color RecipeColor;

        public List<GridItem> GridItems;
        GridItemType GridItemType;

        #region Inheritance

        public override int ItemCount => GridItems.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = GridItems[position];

            //get item clicked event
            var itemClickedCommand = item.ItemClickedCommand;

            //set views
            var viewHolder = holder as GridViewHolder;
            var frame = viewHolder.Frame;
            var button = viewHolder.Button;
            var title = viewHolder.Title;

            //set text and icon
            title.Text = item.Name;
            button.SetImageResource(item.Icon);

            //set click event
            button.Tag = position;
            frame.Tag = position;
            // Holders are recycled, so the handler is removed first. Without this, a rebound view
            // would collect several handlers and run the command more than once per tap.
            button.Click -= GridItemClicked;
            frame.Click -= GridItemClicked;
            // Both defined GridItemType values wire the frame; the button branch runs only for a
            // value outside the enum.
            switch (GridItemType)
            {
                case GridItemType.ExtraOption:
                case GridItemType.SpecialOption:
                    frame.Click += GridItemClicked;
                    break;
                default:
                    button.Click += GridItemClicked;
                    break;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the view itself. The parent is
            // still passed so its layout parameters apply.
            var itemView = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.griditem_coffee, parent, false);
            var LinearLayoutGrid = itemView.FindViewById<LinearLayout>(Resource.Id.LinearLayoutGrid);

            LinearLayoutGrid.ScaleX = 1;
            LinearLayoutGrid.ScaleY = 1;

            return new GridViewHolder(itemView);
        }
        #endregion

        public GridAdapter(Context ctx, IEnumerable<GridItem> gridItems, GridItemType gridItemType, ItemColour recipeColour)
        {
            Context = ctx;
            GridItemType = gridItemType;

            // ToList copies the items, so later changes to the caller's sequence do not reach the
            // adapter. The colour id from ColorTransformer is then resolved against the app theme.
            GridItems = gridItems.ToList();
            RecipeColor = MainApplication.Resources.GetColor(ColorTransformer.Transform(recipeColour), MainApplication.Theme);
        }

        private void GridItemClicked(object sender, EventArgs e)
        {
            var v = sender as View;
            // Reads back the position stored in OnBindViewHolder, then runs that item's command
            // with its Parameter.
            var pos = (int)v.Tag;
            var item = GridItems[pos];

            item.ItemClickedCommand.Execute(item.Parameter);
        }

        #region Implementations
        public class GridViewHolder : RecyclerView.ViewHolder
        {
            /// <summary>
            /// Looks up the three child views once per inflated view, so binding does not search
            /// for them again.
            /// </summary>
            public GridViewHolder(View itemView) : base(itemView)
            {
                Frame = itemView.FindViewById<FrameLayout>(Resource.Id.FrameLayout);
                Button = itemView.FindViewById<ImageButton>(Resource.Id.GridItemImage);
                Title = itemView.FindViewById<TextView>(Resource.Id.GridItemTitle);
            }

            public FrameLayout Frame { get; set; }

            public ImageButton Button { get; set; }
            public TextView Title { get; set; }
        }
        #endregion
    }

    /// <summary>
    /// Helper class for transforming coffee item to current color
    /// </summary>
    public class ColorTransformer
    {
        /// <summary>
        /// Transform coffee color to ressource int
        /// </summary>
        /// <param name="itemColour">coffee item color</param>
        /// <returns>int resource color</returns>
        public static int Transform(ItemColour itemColour)
        {
            // Any value not listed falls back to coffee_purple, the same as Purple; Orange, for
            // example, maps to coffee_orange.
            switch (itemColour)
            {
                case ItemColour.Black:
                    return Resource.Color.coffee_black;
                case ItemColour.Blue:
                    return Resource.Color.coffee_blue;
                case ItemColour.Red:
                    return Resource.Color.coffee_red;
                case ItemColour.Green:
                    return Resource.Color.coffee_green;
                case ItemColour.Yellow:
                    return Resource.Color.coffee_yellow;
                case ItemColour.Orange:
                    return Resource.Color.coffee_orange;
                case ItemColour.Purple:
                    return Resource.Color.coffee_purple;
                default:
                    return Resource.Color.coffee_purple;
            }

        }
    }
}
