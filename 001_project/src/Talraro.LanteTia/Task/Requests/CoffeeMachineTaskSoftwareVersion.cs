/*
 * Asks the machine for its software version by sending a SoftwareVersion frame with an empty
 * payload, then parses the reply. Execute runs the base request-response exchange first and reads
 * Response only after it completes. A reply carrying another command throws instead of being
 * parsed.
 */
using Arendi.DotNETLibrary;
using System;
using System.Threading.Tasks;

namespace Talraro.LanteTia
{
    public class CoffeeMachineTaskSoftwareVersion : CoffeeMachineTaskRequestResponse
    {
        public CoffeeMachineSoftwareVersion SoftwareVersion { get; private set; }

        public CoffeeMachineTaskSoftwareVersion() : base(new Frame(ResponseFrame.Command.SoftwareVersion, null), null, 20)
        {
        }

        public override async Task Execute(ICoffeeMachine coffeeMachine)
        {
            await base.Execute(coffeeMachine);

            if (!Response.Command.Equals(ResponseFrame.Command.SoftwareVersion))
            {
                throw new Exception(Strings.CoffeeMachine_Connection_Description_InvalidResponse_CommandNotFound);
            }

            SoftwareVersion = new CoffeeMachineSoftwareVersion(Response.Payload);
        }

        public override String ToString()
        {
            return nameof(CoffeeMachineTaskSoftwareVersion);
        }
    }
}
