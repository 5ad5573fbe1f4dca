using System;

namespace App.Embedded
{
    internal partial class PayloadExchangeTask
    {
        /// <summary>
        /// Computes the check of a challenge or its response: CRC-16/CCITT (polynomial 0x1021, start 0xFFFF), big-endian.
        /// </summary>
        internal byte[] GetResponseDefinition(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= (ushort)(data[offset + i] << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return new byte[] { (byte)(crc >> 8), (byte)crc };
        }
    }
}
