using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using App.Embedded;
using Arendi.BleLibrary;
using Arendi.BleLibrary.Extention;
using Arendi.BleLibrary.Remote;
using Arendi.BleLibrary.Service;
using Arendi.DotNETLibrary;
using Arendi.DotNETLibrary.Log;

namespace Talraro.LanteTia {
    /// <summary>
    /// Represents a coffee machine device which is available as remote peripheral.
    /// </summary>
    public class CoffeeMachine : EnhancedPeripheral, ICoffeeMachine {
        /// <summary>
        /// Each frame has to be send with a delay between them.
        /// </summary>
        private const int FrameDelay = 55000;

        /// <summary>
        /// The vendor id that the machines advertise in their manufacturer specific data.
        /// </summary>
        public const ushort VendorId = 0x0A57;

        private ICharacteristic m_controlPointCharacteristic;
        private ICharacteristic m_notifyCharacteristic;
        private ICharacteristic m_frameCharacteristic;
        private ICharacteristic m_firmwareVersionCharacteristic;
        private ICharacteristic m_softwareRevisionCharacteristic;
        private ICharacteristic m_deviceNameCharacteristic;
        private FrameReceiver m_frameReceiver;
        private Queue<ICoffeeMachineTask> m_doAsync;
        private AutoResetEvent m_doAsyncReadyEvent;
        private AutoResetEvent m_connectedEvent;
        private AutoResetEvent m_runAsyncEvent;
        private AutoResetEvent m_cancelTask;
        private Task m_asyncTask;
        private Timer m_pollTimer;
        private EventHandler<DataReceivedEventArgs> m_dataReceived;
        private EventHandler<FrameReceivedEventArgs> m_frameReceived;
        private EventHandler<StatusUpdatedEventArgs> m_statusUpdated;

        /// <summary>
        /// Gets a value indicating whether the device information service is available.
        /// If it is not available the device information service methods are not working.
        /// </summary>
        public bool DeviceInformationServiceAvailable { get; private set; }

        /// <summary>
        /// Gets the model number.
        /// </summary>
        public string ModelNumber { get; private set; }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        public string FirmwareRevision { get; private set; }

        /// <summary>
        /// Gets the software version.
        /// </summary>
        public string SoftwareRevision { get; private set; }

        /// <summary>
        /// Gets the hardware version.
        /// </summary>
        public string HardwareRevision { get; private set; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// Gets the manufacturer name.
        /// </summary>
        public string ManufacturerName { get; private set; }

        /// <summary>
        /// Gets or sets the response of the last payload exchange.
        /// </summary>
        private byte[] ExchangeResponse { get; set; }

        /// <summary>
        /// Occurs when data is received from the BLE peripheral.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> DataReceived {
            add { m_dataReceived += value; }
            remove { m_dataReceived -= value; }
        }

        /// <summary>
        /// Occurs when a frame is received from the BLE peripheral.
        /// </summary>
        public event EventHandler<FrameReceivedEventArgs> FrameReceived {
            add { m_frameReceived += value; }
            remove { m_frameReceived -= value; }
        }

        /// <summary>
        /// Occurs when the status of the device changed.
        /// </summary>
        public event EventHandler<StatusUpdatedEventArgs> StatusUpdated {
            add { m_statusUpdated += value; }
            remove { m_statusUpdated -= value; }
        }

