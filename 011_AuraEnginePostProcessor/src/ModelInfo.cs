using Aura.Models.Entities;
using Newtonsoft.Json;

namespace Aura.Engine.PostProcessor
{
    /// <summary>
    ///     Model information about total layers, total height (mm) and bounding box for the printing.
    /// </summary>
    public class ModelInfo
    {
        /// <summary>
        ///     Gets the total layer count
        /// </summary>
        [JsonProperty("total_layers")]
        public int TotalLayers { get; set; }

        /// <summary>
        ///     Gets the height of total layer (mm)
        /// </summary>
        [JsonProperty("total_height")]
        public double TotalHeight { get; set; } // in mm

        /// <summary>
        ///     Gets the boundingBox minimum bound
        /// </summary>
        [JsonProperty("boundingbox_min")]
        public Point3D BoundingboxMin { get; set; }

        /// <summary>
        ///     Gets the boundingBox maximum bound
        /// </summary>
        [JsonProperty("boundingbox_max")]
        public Point3D BoundingboxMax { get; set; }

        /// <summary>
        ///     Gets the Macro layer height (mm)
        /// </summary>
        [JsonProperty("macro_layer_height")]
        public double MacroLayerHeight { get; set; }

        /// <summary>
        ///     Gets the Shell macro layer height (mm)
        /// </summary>
        [JsonProperty("shell_height")]
        public double ShellHeight { get; set; }

        /// <summary>
        ///     Gets the Perimeter plastic macro layer height (mm)
        /// </summary>
        [JsonProperty("plastic_perimeter_height")]
        public double PlasticPerimeterHeight { get; set; }

        /// <summary>
        ///     Gets the Infill macro layer height (mm)
        /// </summary>
        [JsonProperty("infill_height")]
        public double InfillHeight { get; set; }

        /// <summary>
        ///     Gets the Thick support layer height (mm)
        /// </summary>
        [JsonProperty("thick_support_layer_height")]
        public double ThickSupportLayerHeight { get; set; }
    }
}
