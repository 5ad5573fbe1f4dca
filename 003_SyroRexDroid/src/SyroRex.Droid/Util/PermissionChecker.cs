/*
 * Makes sure the Bluetooth permissions are granted before the app uses the coffee machine. Below
 * Android 6 (M) it returns true, because those versions grant permissions at install. From Android
 * 6 it checks BlePermissions, and if they are not granted it shows a dialog, requests them on OK
 * and checks again. The answer is true only when that last check reports Granted.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using Xamarin.Essentials;

namespace SyroRex.Droid
{
    internal static class PermissionChecker
    {
        public static async Task<bool> CheckAndroidPermissionsAsync(Context context)
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                return true;
            }

            PermissionStatus permissionStatus;

            try
            {
                permissionStatus = await Permissions.CheckStatusAsync<BlePermissions>();
            }
            catch 
            {
                // A failing first check counts as Unknown, so the user gets the dialog instead of
                // an exception.
                permissionStatus = PermissionStatus.Unknown;
            }


            if (permissionStatus == PermissionStatus.Granted)
            {
                return true;
            }

            //Request for, and wait for the user's answer
            await GetLocationPermission(context);
            //get new permision state
            permissionStatus = await Permissions.CheckStatusAsync<BlePermissions>();

            return permissionStatus == PermissionStatus.Granted;
        }


        /// <summary>
        /// The returned task completes when a button is pressed: after RequestAsync finishes for
        /// OK, or at once for Cancel. Its bool is not read, because the caller checks the status
        /// again instead.
        /// </summary>
        private static Task GetLocationPermission(Context context)
        {
            ILocalizationService localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();
            // TrySetResult, unlike SetResult, does not throw if a second answer arrives after the
            // first.
            var answered = new TaskCompletionSource<bool>();

            // The context has to be an activity; an AlertDialog shown on the application context
            // fails on Android.
            new AlertDialog.Builder(context)
                ?.SetTitle(localizationService.GetString("App_CoffeemachineMessage_Permission"))
                ?.SetMessage(localizationService.GetString("App_CoffeemachineMessage_Permission_FineLocation"))
                ?.SetNeutralButton(localizationService.GetString("App_Ok"),
                    async (sender, args) => { await Permissions.RequestAsync<BlePermissions>(); answered.TrySetResult(true); })
                ?.SetNegativeButton(localizationService.GetString("App_Cancel"),
                    delegate(object dialog, DialogClickEventArgs args) { ((AlertDialog) dialog).Dispose(); answered.TrySetResult(false); })?.Show();
            return answered.Task;
        }
    }

    internal class BlePermissions : Permissions.BasePlatformPermission
    {
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions
        {
            get
            {
                // Android 12 (S) replaced the Bluetooth, BluetoothAdmin and location permissions
                // for scanning and connecting with BluetoothScan and BluetoothConnect, so the set
                // is chosen by the running SDK level.
                if (Build.VERSION.SdkInt < BuildVersionCodes.S)
                {
                    return new List<(string androidPermission, bool isRuntime)>
                    {
                        (Manifest.Permission.Bluetooth, true),
                        (Manifest.Permission.BluetoothAdmin, true),
                        (Manifest.Permission.AccessFineLocation, true)
                    }.ToArray();
                }

                return new List<(string androidPermission, bool isRuntime)>
                {
                    (Manifest.Permission.BluetoothScan, true),
                    (Manifest.Permission.BluetoothConnect, true)
                }.ToArray();
            }
        }
    }
}
