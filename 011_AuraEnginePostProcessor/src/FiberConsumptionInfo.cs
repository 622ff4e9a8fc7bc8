using Newtonsoft.Json;

namespace Aura.Engine.PostProcessor
{
    /// <inheritdoc cref="MaterialConsumptionInfo" />
    public class FiberConsumptionInfo : MaterialConsumptionInfo
    {
        /// <inheritdoc />
        [JsonProperty("length")]
        public new double Length { get; set; } // in m
    }
}
