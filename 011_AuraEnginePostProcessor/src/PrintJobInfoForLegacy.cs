/*
 * Holds a print time and per-extruder consumption records keyed by extruder id, read from or
 * written to JSON under "time" and "extruders".
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Aura.Engine.PostProcessor
{
    public class PrintJobInfoForLegacy: IPrintJobInfo
    {
        [JsonProperty("time")]
        public int PrintTime { get; set; }
        /// <summary>
        /// Builds a new dictionary on every access, so callers get a snapshot that later
        /// AddExtruderInfo calls do not change.
        /// </summary>
        IReadOnlyDictionary<int, IExtruderInfo> IPrintJobInfo.ExtruderInfos { get { return ExtruderInfos.ToDictionary(p => p.Key, p => (IExtruderInfo)p.Value); } }
        /// <summary>
        /// Private, but Newtonsoft still serializes it because of the JsonProperty attribute.
        /// </summary>
        [JsonProperty("extruders")]
        private Dictionary<int, ExtruderInfoForLegacy> ExtruderInfos = new Dictionary<int, ExtruderInfoForLegacy>();

        public PrintJobInfoForLegacy()
        {
            ExtruderInfos = new Dictionary<int, ExtruderInfoForLegacy>();
        }

        public void AddExtruderInfo(int extruderId, ExtruderInfoForLegacy extruderInfo)
        {
            // The first record for an id wins; a later one with the same id is silently ignored.
            if (!ExtruderInfos.ContainsKey(extruderId))
            {
                ExtruderInfos[extruderId] = extruderInfo;
            }
        }
    }
}
