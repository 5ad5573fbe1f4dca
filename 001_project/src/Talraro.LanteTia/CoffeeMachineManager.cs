/*
 * Tracks Bluetooth LE coffee-machine peripherals and keeps a single selected machine enabled while
 * the others are disabled. The base manager asks CheckDiscovered whether to accept each
 * advertiser. It accepts one only when the manufacturer data carries the expected vendor id and
 * this manager's customer id. The PeripheralDiscovered handler passes the status word from later
 * advertisements to each matching managed machine. The selected machine's UUID is saved as JSON
 * through the storage provider whenever Selected changes, and the constructor restores it.
 * Selection, suspend/resume, saving and discovery handling all lock on this instance.
 */
using System;
using System.Linq;
using System.Reflection;

using Arendi.BleLibrary;
using Arendi.BleLibrary.Extention;
using Arendi.BleLibrary.Hal;
using Arendi.BleLibrary.Local;
using Arendi.BleLibrary.Remote;
using Arendi.BleLibrary.Utility;


using Arendi.DotNETLibrary;
using Arendi.DotNETLibrary.Threading;

using Newtonsoft.Json;
using Arendi.DotNETLibrary.Log;

namespace Talraro.LanteTia
{
    public class CoffeeMachineManager<T> : PeripheralManager<T>, ICoffeeMachineManager<T> where T : class, ICoffeeMachine,IDisposable
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Currently selected machine, or null. Only this peripheral is re-enabled by Resume, and
        /// CheckRemove never lets it be removed.
        /// </summary>
        private T _coffeeMachine;
        /// <summary>
        /// Factory that turns a UUID into a machine instance; LoadCoffeeMachine uses it to rebuild
        /// the stored selection.
        /// </summary>
        private readonly Func<Uuid, T> _getCoffeeMachine;

        public T Selected
        {
            get { return _coffeeMachine; }
            set
            {

                // With the class constraint this is a reference comparison, so reassigning the
                // same instance neither disables peripherals nor rewrites the stored
                // configuration.
                if (value == _coffeeMachine)
                {
                    return;
                }

                lock (this)
                {
                    // Every managed peripheral is disabled first, including the previous
                    // selection, so the setter leaves at most the new selection enabled.
                    foreach (var p in Peripherals)
                    {
                        if (p != null)
                            p.Mode = PeripheralMode.Disabled;
                    }

                    _coffeeMachine = value;

                    if (_coffeeMachine != null)
                    {
                        // Adding the machine to the managed list lets the discovery handler
                        // deliver status updates to it.
                        if (!Peripherals.Contains(_coffeeMachine))
                            Add(_coffeeMachine);

                        // While suspended the new selection stays disabled; Resume enables it
                        // later.
                        if (!IsSuspended)
                        {
                            _coffeeMachine.Mode = PeripheralMode.Enabled;
                        }
                    }

                    // This also runs for null, which stores a null UUID so a cleared selection
                    // survives a restart. SaveCoffeeMachine locks this again, which is allowed
                    // because Monitor locks are reentrant.
                    SaveCoffeeMachine();
                }

            }
        }

        private bool _isSuspended;
        public bool IsSuspended { get { return _isSuspended; } private set { _isSuspended = value; } }
        private ICoffeeMachineManagerStorageProvider _storageProvider;
        private ushort _customerId;
        private ICoffeeMachineManagerStorageProvider StorageProvider { get { return this._storageProvider; } set { this._storageProvider = value; } }
        public ushort CustomerId { get { return this._customerId; } private set { _customerId = value; } }

        /// <summary>
        /// The storage provider must be assigned before LoadCoffeeMachine, which does nothing
        /// without one. Restoring the selection goes through Selected and so writes the same UUID
        /// back.
        /// </summary>
        public CoffeeMachineManager(Func<Uuid, T> getCoffeeMachine, ushort customerId, ICoffeeMachineManagerStorageProvider storageProvider) : base(getCoffeeMachine)
        {
            _getCoffeeMachine = getCoffeeMachine;
            CustomerId = customerId;
            StorageProvider = storageProvider;
            Central.PeripheralDiscovered += Central_PeripheralDiscovered;
            LoadCoffeeMachine();
        }

