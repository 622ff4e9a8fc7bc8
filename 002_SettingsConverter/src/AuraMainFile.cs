/*
 * Describes the serialized shape of a project file: a list of models with their layup data, a
 * session memento and a project name, with only members marked JsonProperty read or written. When
 * Json.NET builds it through the annotated constructor, each model's layup list is adjusted before
 * the object is used. Priorities that are missing or zero become the entry's list position. One
 * extra region is appended that spans the model's full Z range and copies the session profile's
 * layup rule. Layer-index entries and 3D points are small serializable holders.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Settings.LayupData;
using Settings.Memento;
using System.Collections.Generic;
using System.Linq;

namespace SettingsConverter
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AuraMainFile
    {
        [JsonProperty]
        public List<EntityWithLayupData> ModelsAndLayups { get; set; }

        [JsonProperty]
        public ISessionMemento Session { get; set; }

        [JsonProperty]
        public string ProjectName { get; set; }

        /// <summary>
        /// Json.NET matches these parameters to the JSON properties by name; the session parameter
        /// is the concrete SessionMemento, so the session is deserialized into that type rather
        /// than the interface.
        /// </summary>
        [JsonConstructor]
        public AuraMainFile(List<EntityWithLayupData> modelsAndLayups, SessionMemento session, string projectName)
            : this()
        {
            ModelsAndLayups = modelsAndLayups;
            // The conversion runs before Session is assigned and reads the session argument
            // directly, so any model with layup data needs a non-null session with a Profile; a
            // null model list skips the conversion entirely.
            if (ModelsAndLayups != null)
                BackwardCompabilityConverting(ModelsAndLayups, session);
            Session = session;
            ProjectName = projectName;
        }

        public AuraMainFile() { }

        private void BackwardCompabilityConverting(List<EntityWithLayupData> modelsAndLayups, SessionMemento sessionMemento)
        {
            foreach (var model in modelsAndLayups)
            {
                if (model.LayupDatas != null)
                {
                    for (int i = 0; i < model.LayupDatas.Count; i++)
                    {
                        var layupData = model.LayupDatas[i];
                        // Example: three entries with priorities null, 0 and 5 end up as 0, 1 and
                        // 5; an explicit non-zero priority is never overwritten.
                        if (layupData.RegionData.Priority is null || layupData.RegionData.Priority == 0)
                            layupData.RegionData.Priority = i;
                    }
                    // The appended region's priority is Count + 1, computed before the Add, so
                    // with three existing entries it gets 4; that is above any priority assigned
                    // by position, whose maximum is 2.
                    var regionData = new RegionData()
                    {
                        Priority = model.LayupDatas.Count + 1,
                        StartHeightMM = model.Points.Min(a => a.Z),
                        EndHeightMM = model.Points.Max(a => a.Z),
                        LayupRule = new LayupRule(sessionMemento.Profile.LayupRule),
                    };
                    // The appended entry always uses layer index 1, whatever indexes the existing
                    // entries carry.
                    var layupLayerIndex = new LayupDataLayerIndex() { RegionData = regionData, LayerIndex = 1 };
                    model.LayupDatas.Add(layupLayerIndex);
                }
            }
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class LayupDataLayerIndex
    {
        [JsonProperty] 
        public IRegionData RegionData { get; set; }

        [JsonProperty] 
        public int LayerIndex { get; set; }

        [JsonConstructor]
        public LayupDataLayerIndex(RegionData regionData, int layerIndex)
        {
            RegionData = regionData;
            LayerIndex = layerIndex;
        }

        public LayupDataLayerIndex() { }

        /// <summary>
        /// The copy gets its own RegionData built from the current one, so editing the clone's
        /// region leaves this instance's region unchanged.
        /// </summary>
        public LayupDataLayerIndex Clone()
        {
            return new LayupDataLayerIndex(new RegionData(RegionData), LayerIndex);
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public struct SerializationPoint3D
    {
        [JsonProperty]
        public double X { get; set; }
        [JsonProperty]
        public double Y { get; set; }
        [JsonProperty]
        public double Z { get; set; }

        [JsonConstructor]
        public SerializationPoint3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
