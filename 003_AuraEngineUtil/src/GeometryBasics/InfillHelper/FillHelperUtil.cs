using System.Collections.Generic;
using System.Linq;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

/// <summary>
/// Point tests used when infill lines are chained through their connectors.
/// </summary>
public static class FillHelperUtil
{
    /// <summary>
    /// Points closer than this (micrometres) count as the same place.
    /// </summary>
    public const int CLOSE_DISTANCE = PolygonHelper.CLEAR_DISTANCE;

    /// <summary>
    /// True when the two points lie within CLOSE_DISTANCE of each other in XY.
    /// </summary>
    public static bool PointsAreClose(IntPoint first, IntPoint second)
    {
        return (first - second).LengthSquared() <= (long)CLOSE_DISTANCE * CLOSE_DISTANCE;
    }

    /// <summary>
    /// True when the point (x, y) lies on one of the segments of the path, its ends included.
    /// </summary>
    public static bool ContainsPoint(this List<Segment> path, long x, long y)
    {
        return path != null && path.Any(segment =>
            new IntPoint(x, y, segment.StartPoint.Z).IsPointOnSegment(segment.StartPoint, segment.EndPoint));
    }
}
