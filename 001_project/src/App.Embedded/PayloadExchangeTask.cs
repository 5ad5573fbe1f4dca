/*
 * Runs a challenge exchange with the machine. The constructor builds a CH request from 6 random
 * bytes and their CRC-16 check. Execute then accepts the CH answer only if it echoes the challenge
 * and carries a valid check over its first 14 bytes, otherwise it throws. On success it keeps the
 * answer's two address bytes in ResponseBytes.
 */
using Arendi.DotNETLibrary;
using Talraro.LanteTia;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace App.Embedded
{
    internal partial class PayloadExchangeTask : CoffeeMachineTaskRequestResponse
    {
        /// <summary>
        /// Kept so that Execute can compare it with the echo in the answer.
        /// </summary>
        private readonly byte[] _challenge;

        public byte[] ResponseBytes { get; private set; }

        public PayloadExchangeTask() : base(20)
        {
            using RandomNumberGenerator random = RandomNumberGenerator.Create();

            _challenge = new byte[6];

            random.GetBytes(_challenge);

            // Bytes 0-5 hold the challenge and bytes 6-7 its check from GetResponseDefinition;
            // bytes 8-13 stay zero.
            Byte[] request = new byte[14];

            byte[] responseDefinition = this.GetResponseDefinition(_challenge, 0, _challenge.Length);

            Array.Copy(_challenge, 0, request, 0, _challenge.Length);
            Array.Copy(responseDefinition, 0, request, 6, responseDefinition.Length);

            Request = new Frame(Talraro.LanteTia.ResponseFrame.Command.Challenge, request, false, true);

            // Only a CH frame with a 16-byte payload is expected as the reply.
            ExpectedResponseFrames = new FrameDefinition[]
            {
                new FrameDefinition(Talraro.LanteTia.ResponseFrame.Command.Challenge, 16)
            };
        }

        public override async Task Execute(ICoffeeMachine coffeeMachine)
        {
            await base.Execute(coffeeMachine);

            if(!Response.Command.Equals(Talraro.LanteTia.ResponseFrame.Command.Challenge))
            {
                throw new Exception(Strings.CoffeeMachine_Connection_Description_InvalidResponse_CommandNotFound);
            }

            byte[] challenge = new byte[6];
            byte[] address = new byte[2];
            byte[] responseDefinition = new byte[2];

            // Payload layout: bytes 0-5 hold the echoed challenge, 6-7 the address and 14-15 the
            // check. Bytes 8-13 enter only the check, which is recomputed over bytes 0-13.
            Array.Copy(Response.Payload, 0, challenge, 0, 6);
            Array.Copy(Response.Payload, 6, address, 0, 2);
            Array.Copy(Response.Payload, 14, responseDefinition, 0, 2);

            if (!Enumerable.SequenceEqual(challenge, _challenge))
            {
                throw new Exception(Strings.CoffeeMachine_Connection_Description_InvalidResponse_ChallengeMismatch);
            }

            if (!Enumerable.SequenceEqual(responseDefinition, this.GetResponseDefinition(Response.Payload, 0, 14)))
            {
                throw new Exception(Strings.CoffeeMachine_Connection_Description_InvalidResponse_ResponseDefinitionMismatch);
            }

            ResponseBytes = address;
        }

        public override string ToString()
        {
            return "CoffeeMachineTaskGetEncryptionKey";
        }
    }
}
