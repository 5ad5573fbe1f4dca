using System;

namespace Talraro.LanteTia
{
    /// <summary>
    /// provides data for the FrameReceived event
    /// </summary>
    public class FrameReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FrameReceivedEventArgs"/> class
        /// </summary>
        /// <param name="frame">The received frame</param>
        public FrameReceivedEventArgs(Frame frame)
        {
            Frame = frame;
        }

        /// <summary>
        /// Gets the received frame
        /// </summary>
        public Frame Frame { get; private set; }
    }
}
