/*
 * Thrown as a TimeoutException when a request frame gets no response. It carries that frame and
 * names its command in the message.
 */
using System;

namespace Talraro.LanteTia
{
    public class ResponseTimeoutException : TimeoutException
    {
        public Frame Request { get; private set; }

        public ResponseTimeoutException(Frame request) : base(string.Format("No response to frame \"{0}\".", request.Command))
        {
            Request = request;
        }
    }
}
