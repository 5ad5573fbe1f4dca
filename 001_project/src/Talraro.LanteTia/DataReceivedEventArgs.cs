using System;

namespace Talraro.LanteTia
{
    /// <summary>
    /// provides data for the DataReceived event
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataReceivedEventArgs"/> class
        /// </summary>
        /// <param name="data">The received bytes</param>
        public DataReceivedEventArgs(byte[] data)
        {
            Data = data;
        }

        /// <summary>
        /// Gets the received bytes
        /// </summary>
        public byte[] Data { get; private set; }
    }
}
