/*
 * Screen that lists the coffee machines known to the BleCoffeeMachineConnector and connects the
 * one tapped. The connector's machines are copied into a local list that backs a RowAdapter, and
 * that list is refreshed on the UI thread whenever the connector raises CoffeeMachinesChanged or
 * ReadyChanged. The scan starts only once the Android permissions check succeeds. A row shows a
 * check mark when its machine is the selected one and the connector is ready; tapping a row
 * selects that machine and goes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Adapters.Communication;
using SyroRex.Droid.Adapters;
using SyroRex.Droid.CoffeeMachineConnector;
using SyroRex.Services.Localization;

namespace SyroRex.Droid
{
    /// <summary>
    /// Scans for the coffee machines of the app's customer, lists them by name and serial number and connects the one
    /// tapped.
    /// </summary>
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CoffeeMachineSelectorActivity : ActivityBase
    {
        /// <summary>
        /// The adapter holds this same list, so Clear and AddRange followed by NotifyDataSetChanged
        /// are enough to redraw the rows.
        /// </summary>
        private readonly List<BleCoffeeMachine> _coffeeMachines = new List<BleCoffeeMachine>();
        private RowAdapter<BleCoffeeMachine> _adapter;

        private TextView InfoTextView => FindViewById<TextView>(Resource.Id.textview_info) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.textview_info));
        private RecyclerView RecyclerView => FindViewById<RecyclerView>(Resource.Id.recyclerview) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.recyclerview));

        /// <summary>
        /// Casts the registered ICoffeeMachineConnector, which throws InvalidCastException if the
        /// platform registered another type.
        /// </summary>
        private static BleCoffeeMachineConnector Connector => (BleCoffeeMachineConnector)Ioc.Default.GetRequiredService<ICoffeeMachineConnector>();

        /// <summary>
        /// async void: the layout, toolbar, adapter and event hookup run before the first await,
        /// and the scan starts only after the permission check returns.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_coffee_machine_selector);
            InitializeToolbar(Localization.GetString(LocalizationKey.App_Home_MeineTordalio), true);

            _adapter = new RowAdapter<BleCoffeeMachine>(_coffeeMachines, Bind, Select);
            RecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            RecyclerView.SetAdapter(_adapter);

            // Both events lead to a refresh, since the check mark depends on readiness as well as
            // on the list.
            Connector.CoffeeMachinesChanged += CoffeeMachinesChanged;
            Connector.ReadyChanged += CoffeeMachinesChanged;

            if (await PermissionChecker.CheckAndroidPermissionsAsync(this))
            {
                Connector.StartScan();
            }

            // Runs whether or not permissions were granted, so the list shows what the connector
            // already has, or the loading text when it has none.
            UpdateCoffeeMachines();
        }

        protected override void OnDestroy()
        {
            // Unsubscribed so the connector's events no longer reach this destroyed activity.
            Connector.CoffeeMachinesChanged -= CoffeeMachinesChanged;
            Connector.ReadyChanged -= CoffeeMachinesChanged;
            base.OnDestroy();
        }

        /// <summary>
        /// No options menu on this screen.
        /// </summary>
        protected override int GetMenuLayout() => -1;

        private void CoffeeMachinesChanged(object sender, EventArgs e)
        {
            // The adapter and text view are changed only on the UI thread, whatever thread raised
            // the event.
            RunOnUiThread(UpdateCoffeeMachines);
        }

        private void UpdateCoffeeMachines()
        {
            _coffeeMachines.Clear();
            _coffeeMachines.AddRange(Connector.CoffeeMachines);
            // The empty string hides the hint once any machine is listed; with none, the loading
            // text shows.
            InfoTextView.Text = _coffeeMachines.Count > 0 ? string.Empty : Localization.GetString(LocalizationKey.App_Loading);
            _adapter.NotifyDataSetChanged();
        }

        private static void Bind(RowViewHolder row, BleCoffeeMachine coffeeMachine)
        {
            row.Title.Text = coffeeMachine.Name;
            row.Subtitle.Text = coffeeMachine.SerialNumber;
            // The check mark appears only for the selected machine while the connector is Ready;
            // selection alone shows nothing.
            row.Value.Text = coffeeMachine.Equals(Connector.Selected) && Connector.Ready ? "\u2713" : string.Empty;
        }

        private void Select(BleCoffeeMachine coffeeMachine)
        {
            // Goes back right away; MainActivity shows the connection state later through
            // ReadyChanged.
            Connector.Select(coffeeMachine);
            Navigation.GoBack();
        }
    }
}
