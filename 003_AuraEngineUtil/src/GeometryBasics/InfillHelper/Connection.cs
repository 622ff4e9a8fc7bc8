using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;

namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

/// <summary>
/// Links the end of one segment to a target segment and node through the segments in between.
/// </summary>
public class Connection
{
    public (StartFlag startFlag, Segment segment) From { get; set; }
    public (StartFlag startFlag, Segment segment, InfillNode node) To { get; set; }
    /// <summary>
    /// Has no default list; callers must assign it before use.
    /// </summary>
    public List<Segment> Segments { get; set; } = null!;
    /// <summary>
    /// Identity of the link: its two ends (flags and segments) and the target node.
    /// </summary>
    public int Hash => System.HashCode.Combine(From.startFlag, From.segment, To.startFlag, To.segment, To.node);
}
