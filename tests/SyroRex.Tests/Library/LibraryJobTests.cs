/*
 * Runs the library end to end against simulated coffee machines in radio range. Each test starts
 * machines, builds a CoffeeMachineManager that scans, waits for peripherals, selects one, and
 * exchanges frames through tasks. CustomerKeyTests sets a fixed customer key before each test and
 * puts the earlier one back afterwards. Everything a test creates is kept in _owned and disposed
 * in reverse order. A single temporary storage file per test lets a second manager take over the
 * first one's selection. Waiting is done by polling in Until, which fails the test when its time
 * runs out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Bluetooth;
using Arendi.BleLibrary.Extention;
using CoffeeMachineSimulator;
using Talraro.LanteTia;
using Xunit;

namespace SyroRex.Tests.Library
{
    /// <summary>
    /// Sets the tests' customer key, and gives the key set before back afterwards: the library's key channel is global.
    /// </summary>
    public abstract class CustomerKeyTests : IDisposable
    {
        /// <summary>
        /// The simulated machines and the manager share this id; the first job test expects a
        /// machine with any other id to stay unlisted.
        /// </summary>
        internal const ushort CustomerId = 0x5201;
        /// <summary>
        /// Key bytes 1 to 16.
        /// </summary>
        internal static readonly byte[] CustomerKey = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();

        /// <summary>
        /// Field initializers run before the constructor body, so this value is read before the
        /// constructor sets the test key.
        /// </summary>
        private readonly byte[] _previous = global::App.Embedded.Buffer.a().Receive();

        protected CustomerKeyTests()
        {
            UseCustomerKey(CustomerKey);
        }

        public virtual void Dispose()
        {
            // An empty array is not passed back, so in that case the test key stays set.
            if (_previous.Length > 0)
            {
                UseCustomerKey(_previous);
            }
        }

        private static void UseCustomerKey(byte[] key)
        {
            // Salt is read and discarded so that its getter runs before SetCustomerKey.
            _ = KeyManager.Salt;
            KeyManager.SetCustomerKey(key);
        }
    }

    /// <summary>
    /// The library as an app joins it, with simulated machines in radio range.
    /// </summary>
    public class LibraryJobTests : CustomerKeyTests
    {
        /// <summary>
        /// Disposables created by the test, in creation order.
        /// </summary>
        private readonly List<IDisposable> _owned = new List<IDisposable>();
        /// <summary>
        /// GetTempFileName creates an empty file. Every manager in one test uses this same path,
        /// which is how a new manager finds the earlier selection. Dispose deletes the file.
        /// </summary>
        private readonly string _storage = Path.GetTempFileName();

        public LibraryJobTests()
        {
            // Registers frame shapes in FrameDefinitionManager: HR with 6 payload bytes and A with
            // none.
            FrameDefinitionManager.Add(new FrameDefinition("HR", 6));
            FrameDefinitionManager.Add(new FrameDefinition("A", 0));
        }

        /// <summary>
        /// The condition is checked before the clock, so a condition that is already true returns
        /// at once. Otherwise it polls every 20 ms and fails once the elapsed time reaches the
        /// limit, which is about 250 checks at the default 5000 ms.
        /// </summary>
        internal static async Task Until(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "Condition not met in time.");
                await Task.Delay(20);
            }
        }

        public override void Dispose()
        {
            // AsEnumerable makes Reverse the LINQ copy rather than List.Reverse, which would
            // reorder _owned in place. Managers, created after their machines here, are therefore
            // disposed first.
            _owned.AsEnumerable().Reverse().ToList().ForEach(d => d.Dispose());
            File.Delete(_storage);
            // The earlier key is restored last, after everything that used the test key is gone.
            base.Dispose();
        }

        private T Own<T>(T disposable) where T : IDisposable
        {
            _owned.Add(disposable);
            return disposable;
        }

        private SimulatedCoffeeMachine StartMachine(string serialNumber, ushort customerId = CustomerId)
        {
            var machine = Own(new SimulatedCoffeeMachine(serialNumber, customerId, CustomerKey));
            machine.Start();
            return machine;
        }

        private CoffeeMachineManager<CoffeeMachine> NewManager()
        {
            var manager = Own(new CoffeeMachineManager<CoffeeMachine>(uuid => new CoffeeMachine(uuid), CustomerId, new CoffeeMachineManagerStorageProvider(_storage)));
            // Scanning starts at once so that peripherals can appear; each manager built here
            // reads and writes the shared _storage file.
            manager.Central.StartScan();
            return manager;
        }

        /// <summary>
        /// Selects the machine and waits until the handshake is done: only then does it answer addressed frames, such as the poll.
        /// </summary>
        private async Task<CoffeeMachine> ConnectAsync(CoffeeMachineManager<CoffeeMachine> manager, string serialNumber)
        {
            // Waits until the scan lists the machine under "Talraro " followed by its serial
            // number.
            await Until(() => manager.Peripherals.Any(p => p.Name == "Talraro " + serialNumber));
            var coffeeMachine = manager.Peripherals.Single(p => p.Name == "Talraro " + serialNumber);
            bool polled = false;
            // The handler is attached before Selected is set, so a SoftwareVersion frame arriving
            // during the handshake is not missed; |= keeps the flag true once it has been seen.
            coffeeMachine.FrameReceived += (sender, e) => polled |= e.Frame.Command == ResponseFrame.Command.SoftwareVersion;
            manager.Selected = coffeeMachine;
            await Until(() => polled);
            return coffeeMachine;
        }

        [Fact]
        public async Task ManagerFindsItsMachinesOnlyAndKeepsTheChoice()
        {
            StartMachine("7901000001");
            StartMachine("7901000002", 0x7777);
            // A device advertised directly rather than a simulated machine, so it is not in _owned
            // and is stopped in finally.
            var foreign = new BluetoothDevice("C0:00:00:00:00:01") { Name = "Talraro 7901000003", ScanRecord = new byte[] { 9, 0xFF, 0x34, 0x12, 0x01, 0x52, 0, 0, 0, 2 } };
            foreign.StartAdvertising();
            try
            {
                var manager = NewManager();
                await Until(() => manager.Peripherals.Count > 0);
                // Three advertising intervals give the other devices time to be seen, so a single
                // listed name shows they were filtered out and not merely late.
                await Task.Delay(3 * BluetoothAdapter.AdvertisingInterval);
                Assert.Equal(new[] { "Talraro 7901000001" }, manager.Peripherals.Select(p => p.Name));

                manager.Selected = manager.Peripherals[0];
                await Until(() => manager.Selected.State == PeripheralState.Activated);
                var uuid = manager.Selected.Uuid;
                // The first manager is disposed. The new one uses the same storage file and
                // reports the same Selected uuid before it has connected.
                manager.Dispose();

                var again = NewManager();
                Assert.Equal(uuid, again.Selected.Uuid);
                await Until(() => again.Selected.State == PeripheralState.Activated);
                // Serial and model numbers are asserted only after the restored machine is
                // activated.
                Assert.Equal("7901000001", again.Selected.SerialNumber);
                Assert.Equal("Talraro790", again.Selected.ModelNumber);

                // Suspend brings the selected machine down to Idle, and Resume brings it back to
                // Activated.
                again.Suspend();
                await Until(() => again.Selected.State == PeripheralState.Idle);
                again.Resume();
                await Until(() => again.Selected.State == PeripheralState.Activated);
            }
            finally
            {
                foreign.StopAdvertising();
            }
        }

        [Fact]
        public async Task HandshakeThenQueuedTasksGetTheirResponses()
        {
            var machine = StartMachine("9601000004");
            var coffeeMachine = await ConnectAsync(NewManager(), "9601000004");

            // Writes 0x012C, which is 300, with 0x0190, which is 400, and expects an A frame with
            // no payload. The simulated machine then holds 400 under 300.
            var write = new CoffeeMachineTaskRequestResponse(new Frame("HW", new byte[] { 0x01, 0x2C, 0, 0, 0x01, 0x90 }), new[] { new FrameDefinition("A", 0) });
            await coffeeMachine.RunAsync(write);
            Assert.Null(write.Exception);
            Assert.Equal(400, machine.GetNumber(300));

            // Reading 300 back returns all six bytes of the write.
            var read = new CoffeeMachineTaskRequestResponse(new Frame("HR", new byte[] { 0x01, 0x2C }), new[] { new FrameDefinition("HR", 6) });
            await coffeeMachine.RunAsync(read);
            Assert.Equal(new byte[] { 0x01, 0x2C, 0, 0, 0x01, 0x90 }, read.Response.Payload);

            var ping = new CoffeeMachineTaskPing();
            await coffeeMachine.RunAsync(ping);
            Assert.Null(ping.Exception);

            var version = new CoffeeMachineTaskSoftwareVersion();
            await coffeeMachine.RunAsync(version);
            Assert.Equal(("9601", "02", "15", "001"), (version.SoftwareVersion.UnitId, version.SoftwareVersion.Major, version.SoftwareVersion.Minor, version.SoftwareVersion.Parameter));
        }

        [Fact]
        public async Task DeviceNameAndStatusUpdates()
        {
            StartMachine("8101000006");
            var manager = NewManager();
            await Until(() => manager.Peripherals.Count > 0);
            var statuses = new List<uint>();
            // Subscribed before connecting, so statuses reported during the handshake are recorded
            // too.
            manager.Peripherals[0].StatusUpdated += (sender, e) => statuses.Add(e.NewStatus);
            var coffeeMachine = await ConnectAsync(manager, "8101000006");

            await coffeeMachine.SetDeviceName("Kitchen");
            Assert.Equal("Kitchen", await coffeeMachine.GetDeviceName());
            // Name follows the new device name as well.
            Assert.Equal("Kitchen", coffeeMachine.Name);

            await Until(() => coffeeMachine.IsConnected);
            // At least one update carried status 3.
            Assert.Contains(3u, statuses);
            Assert.True(coffeeMachine.IsPairable);
        }
    }
}
