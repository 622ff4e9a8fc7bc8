/*
 * Simplifies a polyline by Ramer-Douglas-Peucker: DuglasPeucker keeps the end points, and the
 * recursive RDP adds, in source order, the farthest interior point of each span whose
 * PerpendicularDistance from the span's chord exceeds the tolerance, then splits there. A
 * non-positive tolerance returns the input list itself.
 */
using System;
using System.Collections.Generic;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics.Simplify;

public static class SimplifyUtility
{
    // Poor mans Polygon simplifications based on https://en.wikipedia.org/wiki/Ramer%E2%80%93Douglas%E2%80%93Peucker_algorithm
    private static double PerpendicularDistance(IntPoint pt, IntPoint lineStart, IntPoint lineEnd)
    {
        double dist;

        // Twice the triangle area via the cross product; dividing by the base length gives the
        // distance to the infinite line, e.g. start (0,0), end (10,0), pt (5,3): area 30, length
        // 10, distance 3.
        var area = Math.Abs((lineEnd.Y - lineStart.Y) * pt.X - (lineEnd.X - lineStart.X) * pt.Y + lineEnd.X * lineStart.Y - lineEnd.Y * lineStart.X);
        var lineLength = Math.Sqrt(Math.Pow(lineEnd.X - lineStart.X, 2) + Math.Pow(lineEnd.Y - lineStart.Y, 2));

        // Coincident endpoints give a near-zero length, so the distance is taken as 0 instead of
        // dividing by it.
        if (lineLength - 0.0001 > 0)
            dist = area / lineLength;
        else
            dist = 0;

        return dist;
    }

    private static void RDP(IReadOnlyList<IntPoint> srcPoints, ICollection<IntPoint> dstPoints, long epsilon, int firstPoint, int lastPoint)
    {
        int index = 0;
        if (firstPoint + 1 == lastPoint) // nothing to optimize
            return;

        var dmax = -1.0;

        for (var i = firstPoint + 1; i < lastPoint; ++i)
        {
            var d = PerpendicularDistance(srcPoints[i], srcPoints[firstPoint], srcPoints[lastPoint]);
            if (d > dmax)
            {
                index = i;
                dmax = d;
            }
        }

        // we have to subdivide the polyline
        if (dmax > epsilon)
        {
            // left
            RDP(srcPoints, dstPoints, epsilon, firstPoint, index);
            dstPoints.Add(srcPoints[index]);
            // right
            RDP(srcPoints, dstPoints, epsilon, index, lastPoint);
        }
    }

    public static List<IntPoint> DuglasPeucker(List<IntPoint> srcPoints, long tolerance)
    {
        if (tolerance <= 0)
            return srcPoints;

        List<IntPoint> points = new() { srcPoints[0] };
        RDP(srcPoints, points, tolerance, 0, srcPoints.Count - 1);
        points.Add(srcPoints[srcPoints.Count - 1]); // Always include the last point

        return points;
    }
}
