// Stand-in for Arendi.BleLibrary's remote peripheral: a device on the in-process radio (Android.Bluetooth),
// named by a uuid that holds its address. The radio answers at once, so the timeouts are never reached.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Bluetooth;
using Arendi.BleLibrary.Service;

namespace Arendi.BleLibrary.Remote
{
    public class Peripheral : BluetoothGattCallback, IPeripheral
    {
        private BluetoothDevice _device;
        private BluetoothGatt _gatt;
        private List<Characteristic> _characteristics = new List<Characteristic>();

        public Peripheral(Uuid uuid)
        {
            Uuid = uuid;
            Address = string.Join(":", Enumerable.Range(0, 6).Select(i => uuid.ToString().Substring(24 + 2 * i, 2))).ToUpperInvariant();
            Services = new List<IService>();
        }

        public Peripheral(BluetoothDevice device) : this(ToUuid(device.Address))
        {
            _device = device;
        }

        public Uuid Uuid { get; }

        public string Address { get; }

        public string Name => (BluetoothAdapter.DefaultAdapter.GetRemoteDevice(Address) ?? _device)?.Name;

        public bool IsConnected => _gatt != null && _gatt.IsConnected;

        public IList<IService> Services { get; private set; }

        public event EventHandler Disconnected;

        public static Uuid ToUuid(string address)
        {
            return new Uuid("00000000-0000-0000-0000-" + address.Replace(":", string.Empty));
        }

        public Task ConnectAsync(int timeout)
        {
            _device = BluetoothAdapter.DefaultAdapter.GetRemoteDevice(Address) ?? throw new InvalidOperationException($"Peripheral {Address} is not in range.");
            _gatt = _device.ConnectGatt(this);
            return Task.CompletedTask;
        }

        public Task DisconnectAsync(int timeout)
        {
            _gatt?.Disconnect();
            return Task.CompletedTask;
        }

        public Task<IList<IService>> DiscoverServicesAsync(int timeout)
        {
            var gatt = Gatt;
            gatt.DiscoverServices();
            _characteristics = new List<Characteristic>();
            Services = gatt.Services.Select(s => (IService)new GattService(s, s.Characteristics.Select(c => Add(new Characteristic(this, c))).ToList())).ToList();
            return Task.FromResult(Services);
        }

        public Task<byte[]> ReadDataAsync(ICharacteristic characteristic, int timeout)
        {
            return characteristic.ReadDataAsync(timeout);
        }

        public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
        {
            if (newState == ProfileState.Disconnected && gatt == _gatt)
            {
                Disconnected?.Invoke(this, EventArgs.Empty);
            }
        }

        public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, byte[] value)
        {
            _characteristics.FirstOrDefault(c => c.Native == characteristic)?.Notify(value);
        }

        private BluetoothGatt Gatt => IsConnected ? _gatt : throw new InvalidOperationException($"Peripheral {Address} is not connected.");

        private ICharacteristic Add(Characteristic characteristic)
        {
            _characteristics.Add(characteristic);
            return characteristic;
        }

        private class GattService : IService
        {
            public GattService(BluetoothGattService service, IList<ICharacteristic> characteristics)
            {
                Uuid = new Uuid(service.Uuid);
                Characteristics = characteristics;
            }

            public Uuid Uuid { get; }

            public IList<ICharacteristic> Characteristics { get; }
        }

        private class Characteristic : ICharacteristic
        {
            private readonly Peripheral _peripheral;

            public Characteristic(Peripheral peripheral, BluetoothGattCharacteristic native)
            {
                _peripheral = peripheral;
                Native = native;
                Uuid = new Uuid(native.Uuid);
            }

            public BluetoothGattCharacteristic Native { get; }

            public Uuid Uuid { get; }

            public event EventHandler<NotificationReceivedEventArgs> NotificationReceived;

            public Task<byte[]> ReadDataAsync(int timeout, CharacterisicOptions options = CharacterisicOptions.None)
            {
                return Task.FromResult(_peripheral.Gatt.ReadCharacteristic(Native));
            }

            public Task WriteDataAsync(byte[] data, int timeout)
            {
                _peripheral.Gatt.WriteCharacteristic(Native, data);
                return Task.CompletedTask;
            }

            public Task EnableNotificationAsync(int timeout)
            {
                _peripheral.Gatt.SetCharacteristicNotification(Native, true);
                return Task.CompletedTask;
            }

            public void Notify(byte[] value)
            {
                NotificationReceived?.Invoke(this, new NotificationReceivedEventArgs(value));
            }
        }
    }
}
