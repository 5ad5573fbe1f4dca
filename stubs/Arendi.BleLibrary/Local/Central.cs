// Stand-in for Arendi.BleLibrary's Central: scans the in-process radio (Android.Bluetooth) and reports each advertisement.
using System;
using System.Collections.Generic;
using Android.Bluetooth;
using Arendi.BleLibrary.Hal;
using Arendi.BleLibrary.Remote;

namespace Arendi.BleLibrary.Local
{
    public class Central : ILeScanCallback
    {
        private readonly Dictionary<string, IPeripheral> _peripherals = new Dictionary<string, IPeripheral>();

        /// <summary>Occurs for each advertisement of a device in range while scanning.</summary>
        public event EventHandler<PeripheralDiscoveredEventArgs> PeripheralDiscovered;

        public void StartScan()
        {
            BluetoothAdapter.DefaultAdapter.StartLeScan(this);
        }

        public void StopScan()
        {
            BluetoothAdapter.DefaultAdapter.StopLeScan(this);
        }

        void ILeScanCallback.OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord)
        {
            IPeripheral peripheral;
            lock (_peripherals)
            {
                if (!_peripherals.TryGetValue(device.Address, out peripheral))
                {
                    peripheral = new Peripheral(device);
                    _peripherals.Add(device.Address, peripheral);
                }
            }
            PeripheralDiscovered?.Invoke(this, new PeripheralDiscoveredEventArgs(peripheral, AdvertiseInfoList.Parse(scanRecord), rssi));
        }
    }

    public class PeripheralDiscoveredEventArgs : EventArgs
    {
        public PeripheralDiscoveredEventArgs(IPeripheral peripheral, AdvertiseInfoList advertiseInfoList, int rssi)
        {
            Peripheral = peripheral;
            AdvertiseInfoList = advertiseInfoList;
            Rssi = rssi;
        }

        public IPeripheral Peripheral { get; }

        public AdvertiseInfoList AdvertiseInfoList { get; }

        public int Rssi { get; }
    }
}
