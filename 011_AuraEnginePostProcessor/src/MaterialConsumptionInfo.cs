using Newtonsoft.Json;

namespace Aura.Engine.PostProcessor
{
    /// <inheritdoc cref="IMaterialConsumptionInfo" />
    public class MaterialConsumptionInfo : IMaterialConsumptionInfo
    {
        /// <inheritdoc />
        [JsonProperty("name")]
        public string MaterialName { get; set; }
        
        /// <inheritdoc />
        [JsonProperty("weight")]
        public double Weight { get; set; } // in g.
        
        /// <inheritdoc />
        [JsonProperty("cost")]
        public double Cost { get; set; } // in money (no currency)
    }
}
