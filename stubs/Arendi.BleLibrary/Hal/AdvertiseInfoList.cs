// Stand-in for Arendi.BleLibrary's advertising data: the (length, type, data) structures of an advertisement.
using System.Collections.Generic;
using System.Linq;

namespace Arendi.BleLibrary.Hal
{
    public enum AdvertiseInfoType : byte
    {
        Flags = 0x01,
        CompleteLocalName = 0x09,
        ManufacturerSpecificData = 0xFF
    }

    public class AdvertiseInfo
    {
        public AdvertiseInfo(AdvertiseInfoType type, byte[] data)
        {
            Type = type;
            Data = data;
        }

        public AdvertiseInfoType Type { get; }

        public byte[] Data { get; }
    }

    public class AdvertiseInfoList : List<AdvertiseInfo>
    {
        /// <summary>Reads the structures of a scan record; a truncated one ends the list.</summary>
        public static AdvertiseInfoList Parse(byte[] scanRecord)
        {
            var list = new AdvertiseInfoList();
            int index = 0;
            while (index < scanRecord.Length && scanRecord[index] > 0 && index + 1 + scanRecord[index] <= scanRecord.Length)
            {
                int length = scanRecord[index];
                list.Add(new AdvertiseInfo((AdvertiseInfoType)scanRecord[index + 1], scanRecord.Skip(index + 2).Take(length - 1).ToArray()));
                index += 1 + length;
            }
            return list;
        }

        public AdvertiseInfo Find(AdvertiseInfoType type)
        {
            return this.FirstOrDefault(i => i.Type == type);
        }
    }
}
