/*
 * Describes one machine setting as data: a title, an id, a read/write command with its command
 * strings, the selectable options keyed by raw bytes, and the chosen value.
 */
using System.Collections.Generic;
using SyroRex.Model.TalraroCommands;

namespace SyroRex.Model.CoffeeMachineSettings
{
    public class CoffeeMachineSetting
    {
        public CoffeeMachineSetting()
        {
            // Starts as a two-byte zero array, so SelectedValue is never null right after
            // construction.
            SelectedValue = new byte[2];
        }

        public TalraroReadWriteCommand ReadWriteCommand { get; set; }
        /// <summary>
        /// Byte-array keys compare by reference, so a lookup needs the same array instance, not
        /// equal contents.
        /// </summary>
        public Dictionary<byte[], string> SelectableValues { get; set; } = new Dictionary<byte[], string>();
        public string WriteCommandString { get; set; }
        public string ReadCommandString { get; set; }
        public short CommandId { get; set; }
        public string Title { get; set; }
        public byte[] SelectedValue { get; set; }
    }

    public class CoffeemachineSettingBoolean : CoffeeMachineSettingWithSubTitle
    {
       
    }
}
