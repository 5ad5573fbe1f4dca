using Android.OS;
using Android.Widget;

namespace SyroRex.Droid
{
    /// <summary>
    /// A grid of coffees (recipes, MyCoffees, icons); a tap runs the item's command.
    /// </summary>
    public abstract class CoffeesActivity : ActivityBase
    {
        private bool _isBound;

        protected GridView GridView => FindViewById<GridView>(Resource.Id.gridview)
            ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.gridview));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_coffees);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // bound once the activity has read its parameters in OnCreate
            if (!_isBound)
            {
                _isBound = true;
                InitializeBindings();
            }
        }

        internal abstract void InitializeBindings();

        /// <summary>
        /// Loads the grid's items again.
        /// </summary>
        protected void Refresh()
        {
            InitializeBindings();
        }
    }
}