        public void Dispose()
        {
            // Unsubscribing before the base dispose stops Central from calling into a disposed
            // manager.
            Central.PeripheralDiscovered -= Central_PeripheralDiscovered;
            base.Dispose();
        }

        #region "Methods"

        public void Suspend()
        {
            lock (this)
            {
                if (_coffeeMachine != null)
                    _coffeeMachine.Mode = PeripheralMode.Disabled;
                IsSuspended = true;
            }
        }

        public void Resume()
        {
            lock (this)
            {
                // The flag is cleared before enabling, matching Suspend, which disables before
                // setting it.
                IsSuspended = false;
                if (_coffeeMachine != null)
                    _coffeeMachine.Mode = PeripheralMode.Enabled;
            }
        }

        private void LoadCoffeeMachine()
        {
            if (StorageProvider == null) return;

            try
            {
                var configuration = StorageProvider.LoadConfiguration();
                // A null or empty result, for example when the file provider cannot read its file,
                // leaves the selection unset.
                if (!String.IsNullOrEmpty(configuration))
                {
                    var storedConfig = JsonConvert.DeserializeObject<StoredConfig>(configuration);
                    if (storedConfig != null)
                    {
                        if (storedConfig.Uuid != null)
                        {
                            // A malformed UUID string throws here and is caught below.
                            Selected = _getCoffeeMachine(new Uuid(storedConfig.Uuid));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so construction still succeeds, just without a
                // restored selection.
                _logger.Error("Could not read customer information", ex);
                _logger.Warn(ex.ToString());
            }

        }

        private class StoredConfig
        {
            /// <summary>
            /// Serialized as a JSON object with a single Uuid property.
            /// </summary>
            public string Uuid { get; set; }
        }

        private void SaveCoffeeMachine()
        {
            if (StorageProvider == null) return;

            lock (this)
            {
                try
                {
                    var customer = new StoredConfig();
                    var cm = Selected;
                    if (cm == null)
                    {
                        customer.Uuid = null;
                    }
                    else
                    {
                        customer.Uuid = cm.Uuid.ToString();
                    }

                    StorageProvider.SaveConfiguration(JsonConvert.SerializeObject(customer));
                }
                catch (Exception ex)
                {
                    _logger.Error("Could not save customer information", ex);
                    _logger.Warn(ex.ToString());
                }
            }
        }
        #endregion

        protected override bool CheckRemove(T peripheral)
        {
            // A peripheral is kept while it is enabled or selected. A disabled peripheral that is
            // not selected returns true and may be removed.
            if (peripheral.Mode == PeripheralMode.Enabled || ReferenceEquals(peripheral, _coffeeMachine))
            {
                return false;
            }

            return true;
        }
        private void Central_PeripheralDiscovered(object sender, PeripheralDiscoveredEventArgs e)
        {
            lock (this)
            {
                foreach (var cm in Peripherals)
                {

                    if (cm.Uuid == e.Peripheral.Uuid)
                    {
                        // The first eight bytes of manufacturer data hold the vendor id (0–1) and
                        // customer id (2–3), both little-endian, then a big-endian 32-bit status
                        // at offsets 4–7. For example, status bytes 00 00 01 02 give 258.
                        var data = e.AdvertiseInfoList.Find(AdvertiseInfoType.ManufacturerSpecificData);
                        if (data != null && data.Data.Length >= 8)
                        {
                            // The second argument is always true here.
                            cm.UpdateStatus(BufferAccess.ReadUInt32BigEndian(data.Data, 4), true);
                        }
                    }

                }
            }
        }

        protected override bool CheckDiscovered(IPeripheral peripheral, AdvertiseInfoList advertiseInfoList, int rssi)
        {
            var infos = advertiseInfoList.Find(AdvertiseInfoType.ManufacturerSpecificData);

            // Shorter payloads are rejected, because all three fields need eight bytes.
            if (infos != null && infos.Data.Length >= 8)
            {
                //
                // Check if vendor id and customer id are matching
                //
                if (BufferAccess.ReadUInt16LittleEndian(infos.Data, 0) != CoffeeMachine.VendorId)
                    return false;
                // The customer id is compared little-endian; 0x1234 must appear as bytes 34 12 at
                // offsets 2–3.
                if (BufferAccess.ReadUInt16LittleEndian(infos.Data, 2) != CustomerId)
                    return false;

                return true;

            }

            return false;
        }
    }
}
