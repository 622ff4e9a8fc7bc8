using System.Collections.Generic;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Holds information on a closed island, from which the order of an infill
    /// operation is calculated.
    /// Uses the polygons of layer parts.
    /// </summary>
    public record ToolpathIsland(
        // The index of this island in a chain of islands, meaning this island's
        // position in the Toolpath.Islands array.
        int Index,
        int LayerIndex,
        int AbsoluteZUM,
        // The convex hull of this island.
        List<IntPoint> ConvexHull,
        // List of vectors for this island.
        List<ToolpathLine> Lines,
        List<Segment> HullSegments,
        // A helper list on where to place an island step. Key is the convex hull
        // location, and the value is the step index.
        Dictionary<IntPoint, int> Steps);
}
