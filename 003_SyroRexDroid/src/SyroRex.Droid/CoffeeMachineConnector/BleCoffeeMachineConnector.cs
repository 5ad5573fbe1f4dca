using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Arendi.BleLibrary.Extention;
using SyroRex.Adapters.Communication;
using SyroRex.Core;
using SyroRex.Model.CoffeeMachine;
using Talraro.LanteTia;
using ICoffeeMachine = SyroRex.Adapters.Communication.ICoffeeMachine;

namespace SyroRex.Droid.CoffeeMachineConnector
{
    /// <summary>
    /// Connects the app to its coffee machines over BLE: the library's manager finds the machines of the app's
    /// customer, keeps the selected one connected and stores the choice; once the key handshake is done the connector
    /// is ready and holds the app-level coffee machine of the model that the serial number names. Numbers and texts are
    /// read and written with the app-level frames (HR, HW, HA, HB, HE, HD).
    /// </summary>
    public class BleCoffeeMachineConnector : ICoffeeMachineConnector, IDisposable
    {
        #region The app's customer

        public const ushort CustomerId = 0x5352;

        public static readonly byte[] CustomerKey =
        {
            0x53, 0x79, 0x72, 0x6F, 0x52, 0x65, 0x78, 0x2D, 0x41, 0x70, 0x70, 0x4B, 0x65, 0x79, 0x30, 0x31
        };

        #endregion

        private const int TextLength = 20;

        private readonly CoffeeMachineManager<BleCoffeeMachine> _manager;
        private readonly Dictionary<string, AppCoffeeMachine> _coffeeMachines = new Dictionary<string, AppCoffeeMachine>();
        private BleCoffeeMachine _machine;
        private AppCoffeeMachine _selectedCoffeeMachine;
        private bool _ready;

        /// <summary>
        /// Raised when <see cref="Ready"/> changes.
        /// </summary>
        public event EventHandler ReadyChanged;

        /// <summary>
        /// Raised when a machine comes into range or leaves it.
        /// </summary>
        public event EventHandler CoffeeMachinesChanged;

        public BleCoffeeMachineConnector()
            : this(CustomerId, CustomerKey, new CoffeeMachineManagerStorageProvider())
        {
        }

        public BleCoffeeMachineConnector(ushort customerId, byte[] customerKey, ICoffeeMachineManagerStorageProvider storageProvider)
        {
            KeyManager.SetCustomerKey(customerKey);

            _manager = new CoffeeMachineManager<BleCoffeeMachine>(uuid => new BleCoffeeMachine(uuid), customerId, storageProvider);
            _manager.PeripheralsChanged += (sender, e) => CoffeeMachinesChanged?.Invoke(this, EventArgs.Empty);

            // the machine chosen at an earlier start, then the others in range
            Observe(_manager.Selected);
            StartScan();
        }

        #region Selection

        /// <summary>
        /// The machines of the app's customer in range.
        /// </summary>
        public IEnumerable<BleCoffeeMachine> CoffeeMachines => _manager.Peripherals.ToList();

        public BleCoffeeMachine Selected => _manager.Selected;

        /// <summary>
        /// Scans for machines (from the connector's start, after the manager has loaded the stored choice).
        /// </summary>
        public void StartScan()
        {
            _manager.Central.StartScan();
        }

        /// <summary>
        /// Selects a machine: the manager connects it and stores the choice.
        /// </summary>
        public void Select(BleCoffeeMachine coffeeMachine)
        {
            _manager.Selected = coffeeMachine;
            Observe(coffeeMachine);
        }

        public void Suspend()
        {
            _manager.Suspend();
        }

        public void Resume()
        {
            _manager.Resume();
        }

        private void Observe(BleCoffeeMachine coffeeMachine)
        {
            if (ReferenceEquals(coffeeMachine, _machine))
            {
                return;
            }

            if (_machine != null)
            {
                _machine.StateChanged -= MachineStateChanged;
            }

            SetReady(false);
            _machine = coffeeMachine;

            if (_machine != null)
            {
                _machine.StateChanged += MachineStateChanged;
                if (_machine.State == PeripheralState.Activated)
                {
                    _ = ConnectAsync(_machine);
                }
            }
        }

