/*
 * Holds one diagnostics key/value pair, serialized as fieldKey and fieldValue. ReadCommand is
 * marked JsonIgnore, so it stays out of the JSON.
 */
using SyroRex.Model.TalraroCommands;
using Newtonsoft.Json;

namespace SyroRex.Model.CoffeeMachineDiagnostics
{
    public class DiagnosticsItem
    {
        #region Public Properties

        [JsonProperty("fieldKey")] public string DiagnosticsKey { get; set; }

        [JsonProperty("fieldValue")] public string DiagnosticsValue { get; set; }

        [JsonIgnore] public TalraroReadCommand ReadCommand { get; set; }

        #endregion
    }
}
