/*
 * Shows a portrait settings screen that lets the user change the app language and turn the coffee
 * warning on or off, and that displays the app version. OnCreate inflates activity_settings and
 * sets a localized toolbar title, then binds each row to the app settings service. The language
 * row opens a single-choice dialog, and its OK button writes the chosen language back to the
 * service and updates the shown value. The coffee warning switch writes its state to the service
 * on every toggle. Each view property calls FindViewById on every access and throws
 * NotFoundException naming the id when the view is absent, so these properties work only after
 * SetContentView has run.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using SyroRex.Droid.Util;
using SyroRex.Services;
using SyroRex.Services.AppSettings;

namespace SyroRex.Droid
{
    using Resources = Android.Content.Res.Resources;
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    class SettingsActivity : ActivityBase
    {
        LinearLayout LanguageLayout => FindViewById<LinearLayout>(Resource.Id.linearlayout_language)
            ?? throw new Resources.NotFoundException("linearlayout_language");
        TextView LanguageTextView => FindViewById<TextView>(Resource.Id.textview_language)
            ?? throw new Resources.NotFoundException("textview_language");
        TextView LanguageValueTextView => FindViewById<TextView>(Resource.Id.textview_language_value)
            ?? throw new Resources.NotFoundException("textview_language_value");
        /// <summary>
        /// Title, subtitle and switch are looked up inside BooleanView (the coffee_warning view),
        /// not the whole layout, so generic ids like textview_title resolve within that subtree.
        /// </summary>
        TextView CoffeeWarningTitleTextView => BooleanView.FindViewById<TextView>(Resource.Id.textview_title)
            ?? throw new Resources.NotFoundException("textview_title");
        TextView CoffeeWarningSubtitleTextView => BooleanView.FindViewById<TextView>(Resource.Id.textview_subtitle)
            ?? throw new Resources.NotFoundException("textview_subtitle");
        SwitchCompat CoffeeWarningSwitch => BooleanView.FindViewById<SwitchCompat>(Resource.Id.switch_boolean)
            ?? throw new Resources.NotFoundException("switch_boolean");
        View BooleanView => FindViewById<View>(Resource.Id.coffee_warning)
            ?? throw new Resources.NotFoundException("coffee_warning");

        TextView VersionTitleView => FindViewById<TextView>(Resource.Id.textview_version)
            ?? throw new Resources.NotFoundException("textview_version");
        TextView VersionValueTextView => FindViewById<TextView>(Resource.Id.textview_version_value)
            ?? throw new Resources.NotFoundException("textview_version_value");
        LinearLayout VersionLayout => FindViewById<LinearLayout>(Resource.Id.linearlayout_version)
            ?? throw new Resources.NotFoundException("linearlayout_version");

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Must come before InitializeBindings, because every view property resolves against
            // this layout and would throw NotFoundException otherwise.
            SetContentView(Resource.Layout.activity_settings);
            InitializeToolbar(Localization.GetString("App_Nav_Settings"), true);

            InitializeBindings();
        }

        protected override int GetMenuLayout() => -1;
        void InitializeBindings()
        {
            // GetRequiredService throws if the service is not registered in the default container,
            // so OnCreate fails early in that case.
            var appSettings = Ioc.Default.GetRequiredService<IAppSettingsService>();
            var versionService = Ioc.Default.GetRequiredService<IVersionService>();

            VersionValueTextView.Text = versionService.GetVersion();
            // Shows AppLanguage.ToString(), the same text SelectLanguage matches against to
            // preselect the dialog entry.
            LanguageValueTextView.Text = appSettings.AppLanguage.ToString();
            CommandRegister.Create(new RelayCommand(SelectLanguage), LanguageLayout, null);
            LanguageTextView.Text = Localization.GetString("App_Settings_Language");

            CoffeeWarningTitleTextView.Text = Localization.GetString("App_Settings_Warning");
            CoffeeWarningSubtitleTextView.Text = Localization.GetString("App_Settings_WarningDesc");

            // Checked is set before the handler is attached, so this initial assignment does not
            // write back to the settings.
            CoffeeWarningSwitch.Checked = appSettings.ShowCoffeeCupWarning;
            CoffeeWarningSwitch.CheckedChange += (sender, e) =>
            {
                appSettings.ShowCoffeeCupWarning = e.IsChecked;
            };
        }

        void SelectLanguage()
        {
            var appSettings = Ioc.Default.GetRequiredService<IAppSettingsService>();
            // Languages are compared by their ToString text, not by value.
            var currentLanguage = appSettings.AppLanguage.ToString();
            var items = appSettings.AvailableLanguages.Select(x => x.ToString()).ToList();

            // Falls back to 0 when the current language's text is not in the list, which
            // preselects the first entry; for example, with items [A, B, C] and current B the
            // index is 1.
            var selectedLanguageIndex = 0;
            if (items.Contains(currentLanguage))
            {
                selectedLanguageIndex = items.IndexOf(currentLanguage);
            }
            // The dialog callbacks capture this copy, and it starts at the preselected index, so
            // pressing OK without tapping an entry keeps the current language.
            var selectedIndex = selectedLanguageIndex;
            new global::Android.App.AlertDialog.Builder(this)
                ?.SetSingleChoiceItems(items.ToArray(), selectedLanguageIndex, (sender, e) =>
                 {
                     // e.Which is the tapped position within items.
                     selectedIndex = e.Which;
                 })
                ?.SetTitle(Localization.GetString("App_Settings_Language"))
                ?.SetPositiveButton(Localization.GetString("App_Ok"), (sender, e) =>
                {
                    // This mapping relies on items having been built from AvailableLanguages in
                    // the same order, so the list position maps back to the matching language.
                    var selectedLanguage = appSettings.AvailableLanguages.ElementAt(selectedIndex);
                    appSettings.AppLanguage = selectedLanguage;
                    LanguageValueTextView.Text = selectedLanguage.ToString();
                })
                ?.SetNegativeButton(Localization.GetString("App_Cancel"), (sender, e) =>
                {
                })
                ?.Show();
        }
    }
}
