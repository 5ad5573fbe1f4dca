/*
 * Shows a Xamarin.Forms view as a native Android screen. After the base setup it loads the
 * browser-view layout and titles the toolbar with localized text. It then turns the Forms view
 * into a support fragment and places it in the layout's browserView container.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms.Platform.Android;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SyroRex.Droid
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AromaPreSelectActivity : ActivityBase
    {
        private Fragment _aromaPreSelectView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_browserview);
            
            InitializeToolbar(Localization.GetString("App_AromaPreSelect_PageTitle"));
            
            if (_aromaPreSelectView == null)
            {
                _aromaPreSelectView = new Views.AromaPreSelectView().CreateSupportFragment(this);
            }

            // Replace removes whatever fragment already sits in browserView, so the container
            // holds only this one.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.browserView, _aromaPreSelectView)
                .Commit();
        }

        protected override int GetMenuLayout()
        {
            return -1;
        }
    }
}
