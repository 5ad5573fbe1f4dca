// Stand-in for Android.Bluetooth's device, GATT connection, services and characteristics over the in-process radio.
// The device side (a device stand-in) fills Services, sets ScanRecord and Name, and answers through
// ReadRequest/WriteRequest and BluetoothGatt.NotifyCharacteristicChanged; the central side connects with ConnectGatt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Bluetooth
{
    [Flags]
    public enum GattProperty
    {
        Read = 2,
        WriteNoResponse = 4,
        Write = 8,
        Notify = 16
    }

    public enum ProfileState
    {
        Disconnected = 0,
        Connected = 2
    }

    public enum GattStatus
    {
        Success = 0
    }

    public class BluetoothDevice
    {
        private readonly List<BluetoothGatt> _connections = new List<BluetoothGatt>();

        public BluetoothDevice(string address)
        {
            Address = address;
            ScanRecord = new byte[0];
            Rssi = -60;
        }

        public string Address { get; }

        public string Name { get; set; }

        /// <summary>Gets or sets the advertising data (length, type, data structures).</summary>
        public byte[] ScanRecord { get; set; }

        public int Rssi { get; set; }

        /// <summary>Gets the GATT services that the device serves.</summary>
        public IList<BluetoothGattService> Services { get; } = new List<BluetoothGattService>();

        public IReadOnlyList<BluetoothGatt> Connections
        {
            get { lock (_connections) return _connections.ToArray(); }
        }

        /// <summary>Occurs on the device side when a central connected.</summary>
        public event EventHandler<BluetoothGatt> Connected;

        /// <summary>Occurs on the device side when a central disconnected or the device left range.</summary>
        public event EventHandler<BluetoothGatt> Disconnected;

        /// <summary>Puts the device in radio range: it advertises and accepts connections.</summary>
        public void StartAdvertising()
        {
            BluetoothAdapter.DefaultAdapter.Join(this);
        }

        /// <summary>Takes the device out of radio range: its connections drop.</summary>
        public void StopAdvertising()
        {
            BluetoothAdapter.DefaultAdapter.Leave(this);
            foreach (var gatt in Connections)
            {
                gatt.Disconnect();
            }
        }

        /// <summary>Connects a central to this device.</summary>
        public BluetoothGatt ConnectGatt(BluetoothGattCallback callback)
        {
            if (BluetoothAdapter.DefaultAdapter.GetRemoteDevice(Address) != this)
            {
                throw new InvalidOperationException($"Device {Address} is not in range.");
            }
            var gatt = new BluetoothGatt(this, callback);
            lock (_connections)
            {
                _connections.Add(gatt);
            }
            Connected?.Invoke(this, gatt);
            callback.OnConnectionStateChange(gatt, GattStatus.Success, ProfileState.Connected);
            return gatt;
        }

        internal void Drop(BluetoothGatt gatt)
        {
            lock (_connections)
            {
                if (!_connections.Remove(gatt))
                {
                    return;
                }
            }
            Disconnected?.Invoke(this, gatt);
        }
    }

    public abstract class BluetoothGattCallback
    {
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
        {
        }

        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, byte[] value)
        {
        }
    }

    /// <summary>One connection between a central and a device.</summary>
    public class BluetoothGatt
    {
        private readonly BluetoothGattCallback _callback;
        private readonly HashSet<BluetoothGattCharacteristic> _notifying = new HashSet<BluetoothGattCharacteristic>();

        internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
        {
            Device = device;
            _callback = callback;
            IsConnected = true;
            Services = new List<BluetoothGattService>();
        }

        public BluetoothDevice Device { get; }

        public bool IsConnected { get; private set; }

        public IList<BluetoothGattService> Services { get; private set; }

        public bool DiscoverServices()
        {
            CheckConnected();
            Services = Device.Services.ToList();
            return true;
        }

        public byte[] ReadCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            CheckConnected();
            var value = characteristic.ReadRequest != null ? characteristic.ReadRequest(this) : characteristic.Value;
            return (byte[])(value ?? new byte[0]).Clone();
        }

        public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic, byte[] value)
        {
            CheckConnected();
            value = (byte[])value.Clone();
            if (characteristic.WriteRequest != null)
            {
                characteristic.WriteRequest(this, value);
            }
            else
            {
                characteristic.Value = value;
            }
            return true;
        }

        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            CheckConnected();
            lock (_notifying)
            {
                if (enable)
                {
                    _notifying.Add(characteristic);
                }
                else
                {
                    _notifying.Remove(characteristic);
                }
            }
            return true;
        }

        /// <summary>Device side: sends a notification to this central if it enabled them.</summary>
        public bool NotifyCharacteristicChanged(BluetoothGattCharacteristic characteristic, byte[] value)
        {
            lock (_notifying)
            {
                if (!IsConnected || !_notifying.Contains(characteristic))
                {
                    return false;
                }
            }
            _callback.OnCharacteristicChanged(this, characteristic, (byte[])value.Clone());
            return true;
        }

        public void Disconnect()
        {
            lock (_notifying)
            {
                if (!IsConnected)
                {
                    return;
                }
                IsConnected = false;
                _notifying.Clear();
            }
            Device.Drop(this);
            _callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected);
        }

        public void Close()
        {
            Disconnect();
        }

        private void CheckConnected()
        {
            if (!IsConnected)
            {
                throw new InvalidOperationException("Not connected.");
            }
        }
    }

    public class BluetoothGattService
    {
        public BluetoothGattService(Guid uuid)
        {
            Uuid = uuid;
        }

        public Guid Uuid { get; }

        public IList<BluetoothGattCharacteristic> Characteristics { get; } = new List<BluetoothGattCharacteristic>();

        public bool AddCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            Characteristics.Add(characteristic);
            return true;
        }
    }

    public class BluetoothGattCharacteristic
    {
        public BluetoothGattCharacteristic(Guid uuid, GattProperty properties)
        {
            Uuid = uuid;
            Properties = properties;
        }

        public Guid Uuid { get; }

        public GattProperty Properties { get; }

        /// <summary>Gets or sets the value that a read returns when no ReadRequest answers it.</summary>
        public byte[] Value { get; set; }

        /// <summary>Device side: answers a read of a connected central.</summary>
        public Func<BluetoothGatt, byte[]> ReadRequest { get; set; }

        /// <summary>Device side: takes a write of a connected central.</summary>
        public Action<BluetoothGatt, byte[]> WriteRequest { get; set; }
    }
}
