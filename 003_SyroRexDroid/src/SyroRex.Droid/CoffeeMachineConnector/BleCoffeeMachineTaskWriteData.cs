using System.Linq;
using Talraro.LanteTia;

namespace SyroRex.Droid.CoffeeMachineConnector
{
    /// <summary>
    /// Sends a write frame (HW, HB, HE, HD) and waits for the machine's answer: acknowledge (A) or refusal (N).
    /// </summary>
    public class BleCoffeeMachineTaskWriteData : CoffeeMachineTaskRequestResponse
    {
        public const string Acknowledge = "A";
        public const string Refusal = "N";

        private static readonly FrameDefinition[] ResponseFrames =
        {
            new FrameDefinition(Acknowledge, 0),
            new FrameDefinition(Refusal, 0)
        };

        public BleCoffeeMachineTaskWriteData(Frame frame, int? timeoutInMs = null)
            : base(frame, ResponseFrames, timeoutInMs ?? DefaultResponseTimeout)
        {
            Register(ResponseFrames);
        }

        /// <summary>
        /// Adds the app's response frames to the frame definitions of the library, once.
        /// </summary>
        internal static void Register(params FrameDefinition[] definitions)
        {
            foreach (FrameDefinition definition in definitions)
            {
                if (!FrameDefinitionManager.List.Any(d => d.Command == definition.Command && d.Payload == definition.Payload))
                {
                    FrameDefinitionManager.Add(definition);
                }
            }
        }

        public override string ToString()
        {
            return $"{nameof(BleCoffeeMachineTaskWriteData)} {Request?.Command}";
        }
    }
}
