/*
 * Generic task that sends its Request through the shared RequestResponse helper and keeps the
 * matched reply in Response. The timeout goes both to the base Timeout and to ResponseTimeout.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talraro.LanteTia
{
    public class CoffeeMachineTaskRequestResponse : CoffeeMachineTask
    {
        public const int DefaultResponseTimeout = 2500;

        public int ResponseTimeout {get; protected set;}
        public Frame Request { get; protected set; }
        public Frame Response { get; private set; }
        public IEnumerable<FrameDefinition> ExpectedResponseFrames { get; protected set; }

        public CoffeeMachineTaskRequestResponse(Frame request, IEnumerable<FrameDefinition> expectedResponseFrames = null, int responseTimeout = DefaultResponseTimeout) : base(responseTimeout)
        {
            Request = request;
            ExpectedResponseFrames = expectedResponseFrames;
            ResponseTimeout = responseTimeout;
        }

        /// <summary>
        /// Leaves Request and the filter null for subclasses, which must set Request before Execute
        /// runs.
        /// </summary>
        protected CoffeeMachineTaskRequestResponse(int responseTimeout = DefaultResponseTimeout) : base(responseTimeout)
        {
            Request = null;
            ExpectedResponseFrames = null;
            ResponseTimeout = responseTimeout;
        }

        public override async Task Execute(ICoffeeMachine coffeeMachine)
        {
            // On timeout the exception propagates and Response keeps its prior value, which is
            // null on first use.
            Response = await RequestResponse(coffeeMachine, Request, ExpectedResponseFrames, ResponseTimeout);
        }
    }
}
