using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CoffeeMachineSimulator;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Adapters.Communication;
using SyroRex.Droid;
using SyroRex.Droid.CoffeeMachineConnector;
using SyroRex.Services.Localization;
using SyroRex.Services.NavigationService;
using Talraro.LanteTia;
using Xunit;

namespace SyroRex.Tests
{
    /// <summary>
    /// The app as the phone starts it: MainApplication once per run (its storage in a folder of its own), then the
    /// launcher activity, on the Android stand-in; the calling thread runs the UI. Every test reaches the services
    /// through it, as the app registers them.
    /// </summary>
    internal static class AppHost
    {
        private static readonly object StartLock = new object();

        public static readonly List<Exception> Errors = new List<Exception>();

        public static string DataFolder { get; private set; }

        public static BleCoffeeMachineConnector Connector => (BleCoffeeMachineConnector)Ioc.Default.GetRequiredService<ICoffeeMachineConnector>();

        /// <summary>Starts the app once per run; with <paramref name="openHome"/> the launcher activity too.</summary>
        public static void Start(bool openHome = true)
        {
            lock (StartLock)
            {
                Looper.PrepareMainLooper();
                Looper.UnhandledException = e => Errors.Add(e);

                // the library's frame tasks wait on pool threads, and a queued continuation may wait there up to a
                // second: the UI is not idle while such work is queued
                Looper.Busy = () => ThreadPool.PendingWorkItemCount > 0;
                if (DataFolder == null)
                {
                    DataFolder = Directory.CreateTempSubdirectory("syrorex-app-").FullName;
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataFolder);
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
                    Application.Start(new MainApplication(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer));
                }

                // the app's customer key, as at its start: the library takes a key only within a minute of a salt,
                // and a test may have set another one
                _ = KeyManager.Salt;
                KeyManager.SetCustomerKey(BleCoffeeMachineConnector.CustomerKey);

                if (openHome)
                {
                    Application.Context.StartActivity(new Intent(Application.Context, typeof(MainActivity)).AddFlags(ActivityFlags.NewTask));
                    RunUi();
                }
            }
        }

        /// <summary>Lets the UI thread work until it is quiet.</summary>
        public static void RunUi(int maxSeconds = 10)
        {
            Looper.MainLooper.RunUntilIdle(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(maxSeconds));
        }

        /// <summary>Waits for the condition; on the UI thread it runs the UI's work meanwhile.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 15)
        {
            if (Looper.MainLooper?.IsCurrentThread != true)
            {
                return SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(seconds));
            }

            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }

                Looper.MainLooper.RunPending(TimeSpan.FromMilliseconds(20));
            }

            return true;
        }

        /// <summary>Runs the UI thread's work until the task is done (the app's continuations run there).</summary>
        public static T Pump<T>(Task<T> task)
        {
            while (!task.IsCompleted)
            {
                Looper.MainLooper.RunPending(TimeSpan.FromMilliseconds(20));
            }

            return task.Result;
        }

        /// <summary>Starts the app and a simulated machine of the app's customer, and connects it.</summary>
        public static SimulatedCoffeeMachine Connect(string serialNumber)
        {
            Start();
            var machine = StartMachine(serialNumber);
            Connector.Select(Scan(Connector, serialNumber));
            Assert.True(WaitFor(() => Connector.Ready && Connector.SelectedCoffeeMachine?.SerialNumber == serialNumber));
            return machine;
        }

        /// <summary>Puts a simulated machine of the app's customer (or of another one) in radio range.</summary>
        public static SimulatedCoffeeMachine StartMachine(string serialNumber, ushort customerId = BleCoffeeMachineConnector.CustomerId)
        {
            var machine = new SimulatedCoffeeMachine(serialNumber, customerId, BleCoffeeMachineConnector.CustomerKey);
            machine.Start();
            return machine;
        }

        /// <summary>The app's text of a key in the current language.</summary>
        public static string Text(string key)
        {
            return Ioc.Default.GetRequiredService<ILocalizationService>().GetString(key);
        }

        /// <summary>Opens the screen of a navigation key and waits until its progress overlay is gone.</summary>
        public static Activity Open(string view)
        {
            Ioc.Default.GetRequiredService<INavigationService>().NavigateTo(view);
            RunUi();
            Assert.True(WaitFor(() => !AndroidHUD.AndHUD.Shared.IsShowing));
            return ActivityStack.Top;
        }

        /// <summary>The grid item of that name on the screen, or null.</summary>
        public static View Item(Activity screen, string name)
        {
            return screen.FindViewById<GridView>(Resource.Id.gridview)?.Children
                .FirstOrDefault(v => v.FindViewById<TextView>(Resource.Id.GridItemTitle)?.Text == name);
        }

        /// <summary>Taps the grid item of that name (once listed) and returns the screen in front after it.</summary>
        public static Activity TapItem(Activity screen, string name)
        {
            View item = null;
            Assert.True(WaitFor(() => (item = Item(screen, name)) != null), name);
            item.FindViewById<ImageButton>(Resource.Id.GridItemImage).PerformClick();
            RunUi();
            return ActivityStack.Top;
        }

        /// <summary>The row of the screen's list whose title is that text.</summary>
        public static View Row(Activity screen, int list, string title)
        {
            return screen.FindViewById<RecyclerView>(list).Children
                .First(v => v.FindViewById<TextView>(Resource.Id.textview_title)?.Text == title);
        }

        /// <summary>The dialog on top, once the app shows one.</summary>
        public static AlertDialog TopDialog()
        {
            WaitFor(() => Dialog.Showing.Count > 0, 3);
            return Assert.IsAssignableFrom<AlertDialog>(Dialog.Showing.LastOrDefault());
        }

        public static BleCoffeeMachine Scan(BleCoffeeMachineConnector connector, string serialNumber)
        {
            connector.StartScan();
            BleCoffeeMachine found = null;
            WaitFor(() => (found = connector.CoffeeMachines.FirstOrDefault(m => m.Name?.Contains(serialNumber) == true || m.SerialNumber == serialNumber)) != null, 5);
            return found;
        }
    }
}
