/*
 * Models a frame as a command string, payload bytes, and flags for acknowledgement and reply, and
 * offers a one-byte checksum helper. The public constructor sets both flags true. The internal one
 * lets callers choose them. The protected one gives subclasses an empty command and payload to
 * fill in through the protected setters.
 */
using Arendi.DotNETLibrary;
using System;

namespace Talraro.LanteTia
{
    public class Frame
    {
        public String Command { get; protected set; }

        internal Boolean RequiresAck { get; private set; }

        internal Boolean IsReply { get; private set; }

        public Byte[] Payload { get; protected set; }

        public Frame(String command, Byte[] payload) : this(command, payload, true, true)
        {
        }

        internal Frame(String command, Byte[] payload, Boolean requiresAck, Boolean isReply)
        {
            this.Command = command;
            this.RequiresAck = requiresAck;
            this.IsReply = isReply;
            // A null payload becomes an empty array, so Payload is not null after this
            // constructor.
            this.Payload = payload ?? new Byte[] { };
        }

        protected Frame()
        {
            this.Command = String.Empty;
            this.Payload = new Byte[] { };
        }

        /// <summary>
        /// Adds the bytes in the range into a byte, which wraps modulo 256 in the default unchecked
        /// context, then inverts every bit. For example, bytes 0x01 and 0x02 sum to 0x03, giving
        /// 0xFC.
        /// </summary>
        public static byte CalculateCrc(byte[] data, int offset, int count)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            if (offset > data.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(offset), "value must be between zero and data length");
            }

            if (offset + count > data.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(count), "value must be between zero and data length");
            }

            byte sum = 0;

            for (int i = 0; i < count; i++)
            {
                sum += data[offset + i];
            }

            return (byte)~sum;
        }

        public override string ToString()
        {
            // An empty payload prints as "<null>", the same as a null one.
            return string.Format("Command: {0}; Payload: {1}", this.Command, this.Payload != null && this.Payload.Length > 0 ? BinaryString.ToString(this.Payload) : "<null>");
        }
    }
}
