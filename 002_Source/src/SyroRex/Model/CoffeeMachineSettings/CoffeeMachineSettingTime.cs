/*
 * Represents a machine setting that holds a DateTime value with a TimeType field, a read/write
 * command for minutes, and flags marking whether it may be read or written. These are all plain
 * settable members with no logic.
 */
using System;
using SyroRex.Model.TalraroCommands;

namespace SyroRex.Model.CoffeeMachineSettings
{
    public class CoffeeMachineSettingTime : CoffeeMachineSetting
    {
        #region Public Fields

        public TimeType TimeType;

        #endregion

        #region Constructors

        public CoffeeMachineSettingTime()
        {
        }

        #endregion

        #region Public Properties

        public TalraroReadWriteCommand ReadWriteCommandMinutes { get; set; }

        public DateTime DateTimeValue { get; set; }
        public bool IsReadable { get; set; }
        public bool IsWritable { get; set; }

        #endregion
    }
}
