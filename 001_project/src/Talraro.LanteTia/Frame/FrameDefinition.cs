/*
 * Describes an expected frame: its command, an Int32 payload value, and acknowledgement and reply
 * flags. The public constructor fixes RequiresAck to false and IsReply to true. The internal one
 * sets all four fields.
 */
using System;

namespace Talraro.LanteTia
{
    public class FrameDefinition
    {
        public String Command { get; private set; }

        internal Boolean RequiresAck { get; private set; }

        internal Boolean IsReply { get; private set; }

        public Int32 Payload { get; private set; }

        public FrameDefinition(String command, Int32 payload) : this(command, payload, false, true)
        {
        }

        internal FrameDefinition(String command, Int32 payload, Boolean requiresAck, Boolean isReply)
        {
            this.Command = command;
            
            this.Payload = payload;
            this.RequiresAck = requiresAck;
            this.IsReply = isReply;
        }
    }
}
