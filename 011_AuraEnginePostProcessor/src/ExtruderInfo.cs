/*
 * Holds one extruder's nozzle diameter and its plastic and fiber consumption, read and written
 * under the JSON keys shown, and hands the consumption objects to callers of the interface.
 */
using Newtonsoft.Json;

namespace Aura.Engine.PostProcessor
{
    /// <inheritdoc cref="IExtruderInfo" />
    public class ExtruderInfo : IExtruderInfo
    {
        /// <inheritdoc />
        [JsonProperty("nozzle_diameter")]
        public double NozzleDiameter { get; set; } // in mm

        /// <inheritdoc />
        [JsonProperty("p")]
        public PlasticConsumptionInfo Plastic { get; set; }

        /// <inheritdoc />
        [JsonProperty("f")]
        public FiberConsumptionInfo Fiber { get; set; }

        /// <summary>
        /// Returns the same PlasticConsumptionInfo instance typed as the interface, while JSON uses
        /// the concrete public property.
        /// </summary>
        IMaterialConsumptionInfo IExtruderInfo.Plastic => Plastic;

        /// <summary>
        /// Returns the Fiber instance as is, so it is null until set.
        /// </summary>
        IMaterialConsumptionInfo IExtruderInfo.Fiber => Fiber;
    }
}
