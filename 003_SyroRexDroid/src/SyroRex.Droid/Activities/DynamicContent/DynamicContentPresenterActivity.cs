/*
 * Shows one content item's text, taken from the navigation parameter, in a text view behind a
 * loading HUD.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidHUD;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Model.DynamicContent;
using SyroRex.Services.DynamicContentService;

namespace SyroRex.Droid.Activities.DynamicContent
{
    /// <summary>
    /// Shows the page of a content item, from the assets or from the web.
    /// </summary>
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DynamicContentPresenterActivity : ActivityBase
    {
        private TextView ContentTextView => FindViewById<TextView>(Resource.Id.textview_content) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.textview_content));

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_dynamic_content_presenter);

            DynamicContentItem item = Navigation.GetAndRemoveParameter<DynamicContentItem>(Intent);
            // The item's Title is a localization key, not display text.
            InitializeToolbar(Localization.GetString(item.Title), true);

            // The clear-mask HUD blocks input while content loads; for a web item that is a
            // network fetch with a cache fallback.
            AndHUD.Shared.Show(this, maskType: MaskType.Clear);
            // LoadContent returns null when the web fetch fails and no cached file exists, which
            // shows here as empty text.
            ContentTextView.Text = await Ioc.Default.GetRequiredService<DynamicContentService>().LoadContent(item) ?? string.Empty;
            AndHUD.Shared.Dismiss(this);
        }

        protected override int GetMenuLayout() => -1;
    }
}
