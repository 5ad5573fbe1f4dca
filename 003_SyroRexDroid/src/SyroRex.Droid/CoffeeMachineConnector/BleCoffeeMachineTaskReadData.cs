using System;
using System.Linq;
using System.Threading.Tasks;
using Talraro.LanteTia;

namespace SyroRex.Droid.CoffeeMachineConnector
{
    /// <summary>
    /// Sends a read frame (HR for a number, HA for a text: command id as payload) and gives the value bytes of the
    /// answer (4 bytes of a number, 20 of a text), or null when the machine refuses (N).
    /// </summary>
    public class BleCoffeeMachineTaskReadData : CoffeeMachineTaskRequestResponse
    {
        public const string ReadNumber = "HR";
        public const string ReadText = "HA";
        private const int IdLength = 2;

        private static readonly FrameDefinition[] ResponseFrames =
        {
            new FrameDefinition(ReadNumber, IdLength + 4),
            new FrameDefinition(ReadText, IdLength + 20),
            new FrameDefinition(BleCoffeeMachineTaskWriteData.Refusal, 0)
        };

        public BleCoffeeMachineTaskReadData(Frame frame, int? timeoutInMs = null)
            : base(frame, ResponseFrames, timeoutInMs ?? DefaultResponseTimeout)
        {
            BleCoffeeMachineTaskWriteData.Register(ResponseFrames);
        }

        /// <summary>
        /// The value bytes of the answer, null when the machine gave none.
        /// </summary>
        public byte[] Result { get; private set; }

        public override async Task Execute(ICoffeeMachine coffeeMachine)
        {
            Result = null;
            await base.Execute(coffeeMachine);

            if (Response.Command == Request.Command && Response.Payload.Take(IdLength).SequenceEqual(Request.Payload.Take(IdLength)))
            {
                Result = Response.Payload.Skip(IdLength).ToArray();
            }
        }

        public override string ToString()
        {
            return $"{nameof(BleCoffeeMachineTaskReadData)} {Request?.Command}";
        }
    }
}
