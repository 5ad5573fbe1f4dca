/*
 * Reassembles incoming frames from a byte stream that arrives in pieces, and raises FrameReceived
 * for each frame that matches a FrameDefinition; FrameBuilder lays out outgoing frames in the same
 * format. Append feeds the bytes one at a time into a fixed buffer. A start byte opens a frame and
 * arms a one-shot timer, and an end byte triggers an attempt to match the collected bytes. A match
 * needs the command, the exact length, a zero CRC result and, for definitions that require an ack,
 * the two Address bytes; for reply definitions the address, data and CRC first go through
 * Rc4Cipher.Process. Append and the timer callback share the buffer, the count and the timer under
 * a lock on the instance.
 */
using System;
using System.Text;
using System.Threading;
using Arendi.DotNETLibrary.Log;
using Talraro.LanteTia;

namespace App.Embedded
{
    internal class FrameReceiver
    {
        /// <summary>
        /// Longest frame the receiver holds. Once 128 bytes are buffered, the next byte resets the
        /// receiver and is dropped, whatever its value.
        /// </summary>
        private const int BufferSize = 128;
        private const int FrameTimeout = 1000; //1s

        private static readonly ILog Log = LogManager.GetLogger(StringResources.GetString(19811));
        private readonly byte[] buffer = new byte[BufferSize];

        /// <summary>
        /// Number of bytes of the current frame in buffer. At 0 the receiver waits for a start
        /// byte.
        /// </summary>
        private int count = 0;
        /// <summary>
        /// One-shot timer armed at the start byte. It is non-null only while a frame is open,
        /// because Reset disposes it and sets it to null.
        /// </summary>
        private Timer timer;

        #region Constructor

        public FrameReceiver()
        {
            // An empty handler lets ProcessFrame raise the event without a null check.
            FrameReceived = delegate { };
        }

        #endregion

        #region Address

        /// <summary>
        /// The two bytes that frames of ack-requiring definitions must carry right after their
        /// command. While it is null or not two bytes long, every such frame is dropped.
        /// </summary>
        public byte[] Address { get; set; }

        #endregion

        #region Event FrameReceived

        public event EventHandler<FrameReceivedEventArgs> FrameReceived;

        #endregion

        #region Public

        /// <summary>
        /// Each chunk can end in the middle of a frame, since buffer and count persist between
        /// calls. The lock keeps the bytes of one call together against OnTimeout, and
        /// FrameReceived handlers run while the lock is held.
        /// </summary>
        public void Append(byte[] data, int offset, int length)
        {
            lock (this)
                for (int i = 0; i < length; i++)
                    ProcessByte(data[offset + i]);
        }

        #endregion

        #region Private

        /// <summary>
        /// Runs from the timer when a frame has not ended within its due time, and discards the
        /// partial frame under the same lock as Append.
        /// </summary>
        private void OnTimeout(object state)
        {
            lock (this)
            {
                Log.Info(StringResources.GetString(19749));
                Reset();
            }
        }

        /// <summary>
        /// Returns to waiting for a start byte and disposes the timer, so the next frame arms a
        /// fresh one.
        /// </summary>
        private void Reset()
        {
            count = 0;
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }

            Log.Info(StringResources.GetString(19775));
        }

        private void ProcessByte(byte value)
        {
            // Between frames, every byte except the start byte (0x2A) is ignored.
            if (count <= 0)
            {
                if (value != ResourceReader.GetInt32(28))
                    return;

                Log.Info(StringResources.GetString(19785));

                if (timer != null)
                    timer.Dispose();

                // The due time is 1000 ms and the period is Timeout.Infinite, so the timer fires
                // at most once per frame.
                timer = new Timer(OnTimeout, null, ResourceReader.GetInt32(33), ResourceReader.GetInt32(34));
                buffer[count++] = value;
                return;
            }

            // Inside a frame a start byte is stored as plain data; only this length limit ends a
            // frame before its end byte.
            if (count >= BufferSize)
            {
                Reset();
                return;
            }

            buffer[count++] = value;

            // An end byte (0x0D) only triggers a match attempt. If no definition fits,
            // ProcessFrame returns without a reset, so the byte stays as data and a later end byte
            // can complete a longer frame.
            if (value == ResourceReader.GetInt32(30))
                ProcessFrame();
        }

