/*
 * Maps the selected machine's settings to numeric reads and writes through the connector. The type
 * of each setting decides how it is handled: times are converted, commands run on request, images
 * are skipped, and every other setting is split into two bytes. ReadSettings fills in the
 * machine's own setting objects, so WriteSettings can send back the same instances after the UI
 * edits them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyroRex.Adapters.Communication;
using SyroRex.Model.CoffeeMachineSettings;

namespace SyroRex.Services.CoffeeMachineSettings
{
    /// <summary>
    /// Reads and writes the settings of the selected coffee machine: a value as two bytes (high, low) of the number at
    /// its command id; a time as minutes since midnight (one address) or hours and minutes (two addresses); a command
    /// runs (HE) when its status asks for it.
    /// </summary>
    public class CoffeeMachineSettingsService : ICoffeeMachineSettingsService
    {
        private readonly ICoffeeMachineConnector _connector;

        public CoffeeMachineSettingsService(ICoffeeMachineConnector connector)
        {
            _connector = connector;
        }

        public async Task<List<CoffeeMachineSetting>> ReadSettings()
        {
            var settings = new List<CoffeeMachineSetting>();
            // If the connector is not ready or no machine is selected, the result is an empty list
            // rather than null.
            if (!_connector.Ready || _connector.SelectedCoffeeMachine == null)
            {
                return settings;
            }

            // These are the machine's own objects: values are set on them in place, and the
            // returned list shares them.
            foreach (CoffeeMachineSetting setting in _connector.SelectedCoffeeMachine.CoffeeMachineSettings)
            {
                switch (setting)
                {
                    case CoffeeMachineSettingTime time:
                        // A time that cannot be read keeps whatever DateTimeValue it already had.
                        if (time.IsReadable)
                        {
                            time.DateTimeValue = await ReadTime(time);
                        }
                        break;
                    // Commands and images have nothing to read, but they are still added to the
                    // list.
                    case CoffeeMachineSettingCommand _:
                    case CoffeeMachineSettingImage _:
                        break;
                    default:
                        int value = await _connector.ReadNumericValue(setting.CommandId);
                        // Splits the low 16 bits into high and low bytes. For example, 258
                        // (0x0102) becomes {1, 2}; bits above 16 are dropped.
                        setting.SelectedValue = new[] { (byte)(value >> 8), (byte)value };
                        break;
                }

                settings.Add(setting);
            }

            return settings;
        }

        public async Task WriteSettings(IEnumerable<CoffeeMachineSetting> settings)
        {
            // A null collection is ignored, just like a connector that is not ready.
            if (!_connector.Ready || settings == null)
            {
                return;
            }

            foreach (CoffeeMachineSetting setting in settings)
            {
                switch (setting)
                {
                    case CoffeeMachineSettingCommand command:
                        // Only commands flagged for sending run. The boolean result of
                        // ExecuteCommand is recorded as CommandSent or CommandFailed.
                        if (command.Status == SettingsCommandStatus.RequestForCommandToBeSent)
                        {
                            command.Status = await _connector.ExecuteCommand(command.CommandId)
                                ? SettingsCommandStatus.CommandSent
                                : SettingsCommandStatus.CommandFailed;
                        }
                        break;
                    case CoffeeMachineSettingTime time:
                        if (time.IsWritable)
                        {
                            await WriteTime(time);
                        }
                        break;
                    case CoffeeMachineSettingImage _:
                        break;
                    default:
                        // The inverse of the read: {1, 2} becomes 1 << 8 | 2 = 258. SelectedValue
                        // must hold at least two bytes.
                        await _connector.WriteNumericValue(setting.CommandId, setting.SelectedValue[0] << 8 | setting.SelectedValue[1]);
                        break;
                }
            }
        }

        private async Task<DateTime> ReadTime(CoffeeMachineSettingTime time)
        {
            int value = await _connector.ReadNumericValue(time.ReadWriteCommand.CommandId);
            if (time.TimeType == TimeType.OneAddress)
            {
                // One address holds minutes since midnight: 90 becomes 01:30. Values of 1440 or
                // more roll into later days, and only the time of day matters.
                return new DateTime(2000, 1, 1).AddMinutes(value);
            }

            int minutes = await _connector.ReadNumericValue(time.ReadWriteCommandMinutes.CommandId);
            // With two addresses, the first read is the hour and the second the minute: 7 and 45
            // give 07:45. An hour above 23 or a minute above 59 throws
            // ArgumentOutOfRangeException.
            return new DateTime(2000, 1, 1, value, minutes, 0);
        }

        private async Task WriteTime(CoffeeMachineSettingTime time)
        {
            DateTime value = time.DateTimeValue;
            if (time.TimeType == TimeType.OneAddress)
            {
                // Only the time of day is written; 01:30 becomes 90. The date part is ignored.
                await _connector.WriteNumericValue(time.ReadWriteCommand.CommandId, value.Hour * 60 + value.Minute);
                return;
            }

            await _connector.WriteNumericValue(time.ReadWriteCommand.CommandId, value.Hour);
            await _connector.WriteNumericValue(time.ReadWriteCommandMinutes.CommandId, value.Minute);
        }
    }
}
