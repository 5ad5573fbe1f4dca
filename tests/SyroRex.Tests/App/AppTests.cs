using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using CoffeeMachineSimulator;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Adapters.Communication;
using SyroRex.Droid;
using SyroRex.Droid.CoffeeMachineConnector;
using Talraro.LanteTia;
using Xunit;

namespace SyroRex.Tests.App
{
    /// <summary>
    /// The app started as the phone starts it: MainApplication, then the launcher activity, on the Android stand-in.
    /// </summary>
    [Collection("App")]
    public class AppTests
    {
        private const short WaterHardness = 102;
        private static readonly object StartLock = new object();
        private static string _dataFolder;
        private static readonly System.Collections.Generic.List<Exception> Errors = new System.Collections.Generic.List<Exception>();

        private static BleCoffeeMachineConnector Connector => (BleCoffeeMachineConnector)Ioc.Default.GetRequiredService<ICoffeeMachineConnector>();

        /// <summary>Starts the app once per run, its storage in a folder of its own; the calling thread runs the UI.</summary>
        private static void StartApp()
        {
            lock (StartLock)
            {
                Looper.PrepareMainLooper();
                Looper.UnhandledException = e => Errors.Add(e);
                if (_dataFolder == null)
                {
                    _dataFolder = Directory.CreateTempSubdirectory("syrorex-app-").FullName;
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _dataFolder);
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataFolder);
                    Application.Start(new MainApplication(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer));
                }

                Application.Context.StartActivity(new Intent(Application.Context, typeof(MainActivity)).AddFlags(ActivityFlags.NewTask));
                Looper.MainLooper.RunUntilIdle(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(10));
            }
        }

        private static bool WaitFor(Func<bool> condition, int seconds = 15)
        {
            return SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(seconds));
        }

        private static BleCoffeeMachine Scan(BleCoffeeMachineConnector connector, string serialNumber)
        {
            connector.StartScan();
            BleCoffeeMachine found = null;
            WaitFor(() => (found = connector.CoffeeMachines.FirstOrDefault(m => m.Name?.Contains(serialNumber) == true || m.SerialNumber == serialNumber)) != null, 5);
            return found;
        }

        [Fact]
        public void HomeShowsItsEntriesAndEachOpensItsScreen()
        {
            StartApp();
            MainActivity home = Assert.IsType<MainActivity>(ActivityStack.Top);

            Assert.False(string.IsNullOrEmpty(home.FindViewById<TextView>(Resource.Id.textview_headline).Text));
            var entries = new (int Button, Type Screen)[]
            {
                (Resource.Id.button_my_machine, typeof(CoffeeMachineSelectorActivity)),
                (Resource.Id.button_make_coffee, typeof(MakeCoffeesActivity)),
                (Resource.Id.button_coffee_world, typeof(SyroRex.Droid.Activities.DynamicContent.DynamicContentTableActivity)),
                (Resource.Id.button_aroma_preselect, typeof(AromaPreSelectActivity)),
                (Resource.Id.button_service, typeof(SyroRex.Droid.Activities.DynamicContent.DynamicContentTableActivity))
            };

            foreach (var (button, screen) in entries)
            {
                Button entry = home.FindViewById<Button>(button);
                Assert.False(string.IsNullOrEmpty(entry.Text));
                entry.PerformClick();
                Looper.MainLooper.RunUntilIdle(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(10));
                Assert.IsType(screen, ActivityStack.Top);
                ActivityStack.Top.Finish();
                Looper.MainLooper.RunUntilIdle(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(10));
                Assert.Same(home, ActivityStack.Top);
            }

            Assert.Empty(Errors);
        }

        [Fact]
        public async Task ConnectorConnectsAndReadsBackWhatItWrote()
        {
            StartApp();
            using var machine = new SimulatedCoffeeMachine("960100001", BleCoffeeMachineConnector.CustomerId, BleCoffeeMachineConnector.CustomerKey);
            machine.Start();

            BleCoffeeMachine found = Scan(Connector, "960100001");
            Assert.NotNull(found);
            Connector.Select(found);
            Assert.True(WaitFor(() => Connector.Ready && Connector.SelectedCoffeeMachine?.SerialNumber == "960100001"));
            Assert.Equal(SyroRex.Model.CoffeeMachine.CoffeeMachineModel.Talraro960, Connector.SelectedCoffeeMachineModel);
            Assert.NotEmpty(Connector.SelectedCoffeeMachine.CoffeeRecipes);

            Assert.True(await Connector.WriteNumericValue(WaterHardness, 2));
            Assert.Equal(2, await Connector.ReadNumericValue(WaterHardness));
            Assert.Equal(2, machine.GetNumber(WaterHardness));

            machine.Stop();
            Assert.True(WaitFor(() => !Connector.Ready));
        }

        [Fact]
        public void WrongCustomerKeyIsRefused()
        {
            StartApp();
            using var machine = new SimulatedCoffeeMachine("960100002", BleCoffeeMachineConnector.CustomerId, BleCoffeeMachineConnector.CustomerKey);
            machine.Start();
            byte[] wrongKey = BleCoffeeMachineConnector.CustomerKey.Select(b => (byte)~b).ToArray();

            using (var connector = new BleCoffeeMachineConnector(BleCoffeeMachineConnector.CustomerId, wrongKey, new CoffeeMachineManagerStorageProvider(Path.Combine(_dataFolder, "wrong-key"))))
            {
                BleCoffeeMachine found = Scan(connector, "960100002");
                Assert.NotNull(found);
                connector.Select(found);
                Assert.False(WaitFor(() => connector.Ready, 5));
            }

            KeyManager.SetCustomerKey(BleCoffeeMachineConnector.CustomerKey);
        }

        [Fact]
        public void MachineOfAnotherCustomerIsNotListed()
        {
            StartApp();
            using var ours = new SimulatedCoffeeMachine("040100003", BleCoffeeMachineConnector.CustomerId, BleCoffeeMachineConnector.CustomerKey);
            using var foreign = new SimulatedCoffeeMachine("040100004", (ushort)(BleCoffeeMachineConnector.CustomerId + 1), BleCoffeeMachineConnector.CustomerKey);
            ours.Start();
            foreign.Start();

            Assert.NotNull(Scan(Connector, "040100003"));
            Assert.DoesNotContain(Connector.CoffeeMachines, m => m.Name?.Contains("040100004") == true || m.SerialNumber == "040100004");
        }
    }
}
