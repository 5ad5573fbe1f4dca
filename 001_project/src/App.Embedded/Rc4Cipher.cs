/*
 * Performs RC4-style processing. It builds the 256-byte state from the key returned by
 * Buffer.a().Receive(), then XORs count input bytes from inputOffset with the keystream into
 * output at outputOffset, so the same call both encrypts and decrypts.
 */
using System;

namespace App.Embedded
{
    internal class Rc4Cipher
    {
        internal static void Process(byte[] input, int inputOffset, byte[] output, int outputOffset, int count)
        {
            byte i = 0;
            byte j = 0;
            var random = new Random();
            var state = new byte[256];

            for (int n = 0; n < 256; n++)
                state[n] = (byte)n;

            byte[] key = Buffer.a().Receive();
            // An empty key would make the modulo below divide by zero, so an exception with a
            // resource message is raised first.
            if (key == null || key.Length == 0)
                throw new Exception(StringResources.GetString(19714));

            for (int n = 0; n < 256; n++)
            {
                // With j 250, state 10 and key byte 5, the sum 265 gives j 9.
                j = (byte)((j + state[n] + key[n % key.Length]) % 256);
                byte swap = state[n];
                state[n] = state[j];
                state[j] = swap;
            }

            // Once scheduling is done, the key bytes are overwritten with random values below a
            // resource-supplied bound, so the array no longer holds the key.
            for (int n = 0; n < key.Length; n++)
                key[n] = (byte)random.Next(ResourceReader.GetInt32(13));

            j = 0;
            // i and j are bytes, so their increments wrap at 256 without an explicit modulo.
            for (int p = 0; p < count; p++)
            {
                i++;
                byte first = state[i];
                j += first;
                byte second = state[j];
                state[i] = second;
                state[j] = first;
                first += second;
                output[outputOffset + p] = (byte)(input[inputOffset + p] ^ state[first]);
            }
        }
    }
}
