/*
 * Shows the coffee machine's settings as a vertical list. OnCreate sets the layout and the
 * localized toolbar title, then starts loading. Loading shows a progress overlay, reads the
 * settings through the service registered in the Ioc container, binds them to a RecyclerView and
 * removes the overlay.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.RecyclerView.Widget;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Model.CoffeeMachineSettings;
using SyroRex.Services.CoffeeMachineSettings;

namespace SyroRex.Droid
{
    using Resources = Android.Content.Res.Resources;
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CoffeeMachineSettingsActivity : ActivityBase
    {

        /// <summary>
        /// Looked up on every access; throws NotFoundException if the current layout has no
        /// recyclerview id.
        /// </summary>
        private RecyclerView RecyclerView => FindViewById<RecyclerView>(Resource.Id.recyclerview) ?? throw new Resources.NotFoundException(nameof(Resource.Id.recyclerview));

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_coffee_machine_settings);

            InitializeToolbar(Localization.GetString("App_Nav_MachineSettings"));
            // InitializeBindings is async void, so OnCreate returns before the settings arrive and
            // the list stays empty until then.
            InitializeBindings();
        }

        protected override int GetMenuLayout()
        {
            return -1;
        }

        private async void InitializeBindings()
        {
            AndHUD.Shared.Show(this, maskType: MaskType.Clear);
            List<CoffeeMachineSetting> settings =
            await Ioc.Default.GetRequiredService<ICoffeeMachineSettingsService>().ReadSettings();

            CoffeeMachineSettingsAdapter settingsAdapter = new(settings);

            RecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            RecyclerView.SetAdapter(settingsAdapter);

            AndHUD.Shared.Dismiss(this);
        }
    }
}
