/*
 * Liveness check that sends a PING frame with no payload and succeeds only when a PING reply with
 * a payload length of 21 arrives in time.
 */
using System;
using System.Threading.Tasks;

namespace Talraro.LanteTia
{
    public class CoffeeMachineTaskPing : CoffeeMachineTaskRequestResponse
    {
        public CoffeeMachineTaskPing() : base(new Frame(ResponseFrame.Command.Ping, null), null)
        {
            // Set after the base constructor, which received null; Execute reads this property
            // when it runs, so the filter still applies.
            ExpectedResponseFrames = new[] { new FrameDefinition(ResponseFrame.Command.Ping, 21) };
        }

        public override async Task Execute(ICoffeeMachine coffeeMachine)
        {
            await base.Execute(coffeeMachine);
            if(!Response.Command.Equals(ResponseFrame.Command.Ping))
            {
                throw new Exception("Incorrect PING response.");
            }
            if (Log.IsDebugEnabled)
            {
                Log.Debug(String.Format("# PING echo received: {0}", Response.ToString()));
            }
        }

        public override string ToString()
        {
            return "PING";
        }
    }
}
