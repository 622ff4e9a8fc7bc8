using System.Collections.Generic;

namespace Aura.Engine.PostProcessor
{
    /// <summary>
    /// Print job information written into the G-code, keyed by extruder index.
    /// </summary>
    public interface IPrintJobInfo
    {
        IReadOnlyDictionary<int, IExtruderInfo> ExtruderInfos { get; }
    }
}
