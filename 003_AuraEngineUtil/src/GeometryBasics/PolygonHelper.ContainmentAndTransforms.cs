/*
 * Extension methods over MSClipperLib points and Segment chains that test containment against
 * islands (the first ring is the outer boundary and any later rings are holes), convert between
 * point rings and segment chains, apply a PointMatrix, and split one polygon where it runs near
 * another. MergeOverlappingLines builds on these steps in order. It turns the ring into segments
 * and splits it against its own points with DestructWithPolygon. It then replaces pairs of facing
 * segments with one centre segment that carries a larger extrusion width correction. Finally it
 * regroups the remaining segments into connected polylines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// The segment passes only when the outer test succeeds and no ring in inners contains it;
        /// an empty inners list leaves the outer test alone to decide.
        /// </summary>
        public static bool IsInside(this Segment segment, List<Segment> outer, List<List<Segment>> inners)
        {
            if (!segment.IsInside(outer)) return false;
            foreach (var inner in inners)
            {
                if (segment.IsInside(inner)) return false;
            }
            return true;
        }

        /// <summary>
        /// Only vertices are tested, and every vertex must pass; an empty polygon returns true.
        /// </summary>
        public static bool IsInside(this List<IntPoint> polygon, List<IntPoint> outsidePolygon)
        {
            foreach (var point in polygon)
            {
                if (!point.IsInside(outsidePolygon)) return false;
            }
            return true;
        }

        /// <summary>
        /// island.First() throws on an empty island. The polygon fails if any vertex lies outside
        /// the outer ring, or if any vertex lies inside any later hole ring.
        /// </summary>
        public static bool IsInside(this List<IntPoint> polygon, List<List<IntPoint>> island)
        {
            var outer = island.First();
            foreach (var point in polygon)
            {
                if (!point.IsInside(outer)) return false;
            }
            var inner = island.Skip(1);
            foreach (var point in polygon)
            {
                foreach (var innerIsland in inner)
                {
                    if (point.IsInside(innerIsland)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only each segment's StartPoint is tested; in a closed chain each end point is the next
        /// segment's start. The container is first flattened to a point ring by SegmentsToPoints.
        /// </summary>
        public static bool IsInside(this List<Segment> polygon, List<Segment> outsidePolygon)
        {
            var polygonPoints = outsidePolygon.SegmentsToPoints();
            foreach (var point in polygon)
            {
                if (!point.StartPoint.IsInside(polygonPoints)) return false;
            }
            return true;
        }

        /// <summary>
        /// Same rule as the list overload, but for one point: it must be inside island[0] and
        /// inside none of island[1..].
        /// </summary>
        public static bool IsInside(this IntPoint point, List<List<IntPoint>> island)
        {
            var outer = island.First();
            if (!point.IsInside(outer)) return false;
            for (var i = 1; i < island.Count; i++)
            {
                if (point.IsInside(island[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true as soon as any island contains the point; an empty islands list gives
        /// false.
        /// </summary>
        public static bool IsInside(this IntPoint point, List<List<List<IntPoint>>> islands)
        {
            foreach (var island in islands)
            {
                if (point.IsInside(island)) return true;
            }
            return false;
        }

        [ExcludeFromCodeCoverage]
        public static List<IntPoint> GetConvexHull(this List<IntPoint> outer)
        {
            // Wraps the GrahamScan result in a new List so callers get a mutable list.
            return new List<IntPoint>(GrahamScan.GetConvexHull(outer));
        }

        [ExcludeFromCodeCoverage]
        public static List<IntPoint> GetConvexHull(this List<Segment> outer)
        {
            return new List<IntPoint>(GrahamScan.GetConvexHull(outer.SegmentsToPoints()));
        }

        /// <summary>
        /// n points give n-1 open segments, plus a closing last-to-first segment when isClosed and
        /// there are more than two points. For example, 3 points closed give 3 segments, 2 points
        /// give 1, and 0 or 1 point give an empty list.
        /// </summary>
        public static List<Segment> PointsToSegments(this List<IntPoint> polygon, bool isClosed = true, double ewCorrection = 1.0)
        {
            var segments = new List<Segment>();
            for (var i = 0; i < polygon.Count - 1; i++)
            {
                var startPoint = polygon[i];
                var endPoint = polygon[i + 1];
                var segment = new Segment(startPoint, endPoint)
                {
                    ExtrusionWidthCorrection = ewCorrection
                };
                segments.Add(segment);
            }
            if (isClosed && polygon.Count > 2)
            {
                var segment = new Segment(polygon.Last(), polygon.First());
                segments.Add(segment);
            }
            return segments;
        }

        /// <summary>
        /// Returns null for a null or empty list. Consecutive duplicate endpoints collapse, so A→B,
        /// B→C, C→A first gives A,B,C,A.
        /// </summary>
        public static List<IntPoint> SegmentsToPoints(this List<Segment> polygon)
        {
            if (polygon is null || !polygon.Any())
            {
                return null;
            }
            var points = new List<IntPoint>();
            // Placeholder only; it is overwritten when i == 0 before it is ever compared.
            var lastPoint = new IntPoint();
            for (var i = 0; i < polygon.Count; i++)
            {
                if (i == 0)
                {
                    points.Add(polygon[0].StartPoint);
                    points.Add(polygon[0].EndPoint);
                    lastPoint = polygon[0].EndPoint;
                }
                else
                {
                    if (!lastPoint.Equals(polygon[i].StartPoint))
                    {
                        points.Add(polygon[i].StartPoint);
                        lastPoint = polygon[i].StartPoint;
                    }
                    if (!lastPoint.Equals(polygon[i].EndPoint))
                    {
                        points.Add(polygon[i].EndPoint);
                        lastPoint = polygon[i].EndPoint;
                    }
                }
            }
            // A ring that returns to its first point drops the repeated copy, so A,B,C,A becomes
            // A,B,C.
            if (lastPoint.Equals(points[0]))
            {
                points.RemoveAt(points.Count - 1);
            }
            return points;
        }

        [ExcludeFromCodeCoverage]
        public static void ApplyMatrix(this List<List<IntPoint>> polygons, PointMatrix matrix)
        {
            // Mutates every inner list in place, unlike the Segment overload, which builds and
            // returns a new list.
            foreach (var polygon in polygons)
            {
                for (var i = 0; i < polygon.Count; i++)
                {
                    polygon[i] = matrix.Apply(polygon[i]);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public static List<Segment> ApplyMatrix(this List<Segment> polygons, PointMatrix matrix)
        {
            var result = new List<Segment>();
            foreach (var polygon in polygons)
            {
                result.Add(matrix.Apply(polygon));
            }
            return result;
        }

        /// <summary>
        /// Null or empty source gives null. An empty destructing polygon returns the same source
        /// instance, not a copy.
        /// </summary>
        public static List<IntPoint> DestructWithPolygon(this List<IntPoint> sourcePolygon, List<IntPoint> destructingPolygon, long maxProximityDistance)
        {
            if (sourcePolygon is null || !sourcePolygon.Any())
            {
                return null;
            }
            if (!destructingPolygon.Any())
            {
                return sourcePolygon;
            }
            var polygon = PointsToSegments(sourcePolygon.Clone(), true);
            // Walking backwards means the pieces inserted at i never shift the lower indices still
            // to be visited. An empty Split result leaves the segment unchanged.
            for (var i = polygon.Count - 1; i >= 0; i--)
            {
                var splittedSegments = polygon[i].Split(destructingPolygon, maxProximityDistance);
                if (splittedSegments.Any())
                {
                    polygon.RemoveAt(i);
                    polygon.InsertRange(i, splittedSegments);
                }
            }
            // The split pieces share endpoints, and SegmentsToPoints merges them back into a
            // single point ring.
            return polygon.SegmentsToPoints();
        }

        public static List<Segment> DestructWithPolygon(this List<Segment> sourcePolygon, List<Segment> destructingPolygon, long maxProximityDistance)
        {
            if (sourcePolygon is null || !sourcePolygon.Any())
            {
                return null;
            }
            if (!destructingPolygon.Any())
            {
                return sourcePolygon;
            }
            // Same splitting as the point overload, but the cloned segment list is returned
            // without converting to points.
            var polygon = sourcePolygon.Clone();
            for (var i = polygon.Count - 1; i >= 0; i--)
            {
                var splittedSegments = polygon[i].Split(destructingPolygon, maxProximityDistance);
                if (splittedSegments.Any())
                {
                    polygon.RemoveAt(i);
                    polygon.InsertRange(i, splittedSegments);
                }
            }
            return polygon;
        }

        /// <summary>
        /// Split the polygon into polylines in location of overlapping lines
        /// </summary>
        public static List<List<Segment>> MergeOverlappingLines(this List<IntPoint> polygon, long maxProximityDistance, long minProximityDistance, long tryingEWUM)
        {
            // short closed polygon, return it as a single polyline
            var closedPolygon = polygon.PointsToSegments(true);
            // A ring shorter than four times maxProximityDistance is returned whole. For example,
            // with max 900 any perimeter under 3600 stays as one polyline.
            if (closedPolygon.Sum(x => x.LengthUM) < 4 * maxProximityDistance)
            {
                return new List<List<Segment>>() { closedPolygon.Clone() };
            }
            // The ring is split against its own vertices and then closed back into segments; the
            // pairing below works on these pieces.
            var segmentForDestructing = DestructWithPolygon(polygon.Clone(), polygon, maxProximityDistance).PointsToSegments(true);

            var polylines = new List<List<Segment>>();
            Dictionary<Segment, Dir> dirsMap = new Dictionary<Segment, Dir>();
            // For each i, only the first later j that matches is used (see break). A match needs
            // i.start near j.end and i.end near j.start, with both gaps under max and the smaller
            // gap above min.
            for (var i = 0; i < segmentForDestructing.Count; i++)
            {
                for (var j = i + 1; j < segmentForDestructing.Count; j++)
                {
                    var startLength = IntPointHelper.Length(segmentForDestructing[i].StartPoint - segmentForDestructing[j].EndPoint);
                    var endLength = IntPointHelper.Length(segmentForDestructing[i].EndPoint - segmentForDestructing[j].StartPoint);
                    var tryingEwCorrectionInMM = Math.Min(startLength, endLength);
                    if (tryingEwCorrectionInMM > minProximityDistance && startLength < maxProximityDistance && endLength < maxProximityDistance)
                    {
                        var joinedSegmentStartPoint = segmentForDestructing[i].StartPoint;
                        var joinedSegmentEndSegment = segmentForDestructing[j].EndPoint;
                        // This is half the vector from i.start to j.end. A positive dot with the
                        // left perpendicular of segment i means j lies on i's left, and only then
                        // are the two joined.
                        var joinedSegmentDir = (joinedSegmentStartPoint + joinedSegmentEndSegment) / 2 - joinedSegmentStartPoint;
                        var dot = IntPointHelper.GetPerpendicularLeft(segmentForDestructing[i].EndPoint - joinedSegmentStartPoint);
                        if (IntPointHelper.Dot(dot, joinedSegmentDir) > 0)
                        {
                            // join start point of i with end point of j
                            var SegmentStartPoint = (segmentForDestructing[i].StartPoint + segmentForDestructing[j].EndPoint) / 2;
                            var SegmentEndSegment = (segmentForDestructing[i].EndPoint + segmentForDestructing[j].StartPoint) / 2;
                            var newSegment = new Segment(SegmentStartPoint, SegmentEndSegment)
                            {
                                ExtrusionWidthCorrection = Convert.ToDouble(tryingEwCorrectionInMM) / Convert.ToDouble(tryingEWUM) + 1.0 // one line must joined to walls one by one correction = 1.0, 3 line for example correction must be 3.0 (with minimal overlaps)
                            };
                            // Segment i is replaced and marked Start, and j is marked Stop.
                            // ContainsKey keeps the first mark if a segment is met again.
                            segmentForDestructing[i] = newSegment;
                            if (!dirsMap.ContainsKey(segmentForDestructing[i]))
                            {
                                dirsMap.Add(segmentForDestructing[i], Dir.Start);
                            }

                            if (!dirsMap.ContainsKey(segmentForDestructing[j]))
                            {
                                dirsMap.Add(segmentForDestructing[j], Dir.Stop);
                            }
                            break;
                        }
                    }
                }
            }

            // Segments marked Stop are dropped, because the merged segment stored at i now stands
            // for both.
            segmentForDestructing.RemoveAll(x => dirsMap.ContainsKey(x) && dirsMap[x] == Dir.Stop);
            var polyline = new List<Segment>();
            // A new polyline starts wherever a segment's start differs from the previous segment's
            // end.
            foreach (var segment in segmentForDestructing)
            {
                var lastSegment = polyline.LastOrDefault();
                if (lastSegment != null)
                {
                    if (lastSegment.EndPoint != segment.StartPoint)
                    {
                        polylines.Add(polyline);
                        polyline = new List<Segment>();
                    }
                }
                polyline.Add(segment);
            }
            if (polyline.Any())
            {
                polylines.Add(polyline);
            }
            // A closed loop's last polyline continues into the first one, so they are joined.
            if (polylines.Count > 1 && polylines.Last().Last().EndPoint == polylines[0][0].StartPoint)
            {
                // The last polyline is prepended, so the joined chain keeps its walking order
                // across the seam.
                polylines[0].InsertRange(0, polylines.Last());
                polylines.RemoveAt(polylines.Count - 1);
            }
            return polylines;
        }

        [ExcludeFromCodeCoverage]
        public static List<List<Segment>> MergeOverlappingLines(this List<Segment> polygon, long maxProximityDistance, long minProximityDistance, long tryingEWUM)
        {
            // The chain is flattened to a point ring first, so it takes the same path as the point
            // overload.
            return MergeOverlappingLines(polygon.SegmentsToPoints(), maxProximityDistance, minProximityDistance, tryingEWUM);
        }

        [ExcludeFromCodeCoverage]
        public static List<List<Segment>> MergeOverlappingLines(this List<Segment> polygon, long tryingEWUM)
        {
            // The proximity window is taken from the width. For example, tryingEWUM 400 gives max
            // 360 and min 20.
            var maxProximityDistance = (int)(0.9 * tryingEWUM);
            var minProximityDistance = (int)(0.05 * tryingEWUM);
            var polylines = MergeOverlappingLines(polygon, maxProximityDistance, minProximityDistance, tryingEWUM);
            var result = new List<List<Segment>>();
            foreach (var p in polylines)
            {
                // Polylines whose total length does not exceed maxProximityDistance are discarded.
                if (p.Sum(x => x.LengthUM) > maxProximityDistance)
                {
                    result.Add(p);
                }
            }
            return result;
        }
    }
}
