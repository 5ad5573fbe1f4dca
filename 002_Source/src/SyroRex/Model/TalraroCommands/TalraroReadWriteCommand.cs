/*
 * Read command extended with a write command string; CoffeeRecipe.Clone builds a fresh one for
 * each recipe item from the source item's three values.
 */
namespace SyroRex.Model.TalraroCommands
{
    public class TalraroReadWriteCommand : TalraroReadCommand
    {
        public string WriteCommandString { get; set; }

        public TalraroReadWriteCommand(short commandId, string readCommandString, string writeCommandString) : base(commandId, readCommandString)
        {
            WriteCommandString = writeCommandString;
        }
    }
}
