/*
 * Holds one material's consumption as JSON keys name, cons, cons-m and cons-g, whose public
 * properties implicitly satisfy the interface.
 */
using Newtonsoft.Json;

namespace Aura.Engine.PostProcessor
{
    public class MaterialConsumptionInfoForLegacy: IMaterialConsumptionInfo
    {
        [JsonProperty("name")]
        public string MaterialName { get; set; }
        [JsonProperty("cons")]
        public double Consumption { get; set; }
        [JsonProperty("cons-m")]
        public double ConsumptionM { get; set; }
        [JsonProperty("cons-g")]
        public double ConsumptionG { get; set; }
    }
}
