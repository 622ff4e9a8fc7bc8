using Newtonsoft.Json;

namespace Aura.Engine.PostProcessor {
    /// <inheritdoc cref="MaterialConsumptionInfo" />
    public class PlasticConsumptionInfo : MaterialConsumptionInfo {
        /// <inheritdoc />
        [JsonProperty("length")]
        public new double Length { get; set; }

        /// <inheritdoc />
        [JsonProperty("volume")]
        public double Volume { get; set; } // in cm³
    }
}
