/*
 * Base for coffee-machine tasks, with a shared helper that sends one frame and awaits a matching
 * reply. The helper attaches a temporary FrameReceived handler that filters frames by command and
 * payload length and signals a local event on a match. It then transmits and waits, and the
 * handler is detached afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Arendi.DotNETLibrary.Log;

namespace Talraro.LanteTia
{
    public abstract class CoffeeMachineTask : ICoffeeMachineTask
    {
        public const int DefaultTimeout = 1000;
        public int Timeout { get; private set; }
        public AutoResetEvent Done { get; private set; }
        public Exception Exception { get; set; }
        protected static readonly ILog Log = LogManager.GetLogger("Talraro.CoffeeMachineTask");

        protected CoffeeMachineTask(int timeout = DefaultTimeout)
        {
            Timeout = timeout;
            Done = new AutoResetEvent(false);
        }

        public abstract Task Execute(ICoffeeMachine coffeeMachine);

        public static async Task<Frame> RequestResponse(ICoffeeMachine coffeeMachine, Frame request, IEnumerable<FrameDefinition> expectedResponseFrames, int timeout)
        {
            using AutoResetEvent autoResetEvent = new AutoResetEvent(false);
            Frame frameReceived = null;
            EventHandler<FrameReceivedEventArgs> eventHandler = (sender, args) =>
            {
                // A null list accepts the first frame of any kind. A non-null but empty list
                // matches nothing, so the call ends in a timeout.
                if (expectedResponseFrames != null)
                {
                    var condition = false;
                    foreach (var frameDefinition in expectedResponseFrames)
                    {
                        // A frame matches only if both its command and its exact payload length
                        // agree; for example, a PING reply must have a payload length of 21.
                        if (args.Frame.Command.Equals(frameDefinition.Command) && args.Frame.Payload.Length == frameDefinition.Payload)
                        {
                            condition = true;
                            break;
                        }
                    }
                 
                    if (!condition)
                    {
                        //Continue waiting
                        return;
                    }
                }
                frameReceived = args.Frame;
                autoResetEvent.Set();
            };
            // Subscribed before transmitting so that a reply arriving during TransmitFrame is not
            // missed.
            coffeeMachine.FrameReceived += eventHandler;
            bool responseReceived;
            try
            {
                coffeeMachine.TransmitFrame(request);
                if(Log.IsDebugEnabled)
                {
                    Log.DebugFormat("Frame \"{0}\" sent, wait for response {1} ...", request.Command, timeout);
                }
                // The blocking wait runs on a pool thread, and WaitOne returns false once timeout
                // milliseconds pass without a match.
                responseReceived = await Task.Run(() => autoResetEvent.WaitOne(timeout));
            }
            finally
            {
                // Detaches even when TransmitFrame throws.
                coffeeMachine.FrameReceived -= eventHandler;
            }
            if (!responseReceived)
            {
                throw new ResponseTimeoutException(request);
            }
            return frameReceived;
        }
    }
}
