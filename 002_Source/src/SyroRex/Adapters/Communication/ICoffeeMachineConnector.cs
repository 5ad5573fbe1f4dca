using System.Collections.Generic;
using System.Threading.Tasks;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Adapters.Communication
{
    /// <summary>
    /// Connection of the app to its coffee machines. The platform implements it over its BLE stack; the core's services
    /// read and write the machine's values through it by their command ids (addresses).
    /// </summary>
    public interface ICoffeeMachineConnector
    {
        /// <summary>True while the selected coffee machine is connected and its key handshake is done.</summary>
        bool Ready { get; }

        /// <summary>The app-level model of the selected coffee machine (recipes and settings of its model), or null.</summary>
        ICoffeeMachine SelectedCoffeeMachine { get; }

        /// <summary>The model that the serial number of the selected coffee machine names.</summary>
        CoffeeMachineModel SelectedCoffeeMachineModel { get; }

        /// <summary>Every coffee machine the connector holds a model for.</summary>
        IEnumerable<ICoffeeMachine> AllCoffeeMachines { get; }

        /// <summary>Reads a number (frame HR). Returns 0 when the machine gives no value.</summary>
        Task<int> ReadNumericValue(short commandId);

        /// <summary>Writes a number (frame HW). False when the machine refuses it.</summary>
        Task<bool> WriteNumericValue(short commandId, int value);

        /// <summary>Reads a text (frame HA). Returns null when the machine gives no value.</summary>
        Task<string> ReadString(short commandId);

        /// <summary>Writes a text of at most 20 bytes (frame HB). False when the machine refuses it.</summary>
        Task<bool> WriteString(short commandId, string value);

        /// <summary>Sets a number back to its factory value (frame HD).</summary>
        Task<bool> SetDefaultNumericValue(short commandId);

        /// <summary>Runs a machine command (frame HE): factory resets, start of the temporary recipe, cancel, ...</summary>
        Task<bool> ExecuteCommand(short commandId);
    }
}
