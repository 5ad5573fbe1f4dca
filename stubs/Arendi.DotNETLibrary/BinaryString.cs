// Stand-in for Arendi.DotNETLibrary's BinaryString (hex text of byte buffers for logs): only the members that the project calls.
using System;

namespace Arendi.DotNETLibrary
{
    public static class BinaryString
    {
        public static string ToString(byte[] data)
        {
            return data == null ? string.Empty : BitConverter.ToString(data).Replace('-', ' ');
        }
    }
}
