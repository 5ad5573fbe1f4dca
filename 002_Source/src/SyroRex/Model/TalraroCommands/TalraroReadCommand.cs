/*
 * Read command keyed by a short id. The one-argument constructor supplies "HR" as the read command
 * string, and both properties stay settable afterwards.
 */
using SyroRex.Adapters.Communication;

namespace SyroRex.Model.TalraroCommands
{
    public class TalraroReadCommand
    {
        public string ReadCommandString { get; set; }
        public short CommandId { get; set; }

        public TalraroReadCommand(short commandId) : this(commandId, "HR")
        {
        }

        public TalraroReadCommand(short commandId, string readCommandString)
        {
            CommandId = commandId;
            ReadCommandString = readCommandString;
        }
    }
}
