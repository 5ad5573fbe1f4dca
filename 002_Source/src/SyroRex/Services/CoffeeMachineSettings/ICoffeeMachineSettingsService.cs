using System.Collections.Generic;
using System.Threading.Tasks;
using SyroRex.Model.CoffeeMachineSettings;

namespace SyroRex.Services.CoffeeMachineSettings
{
    public interface ICoffeeMachineSettingsService
    {
        /// <summary>Reads the current value of each setting of the selected machine.</summary>
        Task<List<CoffeeMachineSetting>> ReadSettings();

        /// <summary>Writes the given settings back (and runs the commands that were asked for).</summary>
        Task WriteSettings(IEnumerable<CoffeeMachineSetting> settings);
    }
}
