/*
 * JSON model for diagnostic configuration: an "Items" array whose entries map "Id" to a short
 * ParameterId and "Description" to ParameterDescription.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SyroRex.Model.Configuration
{
    public class ConfigDiagnostic
    {
        [JsonProperty("Items")]
        public IList<ConfigDiagnosticItem> ConfigDiagnosticItems { get; set; }
    }

    public class ConfigDiagnosticItem
    {
        [JsonProperty("Id")]
        public short ParameterId { get; set; }
        [JsonProperty("Description")]
        public string ParameterDescription { get; set; }
    }
}
