/*
 * Android base activity for the app's screens. On create and on resume it records itself as
 * AndroidNavigationService.CurrentActivity, so navigation starts from the visible screen.
 * Localization and navigation are resolved from Ioc.Default on each use. It inflates an options
 * menu with a localized settings entry unless a subclass returns -1, handles the up arrow and
 * settings taps, and disposes registered command bindings when destroyed.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using SyroRex.Services.NavigationService;

namespace SyroRex.Droid
{
    /// <summary>
    /// Base of the app's activities: toolbar, options menu, localization, navigation and the commands bound to views.
    /// </summary>
    public abstract class ActivityBase : AppCompatActivity
    {
        private readonly List<IDisposable> _commands = new List<IDisposable>();

        #region Properties

        /// <summary>
        /// Resolved anew on every access, so Ioc.Default must already be configured by
        /// FormsIocManagerBase.Start before the first use.
        /// </summary>
        protected ILocalizationService Localization => Ioc.Default.GetRequiredService<ILocalizationService>();

        protected INavigationService Navigation => Ioc.Default.GetRequiredService<INavigationService>();

        #endregion

        #region Lifecycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AndroidNavigationService.CurrentActivity = this;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Set again on resume so that, after returning from another activity, navigation
            // starts from this one.
            AndroidNavigationService.CurrentActivity = this;
        }

        protected override void OnDestroy()
        {
            // Disposed before base.OnDestroy so view command bindings end with the activity; the
            // list is then cleared so it holds no disposed commands.
            foreach (IDisposable command in _commands)
            {
                command.Dispose();
            }

            _commands.Clear();
            base.OnDestroy();
        }

        #endregion

        #region Toolbar and menu

        protected void InitializeToolbar(string title, bool showBackNav = false)
        {
            Title = title;
            // The null-conditional call means an activity without an action bar just gets its
            // title.
            SupportActionBar?.SetDisplayHomeAsUpEnabled(showBackNav);
        }

        /// <summary>
        /// The options menu of the activity, -1 for none.
        /// </summary>
        protected virtual int GetMenuLayout() => Resource.Menu.menu_main;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // -1 means this activity has no menu of its own, so the base class's handling is used
            // instead.
            if (GetMenuLayout() == -1)
            {
                return base.OnCreateOptionsMenu(menu);
            }

            MenuInflater.Inflate(GetMenuLayout(), menu);
            // The ?. lets a subclass's menu lack the settings item; the title comes from the
            // string key App_Nav_Settings.
            menu.FindItem(Resource.Id.menu_settings)?.SetTitle(Localization.GetString("App_Nav_Settings"));
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow, shown when InitializeToolbar gets showBackNav true, goes back through
            // the navigation service rather than the activity's own back handling.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Navigation.GoBack();
                return true;
            }

            if (item.ItemId == Resource.Id.menu_settings)
            {
                Navigation.NavigateTo(NavigationViews.Settings);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        #endregion

        /// <summary>
        /// Keeps a command bound to a view (see <see cref="Util.CommandRegister"/>) until the activity is destroyed.
        /// </summary>
        protected void AddCommand(IDisposable command)
        {
            // Only kept here; OnDestroy disposes it.
            _commands.Add(command);
        }
    }
}
