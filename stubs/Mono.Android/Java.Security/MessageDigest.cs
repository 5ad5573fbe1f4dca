// Stand-in for Java.Security.MessageDigest of Mono.Android: the digests that the project uses, handed on to .NET's hashes.
using System;
using System.Security.Cryptography;

namespace Java.Security
{
    public sealed class MessageDigest
    {
        private readonly IncrementalHash _hash;

        private MessageDigest(HashAlgorithmName algorithm)
        {
            _hash = IncrementalHash.CreateHash(algorithm);
        }

        public static MessageDigest GetInstance(string algorithm)
        {
            // Only SHA-256, else ArgumentException. Java also offers SHA-1 and others, and throws
            // NoSuchAlgorithmException.
            if (!string.Equals(algorithm, "SHA-256", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException($"{algorithm} MessageDigest not available", nameof(algorithm));
            }
            return new MessageDigest(HashAlgorithmName.SHA256);
        }

        public void Update(byte[] input)
        {
            _hash.AppendData(input);
        }

        public byte[] Digest()
        {
            return _hash.GetHashAndReset();
        }
    }
}
