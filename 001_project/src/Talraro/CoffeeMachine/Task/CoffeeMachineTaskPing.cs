using System;
using System.Threading.Tasks;

namespace Talraro.LanteTia
{
    public class CoffeeMachineTaskPing : CoffeeMachineTaskRequestResponse
    {
        public CoffeeMachineTaskPing() : base(new Frame(FrameSignals.Ping), null)
        {
            ExpectedResponseFrames = new[] { new FrameDefinition(FrameSignals.Ping, 21) };
        }

        public override async Task Execute(ICoffeeMachine coffeeMachine)
        {
            await base.Execute(coffeeMachine);
            if(!Response.signalType.Equals(FrameSignals.Ping))
            {
                throw new Exception("Incorrect PING response.");
            }
            if (BlePacketProcessor.SignalLog.IsDebugEnabled)
            {
                BlePacketProcessor.SignalLog.Debug(String.Format("# PING echo received: {0}", Response.ToString()));
            }
        }

        public override string ToString()
        {
            return "PING";
        }
    }
}
