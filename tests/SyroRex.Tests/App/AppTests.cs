/*
 * Drives the app end to end through the shared AppHost, covering home-screen navigation, resource
 * numbers, the Bluetooth connector against simulated coffee machines started by serial number, and
 * the permission check. Most tests call AppHost.Start and use process-wide state such as
 * AppHost.Connector, the main looper and the static permission flags. The App collection therefore
 * keeps these tests from running in parallel with each other. Results are waited for through
 * AppHost helpers (WaitFor, Pump, RunUntilIdle) or by running the main looper, not by await.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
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
        /// <summary>
        /// The numeric value that the connector test writes 2 to and reads back, both through the
        /// connector and from the simulated machine.
        /// </summary>
        private const short WaterHardness = 102;

        [Fact]
        public void HomeShowsItsEntriesAndEachOpensItsScreen()
        {
            AppHost.Start();
            // Start must leave the launcher activity on top; home is kept to prove that finishing
            // each opened screen returns to this same instance.
            MainActivity home = Assert.IsType<MainActivity>(ActivityStack.Top);

            Assert.False(string.IsNullOrEmpty(home.FindViewById<TextView>(Resource.Id.textview_headline).Text));
            // Two entries open the same DynamicContentTableActivity type, so only the type on top
            // is checked, not which content it shows.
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
                // Running the main looper lets the work posted by the click finish before the top
                // activity is checked.
                Looper.MainLooper.RunUntilIdle(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(10));
                Assert.IsType(screen, ActivityStack.Top);
                // Finishing the screen and running the looper again returns to home, so every
                // entry is clicked from the same screen.
                ActivityStack.Top.Finish();
                Looper.MainLooper.RunUntilIdle(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(10));
                Assert.Same(home, ActivityStack.Top);
            }

            // Anything AppHost recorded while the screens opened and closed fails the test here,
            // after every entry has been tried.
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public void NumbersThatTheCodeHoldsNameTheirResources()
        {
            // The raw integers are compared rather than looked up, so a change in these resource
            // ids shows up here.
            Assert.Equal(2131165318, Resource.Drawable.icon_mycoffee);
            Assert.Equal(2131165543, Resource.Drawable.icon_add);
            Assert.Equal(Resource.Color.coffee_black, ColorTransformer.Transform(SyroRex.Model.CoffeeRecipeItems.ItemColour.Black));
            Assert.Equal(Resource.Color.coffee_purple, ColorTransformer.Transform(SyroRex.Model.CoffeeRecipeItems.ItemColour.Purple));
            Assert.Equal(Resource.Color.coffee_orange, ColorTransformer.Transform(SyroRex.Model.CoffeeRecipeItems.ItemColour.Orange));
        }

        [Fact]
        public void ConnectorConnectsAndReadsBackWhatItWrote()
        {
            AppHost.Start();
            // The using declaration disposes the simulated machine at the end of the test, even
            // when an assertion fails.
            using var machine = AppHost.StartMachine("960100001");

            BleCoffeeMachine found = AppHost.Scan(AppHost.Connector, "960100001");
            Assert.NotNull(found);
            AppHost.Connector.Select(found);
            Assert.True(AppHost.WaitFor(() => AppHost.Connector.Ready && AppHost.Connector.SelectedCoffeeMachine?.SerialNumber == "960100001"));
            Assert.Equal(SyroRex.Model.CoffeeMachine.CoffeeMachineModel.Talraro960, AppHost.Connector.SelectedCoffeeMachineModel);
            Assert.NotEmpty(AppHost.Connector.SelectedCoffeeMachine.CoffeeRecipes);

            // The write goes first, so the read returning 2 shows a round trip, and the machine's
            // own GetNumber shows the value reached the machine.
            Assert.True(AppHost.Pump(AppHost.Connector.WriteNumericValue(WaterHardness, 2)));
            Assert.Equal(2, AppHost.Pump(AppHost.Connector.ReadNumericValue(WaterHardness)));
            Assert.Equal(2, machine.GetNumber(WaterHardness));

            // Stopping the machine must show up on the connector as Ready turning false.
            machine.Stop();
            Assert.True(AppHost.WaitFor(() => !AppHost.Connector.Ready));
        }

        [Fact]
        public void StoredChoiceIsListedOnceAfterARestartAndASwitchDisconnectsIt()
        {
            AppHost.Start();
            using var first = AppHost.StartMachine("960100005");
            using var second = AppHost.StartMachine("040100006");
            // One storage folder, shared by both connectors that Start creates, carries the
            // selected machine from the first connector to the second.
            var storage = new CoffeeMachineManagerStorageProvider(Path.Combine(AppHost.DataFolder, "restart"));
            BleCoffeeMachineConnector Start() => new BleCoffeeMachineConnector(BleCoffeeMachineConnector.CustomerId, BleCoffeeMachineConnector.CustomerKey, storage);
            // after a few advertisements, the one machine listed under that name
            static BleCoffeeMachine ListedOnce(BleCoffeeMachineConnector connector, string serialNumber)
            {
                // Three advertising intervals let the machine advertise several times, so a
                // duplicate entry from repeated advertisements would fail Assert.Single.
                Thread.Sleep(3 * BluetoothAdapter.AdvertisingInterval);
                return Assert.Single(connector.CoffeeMachines, m => m.Name == "Talraro " + serialNumber);
            }

            using (var connector = Start())
            {
                connector.Select(AppHost.Scan(connector, "040100006"));
                Assert.True(AppHost.WaitFor(() => connector.Ready));
            }

            // The second connector is not told to select anything, so reconnecting to 040100006
            // can come only from the stored choice.
            using (var again = Start())
            {
                Assert.True(AppHost.WaitFor(() => again.Ready && again.SelectedCoffeeMachine?.SerialNumber == "040100006"));
                BleCoffeeMachine restored = again.Selected;
                BleCoffeeMachine other = AppHost.Scan(again, "960100005");
                // The restored machine must be the same object as the listed one, not a second
                // entry for the same machine.
                Assert.Same(restored, ListedOnce(again, "040100006"));

                again.Select(other);
                Assert.True(AppHost.WaitFor(() => again.Ready && again.SelectedCoffeeMachine?.SerialNumber == "960100005"));
                // After the switch, the earlier machine must still be listed but no longer
                // connected.
                Assert.True(AppHost.WaitFor(() => !ListedOnce(again, "040100006").IsConnected));
            }
        }

        [Fact]
        public void WrongCustomerKeyIsRefused()
        {
            AppHost.Start();
            using var machine = AppHost.StartMachine("960100002");
            // Each byte of the real key is inverted, so every byte of this key differs from it.
            byte[] wrongKey = BleCoffeeMachineConnector.CustomerKey.Select(b => (byte)~b).ToArray();

            using (var connector = new BleCoffeeMachineConnector(BleCoffeeMachineConnector.CustomerId, wrongKey, new CoffeeMachineManagerStorageProvider(Path.Combine(AppHost.DataFolder, "wrong-key"))))
            {
                BleCoffeeMachine found = AppHost.Scan(connector, "960100002");
                Assert.NotNull(found);
                connector.Select(found);
                // False means Ready never became true within the limit of 5 passed to WaitFor.
                Assert.False(AppHost.WaitFor(() => connector.Ready, 5));
            }

            // KeyManager is set back to the right key, so the wrong one does not carry over to
            // later tests.
            KeyManager.SetCustomerKey(BleCoffeeMachineConnector.CustomerKey);
        }

        [Fact]
        public void MachineOfAnotherCustomerIsNotListed()
        {
            AppHost.Start();
            using var ours = AppHost.StartMachine("040100003");
            // This machine gets a customer id one higher than the app's, so it belongs to another
            // customer.
            using var foreign = AppHost.StartMachine("040100004", BleCoffeeMachineConnector.CustomerId + 1);

            Assert.NotNull(AppHost.Scan(AppHost.Connector, "040100003"));
            // The check covers both the name and the serial number of every listed machine.
            Assert.DoesNotContain(AppHost.Connector.CoffeeMachines, m => m.Name?.Contains("040100004") == true || m.SerialNumber == "040100004");
        }

        [Fact]
        public void PermissionsAreCheckedAgainOnceTheUserHasAnswered()
        {
            AppHost.Start();
            // With AllGranted off, the permission stub counts only the permissions that a request
            // has added, so the checker has to ask.
            Xamarin.Essentials.Permissions.AllGranted = false;
            try
            {
                Task<bool> granted = PermissionChecker.CheckAndroidPermissionsAsync(ActivityStack.Top);
                AppHost.RunUi();
                // After the UI has run, the check must still be pending, waiting for the dialog's
                // answer.
                Assert.False(granted.IsCompleted);
                AppHost.TopDialog().PressButton(DialogButtons.Neutral);
                // Once the neutral button answers the dialog, the task must finish with true.
                Assert.True(AppHost.Pump(granted));
            }
            finally
            {
                // AllGranted is static, so it is restored even when an assertion fails, leaving
                // every permission granted for later tests.
                Xamarin.Essentials.Permissions.AllGranted = true;
            }
        }
    }
}