        private void MachineStateChanged(object sender, PeripheralStateChangedEventArgs e)
        {
            if (e.NewState == PeripheralState.Activated)
            {
                _ = ConnectAsync((BleCoffeeMachine)sender);
            }
            else if (e.PreviousState == PeripheralState.Activated)
            {
                // out of range or disconnected
                SetReady(false);
            }
        }

        /// <summary>
        /// Waits for the key handshake (a ping runs after it) and builds the app-level machine of the serial number.
        /// </summary>
        private async Task ConnectAsync(BleCoffeeMachine coffeeMachine)
        {
            CoffeeMachineTaskPing ping = new CoffeeMachineTaskPing();
            await coffeeMachine.RunAsync(ping);
            if (ping.Exception != null || !ReferenceEquals(coffeeMachine, _machine) || string.IsNullOrEmpty(coffeeMachine.SerialNumber))
            {
                return;
            }

            lock (_coffeeMachines)
            {
                if (!_coffeeMachines.TryGetValue(coffeeMachine.SerialNumber, out _selectedCoffeeMachine))
                {
                    _selectedCoffeeMachine = new AppCoffeeMachine(coffeeMachine.SerialNumber);
                    _coffeeMachines[coffeeMachine.SerialNumber] = _selectedCoffeeMachine;
                }
            }

            _ready = true;
            await _selectedCoffeeMachine.LoadSettings();
            ReadyChanged?.Invoke(this, EventArgs.Empty);
        }

        private void SetReady(bool ready)
        {
            if (_ready == ready)
            {
                return;
            }

            _ready = ready;
            ReadyChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region ICoffeeMachineConnector

        public bool Ready => _ready;

        public ICoffeeMachine SelectedCoffeeMachine => _selectedCoffeeMachine;

        public CoffeeMachineModel SelectedCoffeeMachineModel => _selectedCoffeeMachine?.Model ?? CoffeeMachineModel.Unknown;

        public IEnumerable<ICoffeeMachine> AllCoffeeMachines
        {
            get
            {
                lock (_coffeeMachines)
                {
                    return _coffeeMachines.Values.ToList();
                }
            }
        }

        public async Task<int> ReadNumericValue(short commandId)
        {
            byte[] value = await Read(BleCoffeeMachineTaskReadData.ReadNumber, commandId);
            return value != null && value.Length == 4 ? BinaryPrimitives.ReadInt32BigEndian(value) : 0;
        }

        public Task<bool> WriteNumericValue(short commandId, int value)
        {
            byte[] payload = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(payload, value);
            return Write("HW", commandId, payload);
        }

        public async Task<string> ReadString(short commandId)
        {
            byte[] value = await Read(BleCoffeeMachineTaskReadData.ReadText, commandId);
            return value == null ? null : Encoding.UTF8.GetString(value).TrimEnd('\0');
        }

        public Task<bool> WriteString(short commandId, string value)
        {
            byte[] text = new byte[TextLength];
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            Array.Copy(bytes, text, Math.Min(bytes.Length, TextLength));
            return Write("HB", commandId, text);
        }

        public Task<bool> SetDefaultNumericValue(short commandId)
        {
            return Write("HD", commandId, Array.Empty<byte>());
        }

        public Task<bool> ExecuteCommand(short commandId)
        {
            return Write("HE", commandId, Array.Empty<byte>());
        }

        #endregion

        #region Frames

        private static byte[] Id(short commandId)
        {
            byte[] id = new byte[2];
            BinaryPrimitives.WriteInt16BigEndian(id, commandId);
            return id;
        }

        private async Task<byte[]> Read(string command, short commandId)
        {
            BleCoffeeMachine machine = _machine;
            if (!_ready || machine == null)
            {
                return null;
            }

            return await machine.ReadDataFromCoffeeMachine(new Frame(command, Id(commandId)));
        }

        private async Task<bool> Write(string command, short commandId, byte[] value)
        {
            BleCoffeeMachine machine = _machine;
            if (!_ready || machine == null)
            {
                return false;
            }

            return await machine.WriteDataToCoffeeMachine(new Frame(command, Id(commandId).Concat(value).ToArray()));
        }

        #endregion

        public void Dispose()
        {
            Observe(null);
            _manager.Dispose();
        }
    }
}
