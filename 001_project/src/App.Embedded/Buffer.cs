using System;
using System.Linq;
using Java.Security;

namespace App.Embedded
{
    /// <summary>
    /// Holds the key channel of the library: the customer key, kept transformed.
    /// </summary>
    internal static class Buffer
    {
        private static readonly KeyedCipher channel = new DigestKeyedCipher();

        internal static KeyedCipher a()
        {
            return channel;
        }
    }

    /// <summary>
    /// Transforms with a SHA-256 counter stream of the key: applied twice it gives the input back.
    /// The stream depends on the key alone, so the salt only limits when a key is accepted.
    /// </summary>
    internal class DigestKeyedCipher : KeyedCipher
    {
        protected override byte[] Transform(byte[] input, byte[] key, byte[] iv)
        {
            var output = new byte[input.Length];
            for (int block = 0; block * 32 < input.Length; block++)
            {
                MessageDigest digest = MessageDigest.GetInstance("SHA-256");
                digest.Update(key);
                digest.Update(BitConverter.GetBytes(block));
                byte[] stream = digest.Digest();
                for (int i = block * 32; i < Math.Min(input.Length, block * 32 + 32); i++)
                    output[i] = (byte)(input[i] ^ stream[i - block * 32]);
            }

            return output;
        }
    }
}
