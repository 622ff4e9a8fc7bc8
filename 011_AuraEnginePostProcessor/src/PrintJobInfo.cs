using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Aura.Engine.PostProcessor
{
    /// <inheritdoc cref="IPrintJobInfo" />
    public class PrintJobInfo : IPrintJobInfo
    {
        /// <inheritdoc />
        [JsonProperty("time")]
        public int PrintTime { get; set; } // in s.

        /// <inheritdoc />
        [JsonProperty("extruders")]
        private Dictionary<int, ExtruderInfo> _extruders = new Dictionary<int, ExtruderInfo>();

        /// <inheritdoc />
        [JsonProperty("model_info")]
        public ModelInfo ModelInfo { get; set; }

        /// <inheritdoc />
        IReadOnlyDictionary<int, IExtruderInfo> IPrintJobInfo.ExtruderInfos =>
            _extruders.ToDictionary(item => item.Key, item => (IExtruderInfo)item.Value);

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintJobInfo"/> class.
        /// </summary>
        public PrintJobInfo()
        {
            // This repeats the field initializer, so the dictionary always starts empty.
            _extruders = new Dictionary<int, ExtruderInfo>();
        }

        /// <summary>
        /// Adds the information about the extruder.
        /// </summary>
        /// <param name="extruderId">The extruder identifier.</param>
        /// <param name="extruderInfo">The extruder information.</param>
        public void AddExtruderInfo(int extruderId, ExtruderInfo extruderInfo)
        {
            // The first info added for an extruder id wins, and later calls with the same id are
            // ignored.
            if (!_extruders.ContainsKey(extruderId)) { _extruders[extruderId] = extruderInfo; }
        }
    }
}
