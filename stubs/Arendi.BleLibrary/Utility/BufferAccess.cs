// Stand-in for Arendi.BleLibrary's BufferAccess: reads numbers out of byte buffers.
using System;
using System.Buffers.Binary;

namespace Arendi.BleLibrary.Utility
{
    public static class BufferAccess
    {
        public static ushort ReadUInt16LittleEndian(byte[] buffer, int offset)
        {
            return BinaryPrimitives.ReadUInt16LittleEndian(new ReadOnlySpan<byte>(buffer, offset, 2));
        }

        public static uint ReadUInt32BigEndian(byte[] buffer, int offset)
        {
            return BinaryPrimitives.ReadUInt32BigEndian(new ReadOnlySpan<byte>(buffer, offset, 4));
        }
    }
}
