// Stand-in for the phone's Bluetooth LE radio (Android.Bluetooth of Mono.Android), in process:
// devices (device stand-ins such as the simulated coffee machine) advertise on it and serve GATT,
// the BLE stack scans and connects through it. Reads, writes and notifications are delivered at once.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Android.Bluetooth
{
    /// <summary>Receives the advertisements of the devices in range while a scan runs.</summary>
    public interface ILeScanCallback
    {
        void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord);
    }

    public sealed class BluetoothAdapter
    {
        /// <summary>Time between two advertisements of a device, in milliseconds.</summary>
        public const int AdvertisingInterval = 100;

        private readonly List<BluetoothDevice> _inRange = new List<BluetoothDevice>();
        private readonly List<ILeScanCallback> _scanners = new List<ILeScanCallback>();
        private readonly Timer _timer;

        private BluetoothAdapter()
        {
            _timer = new Timer(OnAdvertise, null, Timeout.Infinite, Timeout.Infinite);
        }

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public bool StartLeScan(ILeScanCallback callback)
        {
            lock (_scanners)
            {
                if (!_scanners.Contains(callback))
                {
                    _scanners.Add(callback);
                }
                if (_scanners.Count == 1)
                {
                    _timer.Change(0, Timeout.Infinite);
                }
            }
            return true;
        }

        public void StopLeScan(ILeScanCallback callback)
        {
            lock (_scanners)
            {
                _scanners.Remove(callback);
            }
        }

        /// <summary>Gets the device in range with that address, or null when none is.</summary>
        public BluetoothDevice GetRemoteDevice(string address)
        {
            lock (_inRange)
            {
                return _inRange.LastOrDefault(d => d.Address == address);
            }
        }

        internal void Join(BluetoothDevice device)
        {
            lock (_inRange)
            {
                if (!_inRange.Contains(device))
                {
                    _inRange.Add(device);
                }
            }
        }

        internal void Leave(BluetoothDevice device)
        {
            lock (_inRange)
            {
                _inRange.Remove(device);
            }
        }

        private void OnAdvertise(object state)
        {
            ILeScanCallback[] scanners;
            BluetoothDevice[] devices;
            lock (_scanners)
            {
                scanners = _scanners.ToArray();
            }
            lock (_inRange)
            {
                devices = _inRange.ToArray();
            }
            foreach (var device in devices)
            {
                foreach (var scanner in scanners)
                {
                    scanner.OnLeScan(device, device.Rssi, device.ScanRecord);
                }
            }
            lock (_scanners)
            {
                if (_scanners.Count > 0)
                {
                    _timer.Change(AdvertisingInterval, Timeout.Infinite);
                }
            }
        }
    }
}
