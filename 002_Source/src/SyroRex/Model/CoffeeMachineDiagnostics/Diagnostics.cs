/*
 * Holds a diagnostics payload serialized with Json.NET. Each JsonProperty attribute sets the JSON
 * key, so Token is written as HotlineCode and DiagnosticsItems as hotlineCallData. The constructor
 * starts with an empty item list, so the list is not null after construction.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyroRex.Model.CoffeeMachineDiagnostics
{
    public class Diagnostics
    {
        #region Constructors

        public Diagnostics()
        {
            DiagnosticsItems = new List<DiagnosticsItem>();
        }

        #endregion

        #region Public Properties

        [JsonProperty("HotlineCode")] public string Token { get; set; }

        [JsonProperty("hotlineCallData")] public IList<DiagnosticsItem> DiagnosticsItems { get; set; }

        [JsonProperty("images")] public string Images { get; set; }

        [JsonProperty("videos")] public string Videos { get; set; }

        #endregion
    }
}
