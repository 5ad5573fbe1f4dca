// Stand-in for Arendi.BleLibrary's PeripheralManager<T>: once its Central scans (Central.StartScan), creates a
// peripheral for each new device that CheckDiscovered accepts, and removes those not seen for a while that CheckRemove
// lets go. Each peripheral is held once, by reference, whatever its Equals and GetHashCode do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Arendi.BleLibrary.Hal;
using Arendi.BleLibrary.Local;
using Arendi.BleLibrary.Remote;

namespace Arendi.BleLibrary.Extention
{
    public class PeripheralManager<T> : IDisposable where T : class, IManagedPeripheral
    {
        /// <summary>Time after the last advertisement when a peripheral counts as gone, in milliseconds.</summary>
        public const int LostAfter = 3000;

        private readonly Func<Uuid, T> _create;
        private readonly Dictionary<T, DateTime> _peripherals = new Dictionary<T, DateTime>(ReferenceEqualityComparer.Instance);
        private readonly Timer _lostTimer;

        public PeripheralManager(Func<Uuid, T> create)
        {
            _create = create;
            Central = new Central();
            Central.PeripheralDiscovered += OnPeripheralDiscovered;
            _lostTimer = new Timer(OnLostTimer, null, 1000, 1000);
        }

        public Central Central { get; }

        /// <summary>Gets the peripherals found and added, in the order they came.</summary>
        public IReadOnlyList<T> Peripherals
        {
            get { lock (this) return _peripherals.Keys.ToList(); }
        }

        /// <summary>Occurs when a peripheral was added or removed.</summary>
        public event EventHandler PeripheralsChanged;

        public void Add(T peripheral)
        {
            lock (this)
            {
                if (_peripherals.ContainsKey(peripheral))
                {
                    return;
                }
                _peripherals.Add(peripheral, DateTime.UtcNow);
            }
            PeripheralsChanged?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dispose()
        {
            Central.StopScan();
            _lostTimer.Dispose();
            foreach (var peripheral in Peripherals)
            {
                (peripheral as IDisposable)?.Dispose();
            }
        }

        protected virtual bool CheckDiscovered(IPeripheral peripheral, AdvertiseInfoList advertiseInfoList, int rssi)
        {
            return true;
        }

        protected virtual bool CheckRemove(T peripheral)
        {
            return true;
        }

        private void OnPeripheralDiscovered(object sender, PeripheralDiscoveredEventArgs e)
        {
            lock (this)
            {
                var known = _peripherals.Keys.FirstOrDefault(p => p.Uuid == e.Peripheral.Uuid);
                if (known != null)
                {
                    _peripherals[known] = DateTime.UtcNow;
                    return;
                }
                if (!CheckDiscovered(e.Peripheral, e.AdvertiseInfoList, e.Rssi))
                {
                    return;
                }
            }
            Add(_create(e.Peripheral.Uuid));
        }

        private void OnLostTimer(object state)
        {
            List<T> lost;
            lock (this)
            {
                var limit = DateTime.UtcNow.AddMilliseconds(-LostAfter);
                lost = _peripherals.Where(p => p.Value < limit && CheckRemove(p.Key)).Select(p => p.Key).ToList();
                lost.ForEach(p => _peripherals.Remove(p));
            }
            foreach (var peripheral in lost)
            {
                (peripheral as IDisposable)?.Dispose();
            }
            if (lost.Count > 0)
            {
                PeripheralsChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
