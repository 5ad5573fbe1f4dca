/*
 * Holds one key in transformed form. Reading Salt creates a fresh random 16-byte salt and restarts
 * its age timer. Send transforms the given key with the combined key tables and that salt, but
 * only while the salt is within the configured age. Receive applies Transform again to the stored
 * bytes. Subclasses supply Transform.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace App.Embedded
{
    internal abstract class KeyedCipher : IByteChannel
    {
        private static readonly byte[] ReceiveIv = new byte[16];
        private static readonly byte[] SendKey = FirstKeyTable.Bytes.Concat(SecondKeyTable.Bytes).ToArray();

        protected abstract byte[] Transform(byte[] input, byte[] key, byte[] iv);

        private byte[] encryptedKey = new byte[0];
        private byte[] salt = new byte[16];
        private DateTime saltCreated = DateTime.UtcNow;

        protected KeyedCipher()
        {
        }

        public byte[] Salt
        {
            get
            {
                // Each read replaces the salt and restarts the age window that Send checks.
                salt = new byte[16];
                using (var generator = RandomNumberGenerator.Create())
                    generator.GetBytes(salt);
                saltCreated = DateTime.UtcNow;
                return salt;
            }
        }

        public void Send(byte[] customerKey)
        {
            // A stale salt, or a Transform that throws, leaves the previously stored value
            // unchanged.
            if (!IsSaltFresh())
                return;

            try
            {
                encryptedKey = Transform(customerKey, SendKey, salt);
            }
            catch (Exception)
            {
            }
        }

        public byte[] Receive()
        {
            try
            {
                return Transform(encryptedKey, FirstKeyTable.Bytes.Concat(SecondKeyTable.Bytes).ToArray(), ReceiveIv);
            }
            catch (Exception)
            {
            }

            // Any exception from Transform yields an empty array instead of propagating.
            return new byte[0];
        }

        public bool HasKey
        {
            get { return encryptedKey != null && encryptedKey.Length > 0; }
        }

        private bool IsSaltFresh()
        {
            TimeSpan age = DateTime.UtcNow - saltCreated;
            // The age limit in milliseconds comes from resource slot 0.
            return age < TimeSpan.FromMilliseconds(ResourceReader.GetDouble(0));
        }
    }
}
