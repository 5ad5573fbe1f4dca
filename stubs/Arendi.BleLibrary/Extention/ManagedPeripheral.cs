// Stand-in for Arendi.BleLibrary's managed peripheral life cycle: with Mode Enabled it connects (again after each loss),
// discovers the services, lets the subclass initialize and ends in PeripheralState.Activated; Disabled disconnects.
using System;
using System.Reflection;
using System.Threading.Tasks;
using Arendi.BleLibrary.Remote;
using Arendi.DotNETLibrary.Log;
using Arendi.DotNETLibrary.Threading;

namespace Arendi.BleLibrary.Extention
{
    public enum PeripheralMode
    {
        Disabled,
        Enabled
    }

    public enum PeripheralState
    {
        Idle,
        Connecting,
        Discovering,
        Initializing,
        Activated,
        Disconnecting
    }

    public class PeripheralStateChangedEventArgs : EventArgs
    {
        public PeripheralStateChangedEventArgs(PeripheralState previousState, PeripheralState newState)
        {
            PreviousState = previousState;
            NewState = newState;
        }

        public PeripheralState PreviousState { get; }

        public PeripheralState NewState { get; }
    }

    public interface IManagedPeripheral
    {
        Uuid Uuid { get; }

        string Name { get; }

        PeripheralMode Mode { get; set; }

        PeripheralState State { get; }
    }

    public class ManagedPeripheral : IManagedPeripheral, IDisposable
    {
        /// <summary>Time between two connection attempts, in milliseconds.</summary>
        public const int RetryDelay = 250;

        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly AsyncSignal _signal = new AsyncSignal();
        private readonly object _sync = new object();
        private PeripheralMode _mode;
        private Task _loop;
        private bool _disposed;

        public ManagedPeripheral(Uuid uuid) : this(new Peripheral(uuid))
        {
        }

        public ManagedPeripheral(IPeripheral peripheral)
        {
            Peripheral = peripheral;
            if (peripheral != null)
            {
                peripheral.Disconnected += (sender, e) => _signal.Set();
            }
        }

        public IPeripheral Peripheral { get; }

        public Uuid Uuid => Peripheral.Uuid;

        public string Name => Peripheral.Name;

        public PeripheralState State { get; private set; }

        public event EventHandler<PeripheralStateChangedEventArgs> StateChanged;

        public PeripheralMode Mode
        {
            get { return _mode; }
            set
            {
                lock (_sync)
                {
                    if (_mode == value || _disposed)
                    {
                        return;
                    }
                    _mode = value;
                    if (value == PeripheralMode.Enabled && _loop == null)
                    {
                        OnFirstEnabled();
                        _loop = Task.Run(RunAsync);
                    }
                }
                _signal.Set();
            }
        }

        public virtual void Dispose()
        {
            lock (_sync)
            {
                _disposed = true;
                _mode = PeripheralMode.Disabled;
            }
            _signal.Set();
            Peripheral?.DisconnectAsync(1000);
        }

        internal virtual void OnFirstEnabled()
        {
        }

        internal virtual Task OnServicesDiscoveredAsync()
        {
            return Task.CompletedTask;
        }

        private bool Enabled
        {
            get { lock (_sync) return _mode == PeripheralMode.Enabled && !_disposed; }
        }

        private async Task RunAsync()
        {
            while (true)
            {
                if (!Enabled)
                {
                    if (_disposed)
                    {
                        return;
                    }
                    await _signal.WaitAsync(-1);
                    continue;
                }
                try
                {
                    SetState(PeripheralState.Connecting);
                    await Peripheral.ConnectAsync(5000);
                    SetState(PeripheralState.Discovering);
                    await Peripheral.DiscoverServicesAsync(5000);
                    SetState(PeripheralState.Initializing);
                    await OnServicesDiscoveredAsync();
                    SetState(PeripheralState.Activated);
                    while (Enabled && Peripheral.IsConnected)
                    {
                        await _signal.WaitAsync(-1);
                    }
                }
                catch (Exception ex)
                {
                    s_log.Info($"Peripheral {Uuid} in state {State}: {ex.Message}");
                }
                if (Peripheral.IsConnected)
                {
                    SetState(PeripheralState.Disconnecting);
                    await Peripheral.DisconnectAsync(1000);
                }
                SetState(PeripheralState.Idle);
                if (Enabled)
                {
                    await _signal.WaitAsync(RetryDelay);
                }
            }
        }

        private void SetState(PeripheralState state)
        {
            var previous = State;
            if (previous == state)
            {
                return;
            }
            State = state;
            try
            {
                StateChanged?.Invoke(this, new PeripheralStateChangedEventArgs(previous, state));
            }
            catch (Exception ex)
            {
                s_log.Warn($"Exception in {nameof(StateChanged)} handler.", ex);
            }
        }
    }

    /// <summary>A managed peripheral that a subclass activates once and initializes after each service discovery.</summary>
    public class EnhancedPeripheral : ManagedPeripheral
    {
        public EnhancedPeripheral(Uuid uuid) : base(uuid)
        {
        }

        public EnhancedPeripheral(IPeripheral peripheral) : base(peripheral)
        {
        }

        /// <summary>Gets or sets the interval of signal strength readings in milliseconds; 0 reads none.</summary>
        public int RssiInterval { get; set; }

        /// <summary>Called once, when the peripheral is enabled the first time.</summary>
        protected virtual void Activate()
        {
        }

        /// <summary>Called after each service discovery; the peripheral is activated when it completed.</summary>
        protected virtual Task InitializeAsync()
        {
            return Task.CompletedTask;
        }

        internal override void OnFirstEnabled()
        {
            Activate();
        }

        internal override Task OnServicesDiscoveredAsync()
        {
            return InitializeAsync();
        }
    }
}
