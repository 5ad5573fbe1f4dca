/*
 * Exposes one fixed byte array through a getter that returns the same shared instance each call.
 */
using System;

namespace App.Embedded
{
    internal static class FirstKeyTable
    {
        private static readonly Byte[] _bytes = new Byte[] { 0x00, 0x00, 0x00 };

        internal static Byte[] Bytes
        {
            get
            {
                return _bytes;
            }
        }
    }
}