        private void ProcessFrame()
        {
            // Fewer than 4 bytes cannot hold a start byte, one command byte, the CRC and an end
            // byte.
            if (count < ResourceReader.GetInt32(6))
                return;

            // Commands are one or two characters long, so both readings of the bytes after the
            // start byte are compared with each definition.
            string twoCharProtocol = Encoding.UTF8.GetString(buffer, 1, 2);
            string oneCharProtocol = Encoding.UTF8.GetString(buffer, 1, 1);

            foreach (FrameDefinition definition in FrameDefinitionManager.List)
            {
                string protocol = definition.Command;
                if (oneCharProtocol != protocol && twoCharProtocol != protocol)
                    continue;

                int addressLength = definition.RequiresAck ? 2 : 0;
                int dataSize = definition.Payload;
                // The length is start, command, optional 2-byte address, payload, CRC and end.
                // Example: a 2-character command that requires an ack, with a 4-byte payload,
                // needs 1 + 2 + 2 + 4 + 1 + 1 = 11 bytes.
                int expectedLength = 1 + protocol.Length + addressLength + dataSize + 1 + 1;
                if (expectedLength != count)
                    continue;

                // For reply definitions the address, payload and CRC are transformed in place
                // before the check. The start byte, the command and the end byte stay as they are.
                if (definition.IsReply)
                    Rc4Cipher.Process(buffer, 1 + protocol.Length, buffer, 1 + protocol.Length, addressLength + dataSize + 1);

                // The check starts at the command and runs over count - 2 bytes, and it must give
                // 0. On a failure the receiver resets, so no later definition is tried.
                if (Frame.CalculateCrc(buffer, 1, count - 2) != 0)
                {
                    Reset();
                    return;
                }

                bool valid = true;
                if (definition.RequiresAck)
                {
                    if (Address == null
                        || Address.Length != 2
                        || Address[0] != buffer[1 + protocol.Length]
                        || Address[1] != buffer[1 + protocol.Length + 1])
                    {
                        valid = false;
                    }
                }

                if (!valid)
                {
                    Reset();
                    return;
                }

                byte[] data;
                if (dataSize > 0)
                {
                    data = new byte[dataSize];
                    // The payload starts right after the address, or right after the command when
                    // the definition has no address.
                    Array.Copy(buffer, 1 + protocol.Length + addressLength, data, 0, dataSize);
                }
                else
                {
                    data = new byte[0];
                }

                var frame = new Frame(protocol, data, definition.RequiresAck, definition.IsReply);
                // The receiver resets right after this, so only the first definition that matches
                // yields a frame.
                FrameReceived(this, new FrameReceivedEventArgs(frame));
                Reset();
                return;
            }
        }

        #endregion
    }

    internal static class FrameBuilder
    {
        /// <summary>
        /// Builds the layout that FrameReceiver checks: start, command, optional address, data, CRC
        /// and end. Example: command "CH" with no address and 14 data bytes gives 1 + 2 + 14 + 1 +
        /// 1 = 19 bytes.
        /// </summary>
        public static byte[] Build(string protocol, byte[] address, byte[] data, bool encrypt = true)
        {
            if (protocol == null)
                throw new ArgumentNullException(StringResources.GetString(19838));

            if (address != null && address.Length != 2)
                throw new ArgumentException(StringResources.GetString(19846));

            byte[] protocolBytes = Encoding.UTF8.GetBytes(protocol);
            var frame = new byte[1 + protocolBytes.Length + (address != null ? 2 : 0) + (data != null ? data.Length : 0) + 1 + 1];

            int index = 0;
            frame[index++] = (byte)ResourceReader.GetInt32(28);

            Array.Copy(protocolBytes, 0, frame, index, protocolBytes.Length);
            index += protocolBytes.Length;

            if (address != null)
            {
                Array.Copy(address, 0, frame, index, 2);
                index += 2;
            }

            if (data != null)
            {
                Array.Copy(data, 0, frame, index, data.Length);
                index += data.Length;
            }

            frame[index] = Frame.CalculateCrc(frame, 1, index);
            index++;

            frame[index++] = (byte)ResourceReader.GetInt32(30);

            // With encrypt set, the address, data and CRC (everything after the command and before
            // the end byte) go through Rc4Cipher.Process in place. In the 19-byte example that is
            // 15 bytes from offset 3.
            if (encrypt)
                Rc4Cipher.Process(frame, protocolBytes.Length + 1, frame, protocolBytes.Length + 1, index - 2 - protocolBytes.Length);

            return frame;
        }
    }
}