        /// <summary>
        /// Gets the status flags.
        /// </summary>
        public uint Status { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the device is connected.
        /// </summary>
        public bool IsConnected => (Status & 1) == 1;

        /// <summary>
        /// Gets a value indicating whether pairing mode is on.
        /// </summary>
        public bool IsPairable => (Status & 2) == 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="CoffeeMachine" /> class.
        /// </summary>
        /// <param name="uuid">The unique identifier of the peripheral.</param>
        public CoffeeMachine(Uuid uuid) : base(uuid) {
            m_dataReceived = (sender, e) => { };
            m_frameReceived = (sender, e) => { };
            m_statusUpdated = (sender, e) => { };
            InitializeInstance();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoffeeMachine" /> class.
        /// </summary>
        /// <param name="peripheral">The remote peripheral.</param>
        public CoffeeMachine(IPeripheral peripheral) : base(peripheral) {
            m_dataReceived = (sender, e) => { };
            m_frameReceived = (sender, e) => { };
            m_statusUpdated = (sender, e) => { };
            if (peripheral == null) {
                throw new ArgumentNullException(nameof(peripheral));
            }
            InitializeInstance();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void InitializeInstance() {
            Status = 0;
            RssiInterval = 0;
            m_doAsync = new Queue<ICoffeeMachineTask>();
            m_doAsyncReadyEvent = new AutoResetEvent(false);
            m_connectedEvent = new AutoResetEvent(false);
            m_runAsyncEvent = new AutoResetEvent(false);
            m_cancelTask = new AutoResetEvent(false);
            m_asyncTask = Task.Factory.StartNew(DoAsyncTask, TaskCreationOptions.LongRunning).Unwrap();
        }

        /// <summary>
        /// The logger instance which is receiving log events caused by this class.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private void m_frameReceiver_FrameReceived(object sender, FrameReceivedEventArgs e) {
            try {
                m_frameReceived(this, e);
            }
            catch (Exception ex) {
                s_log.Warn($"Exception occured when invoking {nameof(FrameReceived)} event.", ex);
                s_log.Warn(ex.ToString());
            }
        }

        private void CoffeeMachine_StateChanged(object sender, PeripheralStateChangedEventArgs e) {
            if (e.NewState == PeripheralState.Activated && App.Embedded.Buffer.a().HasKey) {
                m_connectedEvent.Set();
                m_pollTimer = new Timer(OnSendPollTimer, null, 100, 100);
            }

            if (e.PreviousState == PeripheralState.Activated) {
                if (m_pollTimer != null) {
                    m_pollTimer.Dispose();
                    m_pollTimer = null;
                }
                m_connectedEvent.Reset();
                m_runAsyncEvent.Reset();

                if (m_notifyCharacteristic != null) {
                    m_notifyCharacteristic.NotificationReceived -= m_notifyCharacteristic_NotificationReceived;
                }
                m_controlPointCharacteristic = null;
                m_notifyCharacteristic = null;
                m_frameCharacteristic = null;
                m_firmwareVersionCharacteristic = null;
                m_softwareRevisionCharacteristic = null;
                m_deviceNameCharacteristic = null;
            }
        }

        private void OnSendPollTimer(object state) {
            m_runAsyncEvent.Set();
        }

        /// <summary>
        /// Throws when the machine is not connected or its frame characteristic was not found.
        /// </summary>
        protected void CheckReady() {
            if (State != PeripheralState.Activated || m_frameCharacteristic == null) {
                throw new InvalidOperationException("The coffee machine is not ready.");
            }
        }

        /// <summary>
        /// Finds the characteristics of the machine, subscribes to its notifications and reads the device information.
        /// </summary>
        protected override async Task InitializeAsync() {
            m_controlPointCharacteristic = FindCharacteristic(CoffeeMachineConstants.ControlPointCharacteristic);
            m_notifyCharacteristic = FindCharacteristic(CoffeeMachineConstants.NotifyCharacteristic);
            m_frameCharacteristic = FindCharacteristic(CoffeeMachineConstants.FrameCharacteristic);
            m_firmwareVersionCharacteristic = FindCharacteristic(CoffeeMachineConstants.FirmwareRevisionCharacteristic);
            m_softwareRevisionCharacteristic = FindCharacteristic(CoffeeMachineConstants.SoftwareRevisionCharacteristic);
            m_deviceNameCharacteristic = FindCharacteristic(CoffeeMachineConstants.DeviceNameCharacteristic);
            if (m_notifyCharacteristic == null || m_frameCharacteristic == null) {
                throw new NotSupportedException("The coffee machine service is not available.");
            }
            m_notifyCharacteristic.NotificationReceived += m_notifyCharacteristic_NotificationReceived;
            await m_notifyCharacteristic.EnableNotificationAsync(5000);

            DeviceInformationServiceAvailable = Peripheral.Services.Any(s => s.Uuid == CoffeeMachineConstants.DeviceInformationService);
            ModelNumber = await ReadDataUtf8(FindCharacteristic(CoffeeMachineConstants.ModelNumberCharacteristic), nameof(ModelNumber));
            SerialNumber = await ReadDataUtf8(FindCharacteristic(CoffeeMachineConstants.SerialNumberCharacteristic), nameof(SerialNumber));
            FirmwareRevision = await ReadDataUtf8(m_firmwareVersionCharacteristic, nameof(FirmwareRevision));
            HardwareRevision = await ReadDataUtf8(FindCharacteristic(CoffeeMachineConstants.HardwareRevisionCharacteristic), nameof(HardwareRevision));
            SoftwareRevision = await ReadDataUtf8(m_softwareRevisionCharacteristic, nameof(SoftwareRevision));
            ManufacturerName = await ReadDataUtf8(FindCharacteristic(CoffeeMachineConstants.ManufacturerNameCharacteristic), nameof(ManufacturerName));
        }

        private ICharacteristic FindCharacteristic(Uuid uuid) {
            return Peripheral.Services.SelectMany(s => s.Characteristics).FirstOrDefault(c => c.Uuid == uuid);
        }

        /// <summary>
        /// Reads the data from the characteristic as UTF8 string.
        /// </summary>
        /// <param name="characteristic">The characteristic.</param>
        /// <param name="logValueName">Name of the logical value.</param>
        /// <returns>The data.</returns>
        protected async Task<string> ReadDataUtf8(ICharacteristic characteristic, string logValueName = null) {
            string result = string.Empty;
            if (characteristic == null) {
                return result;
            }
            if (string.IsNullOrWhiteSpace(logValueName)) {
                logValueName = characteristic.Uuid.ToString();
            }
            try {
                byte[] data = await Peripheral.ReadDataAsync(characteristic, 5000);

                result = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                s_log.InfoFormat("Converted {0} to \"{1}\".", logValueName, result);
            }
            catch (Exception ex) {
                s_log.WarnFormat("Error while converting {0} into a UTF8 string value: {1}", logValueName, ex);
                s_log.Warn(ex.ToString());
                throw;
            }

            return result;
        }

        /// <summary>
        /// Handler for notifications received (call DataReceived event again).
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void m_notifyCharacteristic_NotificationReceived(object sender, NotificationReceivedEventArgs e) {
            s_log.InfoFormat("(NotifyChar)   : {0}", BinaryString.ToString(e.Data));
            m_dataReceived(this, new DataReceivedEventArgs(e.Data));
            m_frameReceiver.Append(e.Data, 0, e.Data.Length);
        }

        /// <summary>
        /// Writes the control point (i.e. the payload for a switch command).
        /// </summary>
        /// <param name="category">The category identifier.</param>
        /// <param name="command">The command identifier.</param>
        protected async Task WriteControlPoint(byte category, byte command) {
            CheckReady();
            byte[] data = new byte[] {
                category,
                command
            };
            s_log.InfoFormat("Write control point command \"0x{0:X2}{1:X2}\".", category, command);

            await m_controlPointCharacteristic.WriteDataAsync(data, 5000);
        }

        /// <summary>
        /// Transmits the data to the remote machine.
        /// </summary>
        /// <param name="data">The data to transmit.</param>
        public async Task TransmitData(byte[] data) {
            CheckReady();
            if (data == null) {
                throw new ArgumentNullException(nameof(data), "Data must not be null.");
            }

            int offset = 0;
            while (offset < data.Length) {
                int chunkSize = Math.Min(data.Length - offset, CoffeeMachineConstants.MaximumPayload);
                byte[] buffer = new byte[chunkSize];
                Array.Copy(data, offset, buffer, 0, chunkSize);

                await m_frameCharacteristic.WriteDataAsync(buffer, 5000);
                s_log.InfoFormat("Transmit data: {0}", BinaryString.ToString(buffer));
                offset += CoffeeMachineConstants.MaximumPayload;
            }
        }

        /// <summary>
        /// Transmits the frame into the remote device.
        /// </summary>
        /// <param name="frame">The frame to send.</param>
        public async Task TransmitFrame(Frame frame) {
            if (frame.IsReply && !App.Embedded.Buffer.a().HasKey) {
                throw new Exception("Command is not a valid value.");
            }
            byte[] address = frame.RequiresAck ? ExchangeResponse : null;
            byte[] data = FrameBuilder.Build(frame.Command, address, frame.Payload, frame.IsReply);
            await TransmitData(data);
        }

        /// <summary>
        /// Transmits the frame with the specified command and payload.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="payload">The payload.</param>
        public async Task TransmitFrame(string command, byte[] payload) {
            if (!App.Embedded.Buffer.a().HasKey) {
                throw new Exception("Command is not a valid value.");
            }

            byte[] data = FrameBuilder.Build(command, ExchangeResponse, payload, true);
            await TransmitData(data);
        }

        /// <summary>
        /// Gets the device name.
        /// </summary>
        /// <returns>A <see cref="Task{String}" /> representing the asynchronous operation.</returns>
        /// <exception cref="System.NotSupportedException">Service is not available.</exception>
        public async Task<string> GetDeviceName() {
            CheckReady();
            if (m_deviceNameCharacteristic == null) {
                throw new System.NotSupportedException("Service is not available.");
            }
            s_log.InfoFormat("Reading device name.");
            byte[] value = await m_deviceNameCharacteristic.ReadDataAsync(5000, CharacterisicOptions.None);
            return System.Text.Encoding.UTF8.GetString(value, 0, value.Length);
        }

        /// <summary>
        /// Sets the device name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>A <see cref="Task" /> representing the asynchronous operation.</returns>
        /// <exception cref="System.NotSupportedException">Service is not available.</exception>
        public async Task SetDeviceName(string name) {
            CheckReady();
            if (m_deviceNameCharacteristic == null) {
                throw new System.NotSupportedException("Service is not available.");
            }
            byte[] data = System.Text.Encoding.UTF8.GetBytes(name);
            s_log.InfoFormat("Write device name \"{0}\".", name);
            await m_deviceNameCharacteristic.WriteDataAsync(data, 5000);
        }

        /// <summary>
        /// Updates the device status.
        /// </summary>
        /// <param name="status">The remote device status.</param>
        /// <param name="triggerEvent">if set to <c>true</c> the status changed event is triggered.</param>
        /// <remarks>StatusChanged event is only triggered if the status is different and parameter triggerEvent contains a value of true.</remarks>
        public void UpdateStatus(uint status, bool triggerEvent) {
            var previousStatus = Status;
            Status = status;
            if (!triggerEvent || previousStatus == status) {
                return;
            }
            try {
                m_statusUpdated(this, new StatusUpdatedEventArgs(previousStatus, status));
            }
            catch (Exception ex) {
                s_log.Warn($"Exception occured when invoking {nameof(StatusUpdated)} event.", ex);
                s_log.Warn(ex.ToString());
            }
        }

        #region Scheduling

        /// <summary>
        /// Handles the asynchronous tasks.
        /// </summary>
        private async Task DoAsyncTask() {
            try {
                var active = true;

                while (active) {
                    var handles = new WaitHandle[] { m_cancelTask, m_connectedEvent, m_runAsyncEvent, m_doAsyncReadyEvent };
                    var handleIndex = WaitHandle.WaitAny(handles);
                    if (handleIndex == WaitHandle.WaitTimeout) {
                        continue;
                    }
                    if (ReferenceEquals(handles[handleIndex], m_cancelTask)) {
                        active = false;
                    }

                    if (ReferenceEquals(handles[handleIndex], m_connectedEvent)) {
                        var faulted = false;
                        try {
                            var payloadExchangeTask = new PayloadExchangeTask();
                            await payloadExchangeTask.Execute(this);
                            ExchangeResponse = payloadExchangeTask.ResponseBytes;
                            m_frameReceiver.Address = ExchangeResponse;
                        }
                        catch (Exception ex) {
                            s_log.Warn($"Exception occured at {nameof(PayloadExchangeTask)}: {ex}");
                            faulted = true;
                        }

                        if (faulted) {
                            try {
                                await Peripheral.DisconnectAsync(1000);
                            }
                            catch (Exception ex) {
                                s_log.Warn($"Exception occured while disconnecting: {ex}");
                            }
                        }
                    }

                    if (ReferenceEquals(handles[handleIndex], m_runAsyncEvent)) {
                        try {
                            var coffeeMachineTaskSoftwareVersion = new CoffeeMachineTaskSoftwareVersion();
                            await coffeeMachineTaskSoftwareVersion.Execute(this);
                        }
                        catch (Exception ex) {
                            s_log.Info($"Exception occured at {nameof(CoffeeMachineTaskSoftwareVersion)}: {ex}");
                            m_connectedEvent.Set();
                        }
                    }

                    if (ReferenceEquals(handles[handleIndex], m_doAsyncReadyEvent)) {
                        ICoffeeMachineTask task;
                        lock (m_doAsync) {
                            task = m_doAsync.Count > 0 ? m_doAsync.Dequeue() : null;
                        }
                        if (task != null) {
                            s_log.Info($"Start {task}...");
                            task.Done.Reset();
                            try {
                                await task.Execute(this);
                            }
                            catch (Exception ex) {
                                task.Exception = ex;
                                s_log.Warn(ex.ToString());
                            }
                            if (task.Exception != null) {
                                s_log.Info($"Task \"{task}\" completed.", task.Exception);
                            }
                            else {
                                s_log.Info($"Task \"{task}\" completed.");
                            }

                            task.Done.Set();
                            m_doAsyncReadyEvent.Set();
                        }
                    }
                }
            }
            catch (Exception ex) {
                s_log.Fatal("Exception occured in run loop of device.", ex);
                s_log.Warn(ex.ToString());
            }
        }

        /// <summary>
        /// Executes a task asynchronous.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <returns>The awaitable task waiting for that task.</returns>
        public async Task RunAsync(ICoffeeMachineTask task) {
            Run(task);
            await Task.Run(() => task.Done.WaitOne());
        }

        /// <summary>
        /// Queues a task for execution.
        /// </summary>
        /// <param name="task">The task.</param>
        public void Run(ICoffeeMachineTask task) {
            lock (m_doAsync) {
                task.Done.Reset();
                m_doAsync.Enqueue(task);
            }
            m_doAsyncReadyEvent.Set();
        }

        /// <summary>
        /// Activates this instance.
        /// </summary>
        protected override void Activate() {
            m_frameReceiver = new FrameReceiver();
            m_frameReceiver.FrameReceived += m_frameReceiver_FrameReceived;
            StateChanged += CoffeeMachine_StateChanged;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Dispose() {
            m_cancelTask.Set();
            m_asyncTask.Wait(2000);
            StateChanged -= CoffeeMachine_StateChanged;
            m_pollTimer?.Dispose();
            base.Dispose();
        }

        #endregion Scheduling
    }
}
