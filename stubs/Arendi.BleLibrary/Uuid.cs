// Stand-in for Arendi.BleLibrary's Uuid: a 128-bit BLE uuid; four hex digits name a Bluetooth SIG uuid.
using System;

namespace Arendi.BleLibrary
{
    public sealed class Uuid : IEquatable<Uuid>
    {
        private readonly Guid _value;

        public Uuid(string uuid)
        {
            _value = Guid.Parse(uuid.Length == 4 ? $"0000{uuid}-0000-1000-8000-00805f9b34fb" : uuid);
        }

        public Uuid(Guid value)
        {
            _value = value;
        }

        public Guid ToGuid()
        {
            return _value;
        }

        public bool Equals(Uuid other)
        {
            return !ReferenceEquals(other, null) && other._value == _value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Uuid);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return _value.ToString();
        }

        public static bool operator ==(Uuid left, Uuid right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(Uuid left, Uuid right)
        {
            return !(left == right);
        }
    }
}
