/*
 * Shows machine statistics: per-recipe counts in one list, visible maintenance items in a second,
 * and the serial number under localized headings. OnCreate sets the layout and toolbar and starts
 * an async load that covers the screen with a progress overlay. The load fetches one statistics
 * object from the Ioc-registered service, fills both RecyclerViews and the text views, then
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
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Model.CoffeeMachine;
using SyroRex.Services.CoffeeMachineStatistics;
using AndroidX.RecyclerView.Widget;
using LinearLayoutManager = AndroidX.RecyclerView.Widget.LinearLayoutManager;

namespace SyroRex.Droid
{
    using Resources = Android.Content.Res.Resources;
    /// <summary>
    /// NoHistory keeps this activity out of the back stack, so leaving it finishes it and coming
    /// back reloads the statistics.
    /// </summary>
    [Activity(Theme = "@style/MyTheme", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class CoffeeMachineStatisticsActivity : ActivityBase
    {
        /// <summary>
        /// Each view property calls FindViewById on every access and throws NotFoundException when
        /// the id is missing from the loaded layout.
        /// </summary>
        private RecyclerView RecipeItemStatisticsRecyclerView => FindViewById<RecyclerView>(Resource.Id.recyclerview_recipeitem_statistics) ?? throw new Resources.NotFoundException(nameof(Resource.Id.recyclerview_recipeitem_statistics));

        private RecyclerView MaintenanceRecyclerView => FindViewById<RecyclerView>(Resource.Id.recyclerview_maintenance) ?? throw new Resources.NotFoundException(nameof(Resource.Id.recyclerview_maintenance));

        private TextView SerialNumberTextView => FindViewById<TextView>(Resource.Id.textview_serialnumber) ?? throw new Resources.NotFoundException(nameof(Resource.Id.textview_serialnumber));

        /// <summary>
        /// Bound to the key_value_title id; it receives the localized beverages heading below, not
        /// a count.
        /// </summary>
        private TextView NumberOfBeveragesTextView => FindViewById<TextView>(Resource.Id.key_value_title) ?? throw new Resources.NotFoundException(nameof(Resource.Id.key_value_title));

        private TextView SerialNumberTitleTextView => FindViewById<TextView>(Resource.Id.textview_serialnumberTitle) ?? throw new Resources.NotFoundException(nameof(Resource.Id.textview_serialnumberTitle));

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_coffee_machine_statistics);

            InitializeToolbar(Localization.GetString("App_Nav_Statistics"));
            InitializeBindings();
        }

        protected override int GetMenuLayout()
        {
            return -1;
        }

        private async void InitializeBindings()
        {
            AndHUD.Shared.Show(this, maskType: MaskType.Clear);

            CoffeeMachineStatistics coffeeMachineStatistics = 
                await Ioc.Default.GetRequiredService<ICoffeeMachineStatisticsService>().GetCoffeeMachineStatistics();

            RecipeStatisticsAdapter recipeStatisticsAdapter = new(coffeeMachineStatistics.RecipeStatistic);

            RecipeItemStatisticsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            RecipeItemStatisticsRecyclerView.SetAdapter(recipeStatisticsAdapter);

            // Only items with IsHidden false reach the adapter, in their original order; for
            // example, three items with the second hidden yield a two-item list of the first and
            // third.
            List<Model.CoffeeMachine.MaintenanceItem> visibleMaintenanceItems = new();

            foreach (Model.CoffeeMachine.MaintenanceItem maintenanceItem in coffeeMachineStatistics.MaintenanceItems)
            {
                if (!maintenanceItem.IsHidden)
                {
                    visibleMaintenanceItems.Add(maintenanceItem);
                }
            }

            MaintenanceItemStatisticsAdapter maintenanceItemAdapter = new(visibleMaintenanceItems);

            MaintenanceRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            MaintenanceRecyclerView.SetAdapter(maintenanceItemAdapter);

            // Headings are set only after the statistics load, so they are blank while the overlay
            // shows.
            NumberOfBeveragesTextView.Text = Localization.GetString("App_Statistic_TitleBezuege");
            SerialNumberTitleTextView.Text = Localization.GetString("App_Statistic_TitelSeriennummer"); 
            // The serial number is copied straight from the service result with no formatting.
            SerialNumberTextView.Text = coffeeMachineStatistics.SerialNumber;

            AndHUD.Shared.Dismiss(this);
        }
    }
}
