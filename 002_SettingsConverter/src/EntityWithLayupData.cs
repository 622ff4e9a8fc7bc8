using Newtonsoft.Json;
using System.Collections.Generic;

namespace SettingsConverter
{
    /// <summary>
    /// One model of the older project file: its mesh as points and triangles, its layups and its
    /// switches. ProjectSettingFactory turns it into SettingsDB's EntityWithLayupData.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class EntityWithLayupData
    {
        [JsonProperty]
        public List<SerializationPoint3D> Points { get; set; }

        [JsonProperty]
        public List<devDept.Geometry.SmoothTriangle> Triangles { get; set; }

        [JsonProperty]
        public List<LayupDataLayerIndex> LayupDatas { get; set; }

        [JsonProperty]
        public string ModelName { get; set; }

        /// <summary>
        /// Unset means the model is printed.
        /// </summary>
        [JsonProperty]
        public bool? Enabled { get; set; }

        public bool TrueEnabled => Enabled ?? true;

        /// <summary>
        /// Unset means the layup data is not applied.
        /// </summary>
        [JsonProperty]
        public bool? EnableData { get; set; }

        public bool TrueEnableData => EnableData ?? false;
    }
}
