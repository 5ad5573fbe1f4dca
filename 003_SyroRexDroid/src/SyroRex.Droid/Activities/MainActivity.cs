/*
 * Launcher screen: it shows the headline, the connected machine and five buttons that open the
 * machine selector, coffee making, the coffee world and service tables, and the aroma
 * pre-selection. OnCreate initializes Xamarin.Forms while IocManager.IsInitialized is false, and
 * binds each button to a RelayCommand through CommandRegister; ActivityBase keeps each binding
 * until the activity is destroyed. OnResume reads every text again, and when the
 * BleCoffeeMachineConnector raises ReadyChanged the machine line is redrawn on the UI thread.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using SyroRex.Adapters.Communication;
using SyroRex.Droid.CoffeeMachineConnector;
using SyroRex.Droid.Util;
using SyroRex.Services.Localization;

namespace SyroRex.Droid
{
    /// <summary>
    /// The home screen: the connected coffee machine and the entries of the app.
    /// </summary>
    [Activity(Label = "SyroRex", MainLauncher = true, Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : ActivityBase
    {
        /// <summary>
        /// Asset file names passed as the navigation parameter to DynamicContentTableActivity,
        /// which loads its table from them.
        /// </summary>
        public const string CoffeeWorldContent = "coffeeworld.json";
        public const string ServiceContent = "service.json";

        private TextView HeadlineTextView => FindViewById<TextView>(Resource.Id.textview_headline) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.textview_headline));
        private TextView MachineTextView => FindViewById<TextView>(Resource.Id.textview_machine) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.textview_machine));
        private Button MyMachineButton => FindViewById<Button>(Resource.Id.button_my_machine) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.button_my_machine));
        private Button MakeCoffeeButton => FindViewById<Button>(Resource.Id.button_make_coffee) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.button_make_coffee));
        private Button CoffeeWorldButton => FindViewById<Button>(Resource.Id.button_coffee_world) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.button_coffee_world));
        private Button AromaPreSelectButton => FindViewById<Button>(Resource.Id.button_aroma_preselect) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.button_aroma_preselect));
        private Button ServiceButton => FindViewById<Button>(Resource.Id.button_service) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.button_service));

        /// <summary>
        /// Resolved on each access; only the BleCoffeeMachineConnector subtype raises ReadyChanged
        /// and exposes Selected.
        /// </summary>
        private static ICoffeeMachineConnector Connector => Ioc.Default.GetRequiredService<ICoffeeMachineConnector>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);

            // the Forms page of the aroma pre-selection is hosted in a fragment
            if (!IocManager.IsInitialized)
            {
                // Guarded by the flag, which is set right after, so a recreated main activity does
                // not initialize Forms again.
                Xamarin.Forms.Forms.Init(this, savedInstanceState);
                IocManager.IsInitialized = true;
            }

            // Each binding returns an IDisposable that AddCommand keeps until OnDestroy disposes
            // it.
            AddCommand(CommandRegister.Create(new RelayCommand(() => Navigation.NavigateTo(NavigationViews.CoffeeMachineSelector)), MyMachineButton));
            AddCommand(CommandRegister.Create(new RelayCommand(() => Navigation.NavigateTo(NavigationViews.MakeCoffees)), MakeCoffeeButton));
            AddCommand(CommandRegister.Create(new RelayCommand(() => Navigation.NavigateTo(NavigationViews.DynamicContentTable, CoffeeWorldContent)), CoffeeWorldButton));
            AddCommand(CommandRegister.Create(new RelayCommand(() => Navigation.NavigateTo(NavigationViews.AromaPreSelect)), AromaPreSelectButton));
            AddCommand(CommandRegister.Create(new RelayCommand(() => Navigation.NavigateTo(NavigationViews.DynamicContentTable, ServiceContent)), ServiceButton));

            // With another connector type there is no subscription, and the machine line then
            // changes only on resume.
            if (Connector is BleCoffeeMachineConnector connector)
            {
                connector.ReadyChanged += ConnectorReadyChanged;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // texts again: the language may have changed in the settings
            InitializeToolbar(Localization.GetString(LocalizationKey.App_Home_Headline));
            HeadlineTextView.Text = Localization.GetString(LocalizationKey.App_Home_Headline);
            MyMachineButton.Text = Localization.GetString(LocalizationKey.App_Home_MeineTordalio);
            MakeCoffeeButton.Text = Localization.GetString(LocalizationKey.App_Home_KaffeeBeziehen);
            CoffeeWorldButton.Text = Localization.GetString(LocalizationKey.App_Home_Kaffeewelt);
            AromaPreSelectButton.Text = Localization.GetString(LocalizationKey.App_Home_AromaPreSelect);
            ServiceButton.Text = Localization.GetString(LocalizationKey.App_Home_Service);
            // Called on every resume, so the machine line is current after returning from the
            // selector.
            UpdateMachine();
        }

        protected override void OnDestroy()
        {
            if (Connector is BleCoffeeMachineConnector connector)
            {
                // Unsubscribed so the connector's event no longer calls into this destroyed
                // activity.
                connector.ReadyChanged -= ConnectorReadyChanged;
            }

            base.OnDestroy();
        }

        private void ConnectorReadyChanged(object sender, EventArgs e)
        {
            // UpdateMachine changes a view, so it runs on the UI thread whatever thread raised the
            // event.
            RunOnUiThread(UpdateMachine);
        }

        /// <summary>
        /// Shows the connected machine, or that the chosen one is being connected.
        /// </summary>
        private void UpdateMachine()
        {
            BleCoffeeMachineConnector connector = Connector as BleCoffeeMachineConnector;

            // Ready comes from the interface, while the name and the selection come from the
            // BleCoffeeMachineConnector subtype.
            if (Connector.Ready)
            {
                string name = connector?.Selected?.Name ?? string.Empty;
                string serialNumber = Connector.SelectedCoffeeMachine.SerialNumber;
                // Avoids showing the serial number twice: name "Machine 123" with serial "123"
                // stays as it is, name "Machine" becomes "Machine 123", and an empty name gives "
                // 123", which Trim turns into "123".
                MachineTextView.Text = name.Contains(serialNumber) ? name : $"{name} {serialNumber}".Trim();
            }
            else
            {
                // Not ready but with a machine chosen means it is connecting, so the loading text
                // shows; with nothing chosen the line stays blank.
                MachineTextView.Text = connector?.Selected != null ? Localization.GetString(LocalizationKey.App_Loading) : string.Empty;
            }
        }
    }
}
