/*
 * Maps one extruder's JSON entry, with plastic under key "p" and fiber under "f", and hands both
 * out through the interface as the same objects.
 */
using Newtonsoft.Json;

namespace Aura.Engine.PostProcessor
{
    public class ExtruderInfoForLegacy: IExtruderInfo
    {
        [JsonProperty("p")]
        public MaterialConsumptionInfoForLegacy Plastic { get; set; }
        IMaterialConsumptionInfo IExtruderInfo.Plastic { get { return Plastic; } }
        [JsonProperty("f")]
        public MaterialConsumptionInfoForLegacy Fiber { get; set; }
        IMaterialConsumptionInfo IExtruderInfo.Fiber { get { return Fiber; } }
    }
}
