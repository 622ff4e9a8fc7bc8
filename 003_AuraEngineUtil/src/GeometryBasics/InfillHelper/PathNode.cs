/*
 * One step of a path: the node visited and the segment and side through which the path enters and
 * leaves it.
 */
namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public struct PathNode
{
    public InfillNode               InfillNode { get; set; }
    public (StartFlag, Segment)             Enter      { get; set; }
    public (StartFlag, Segment)             Exit       { get; set; }
    public bool IsIndifferent { get; set; }
}
