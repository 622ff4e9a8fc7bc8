using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.TreeBuilder;
using MSClipperLib;

namespace Aura.Engine.Util.PolygonOptimizer
{
    /// <summary>
    /// Orders paths to shorten the travel between them and picks where each one starts; distances
    /// are taken in XY, as the paths of a layer get their height only after ordering. A closed
    /// polygon may start anywhere: the selector names the point and the polygon is turned to begin
    /// there. An open path starts at whichever end is nearer and is flipped when that is its end.
    /// </summary>
    public class PolygonOptimizer
    {
        /// <summary>
        /// Corners that turn by less than this (radians) do not hide a seam.
        /// </summary>
        private const double SEAM_MIN_TURN = Math.PI / 9;

        #region Selectors

        /// <summary>
        /// The point of the polygon nearest to fromPoint.
        /// </summary>
        public static BestSegment GetPointByClosestPoint(List<Segment> polygon, IntPoint fromPoint)
        {
            var closest = PolygonHelper.GetClosestPoint(polygon, fromPoint);
            if (closest == null)
                return null;
            var (point, _, index) = closest.Value;
            return new BestSegment { Segment = polygon[index], SegmentIndex = index, BestPoint = point };
        }

        /// <summary>
        /// The sharpest corner of the polygon, where the seam is least seen; among corners about as
        /// sharp, the one nearest to fromPoint. A polygon without a real corner (a circle) starts at
        /// its point nearest to fromPoint.
        /// </summary>
        public static BestSegment GetPointBySeamHiding(List<Segment> polygon, IntPoint fromPoint)
        {
            if (polygon == null || !polygon.Any())
                return null;

            var turns = new double[polygon.Count];
            for (var i = 0; i < polygon.Count; i++)
            {
                var previous = polygon[(i - 1 + polygon.Count) % polygon.Count];
                turns[i] = Math.Abs(previous.StartPoint.GetTurnAmount(polygon[i].StartPoint, polygon[i].EndPoint));
            }

            var sharpest = turns.Max();
            if (sharpest < SEAM_MIN_TURN)
                return GetPointByClosestPoint(polygon, fromPoint);

            BestSegment best = null;
            long bestDistance = long.MaxValue;
            for (var i = 0; i < polygon.Count; i++)
            {
                if (turns[i] < sharpest * 0.95)
                    continue;
                var distance = IntPointHelper.LengthXY(polygon[i].StartPoint - fromPoint);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = new BestSegment { Segment = polygon[i], SegmentIndex = i, BestPoint = polygon[i].StartPoint };
                }
            }

            return best;
        }

        #endregion

        #region Ordering

        /// <summary>
        /// Orders the polygons from lastPoint, each time to the one that can start nearest to where
        /// the previous ended, and turns each to start there. A polygon that starts within
        /// minDistance is taken at once, in the given order, so neighbouring lines stay in sequence.
        /// lastPoint ends at the end of the last polygon.
        /// </summary>
        public List<List<Segment>> Optimize(List<List<Segment>> polygons, Func<List<Segment>, IntPoint, BestSegment> selector,
            ref IntPoint lastPoint, int minDistance)
        {
            var result = new List<List<Segment>>();
            if (polygons == null)
                return result;

            var left = polygons.Where(p => p.TrueAny()).ToList();
            while (left.Any())
            {
                var bestIndex = -1;
                var bestDistance = long.MaxValue;
                (BestSegment best, bool flip) bestChoice = (null, false);
                for (var i = 0; i < left.Count; i++)
                {
                    var (distance, choice, flip) = GetStart(left[i], selector, lastPoint);
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        bestIndex = i;
                        bestChoice = (choice, flip);
                    }

                    if (distance <= minDistance)
                        break;
                }

                var ordered = StartAt(left[bestIndex], bestChoice.best, bestChoice.flip);
                left.RemoveAt(bestIndex);
                result.Add(ordered);
                lastPoint = ordered.Last().EndPoint;
            }

            return result;
        }

        /// <summary>
        /// Keeps the order of the polygons and only picks where each one starts.
        /// </summary>
        public List<List<Segment>> OptimizeWithoutReorder(List<List<Segment>> polygons, Func<List<Segment>, IntPoint, BestSegment> selector,
            ref IntPoint lastPoint)
        {
            var result = new List<List<Segment>>();
            if (polygons == null)
                return result;

            foreach (var polygon in polygons.Where(p => p.TrueAny()))
            {
                var (_, best, flip) = GetStart(polygon, selector, lastPoint);
                var ordered = StartAt(polygon, best, flip);
                result.Add(ordered);
                lastPoint = ordered.Last().EndPoint;
            }

            return result;
        }

        /// <summary>
        /// Walls grouped by nesting level: the groups keep their order and the walls of each group are
        /// ordered among themselves, each starting at a hidden seam.
        /// </summary>
        public List<List<Segment>> OptimizeWithNesting(List<List<List<Segment>>> groups, ref IntPoint lastPoint, int minDistance)
        {
            var result = new List<List<Segment>>();
            if (groups == null)
                return result;

            foreach (var group in groups)
            {
                result.AddRange(Optimize(group, GetPointBySeamHiding, ref lastPoint, minDistance));
            }

            return result;
        }

        /// <summary>
        /// As above, with the widths of the walls; the widest is the distance within which a wall is
        /// taken at once.
        /// </summary>
        public List<List<Segment>> OptimizeWithNesting(List<List<List<Segment>>> groups, ref IntPoint lastPoint, List<int> extrusionWidthsUM)
        {
            var minDistance = extrusionWidthsUM.TrueAny() ? extrusionWidthsUM.Max() : 0;
            return OptimizeWithNesting(groups, ref lastPoint, minDistance);
        }

        /// <summary>
        /// Fiber paths can only start at their own start: they are ordered by the distance to it.
        /// lastPoint ends where the last path (its tail, when it has one) ends.
        /// </summary>
        public List<PolygonFiber> OptimizeByStartPoint(List<PolygonFiber> polygons, ref IntPoint lastPoint)
        {
            var result = new List<PolygonFiber>();
            if (polygons == null)
                return result;

            var left = polygons.Where(p => p.Polygon.TrueAny()).ToList();
            while (left.Any())
            {
                var from = lastPoint;
                var next = left.OrderBy(p => IntPointHelper.LengthXY(p.Polygon.First().StartPoint - from)).First();
                left.Remove(next);
                result.Add(next);
                lastPoint = next.Tail.TrueAny() ? next.Tail.Last().EndPoint : next.Polygon.Last().EndPoint;
            }

            result.AddRange(polygons.Where(p => !p.Polygon.TrueAny()));
            return result;
        }

        /// <summary>
        /// The point at which the polygons would be entered from fromPoint; fromPoint when there
        /// are none.
        /// </summary>
        public IntPoint GetClosestPoint(List<List<Segment>> polygons, Func<List<Segment>, IntPoint, BestSegment> selector, IntPoint fromPoint)
        {
            var bestDistance = long.MaxValue;
            var bestPoint = fromPoint;
            if (polygons == null)
                return bestPoint;

            foreach (var polygon in polygons.Where(p => p.TrueAny()))
            {
                var (distance, best, flip) = GetStart(polygon, selector, fromPoint);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    bestPoint = best != null ? best.BestPoint : (flip ? polygon.Last().EndPoint : polygon.First().StartPoint);
                }
            }

            return bestPoint;
        }

        public IntPoint GetClosestPointByStartPoint(List<PolygonFiber> polygons, IntPoint fromPoint)
        {
            if (polygons == null || !polygons.Any(p => p.Polygon.TrueAny()))
                return fromPoint;

            return polygons.Where(p => p.Polygon.TrueAny())
                           .Select(p => p.Polygon.First().StartPoint)
                           .OrderBy(p => IntPointHelper.LengthXY(p - fromPoint))
                           .First();
        }

        /// <summary>
        /// Where a polygon would start when entered from fromPoint, and how far that is: a closed
        /// polygon at the selected point, an open path at its nearer end (flip when that is its end).
        /// </summary>
        private static (long distance, BestSegment best, bool flip) GetStart(List<Segment> polygon,
            Func<List<Segment>, IntPoint, BestSegment> selector, IntPoint fromPoint)
        {
            if (polygon.IsClosed())
            {
                var best = selector(polygon, fromPoint);
                if (best != null)
                    return (IntPointHelper.LengthXY(best.BestPoint - fromPoint), best, false);
            }

            var toStart = IntPointHelper.LengthXY(polygon.First().StartPoint - fromPoint);
            var toEnd = IntPointHelper.LengthXY(polygon.Last().EndPoint - fromPoint);
            return toEnd < toStart ? (toEnd, null, true) : (toStart, null, false);
        }

        /// <summary>
        /// The polygon turned to begin at the chosen point (the segment holding it is split there),
        /// or flipped; the segments given are not changed.
        /// </summary>
        private static List<Segment> StartAt(List<Segment> polygon, BestSegment best, bool flip)
        {
            var clone = polygon.Clone();
            if (best == null)
                return flip ? clone.GetFlipped() : clone;

            var (first, second) = clone[best.SegmentIndex].Split(best.BestPoint);
            var pieces = new List<Segment>();
            if (first.LengthUM > 0) pieces.Add(first);
            if (second.LengthUM > 0) pieces.Add(second);
            clone.RemoveAt(best.SegmentIndex);
            clone.InsertRange(best.SegmentIndex, pieces);

            // The segment that starts at the chosen point now leads.
            var startIndex = clone.FindIndex(s => s.StartPoint == best.BestPoint);
            return startIndex > 0 ? clone.ReorderList(startIndex) : clone;
        }

        #endregion

        #region Trimming and joining

        /// <summary>
        /// Shortens the end of a closed polygon by extrusionWidthUM × trimGapRatio, so the line does
        /// not run over its own start where the loop closes. Open paths stay as they are.
        /// </summary>
        public void TrimPolygon(ref List<Segment> polygon, long extrusionWidthUM, double trimGapRatio)
        {
            if (!polygon.IsClosed() || trimGapRatio <= 0)
                return;

            var trim = (long)(extrusionWidthUM * trimGapRatio);
            if (trim <= 0 || polygon.GetLength() <= 2 * trim)
                return;

            var trimmed = polygon.Clone();
            while (trim > 0 && trimmed.Any())
            {
                var last = trimmed.Last();
                if (last.LengthUM <= trim)
                {
                    trim -= last.LengthUM;
                    trimmed.RemoveAt(trimmed.Count - 1);
                    continue;
                }

                last.EndPoint = last.GetPointFromEndByDist((int)trim);
                trim = 0;
            }

            polygon = trimmed;
        }

        /// <summary>
        /// As above with the widths of the walls; the first width is the one the loops print with.
        /// </summary>
        public void TrimPolygon(ref List<Segment> polygon, List<int> extrusionWidthsUM, double trimGapRatio)
        {
            if (!extrusionWidthsUM.TrueAny())
                return;
            TrimPolygon(ref polygon, extrusionWidthsUM.First(), trimGapRatio);
        }

        /// <summary>
        /// Joins open paths, in the given order, into snakes: when the next path starts within
        /// 1.5 × distance of where the current one ends, a connecting segment carries the line over
        /// instead of a travel. Closed polygons are never joined.
        /// </summary>
        public List<List<Segment>> TryGetSnakes(List<List<Segment>> polygons, long distance)
        {
            var result = new List<List<Segment>>();
            if (polygons == null)
                return result;

            var joinDistance = (long)(1.5 * distance);
            List<Segment> snake = null;
            foreach (var polygon in polygons.Where(p => p.TrueAny()))
            {
                var path = polygon.Clone();
                if (path.IsClosed())
                {
                    result.Add(path);
                    snake = null;
                    continue;
                }

                if (snake != null && IntPointHelper.LengthXY(path.First().StartPoint - snake.Last().EndPoint) <= joinDistance)
                {
                    var connection = (Segment)path.First().Clone();
                    connection.StartPoint = snake.Last().EndPoint;
                    connection.EndPoint = path.First().StartPoint;
                    if (connection.LengthUM > 0)
                        snake.Add(connection);
                    snake.AddRange(path);
                    continue;
                }

                snake = path;
                result.Add(snake);
            }

            return result;
        }

        /// <summary>
        /// Prepares fiber paths before they are joined: the contours of a path are turned so that
        /// the first starts at a place that moves along the contour by lengthOfCutExtended from one
        /// layer to the next (so the cuts of the layers do not stack up), and each further contour
        /// starts at its point nearest to where the one before it starts, which keeps the bridges
        /// between them short. Paths without contours are dropped.
        /// </summary>
        public void ProcessPaths(ref List<PolygonPath> paths, int layerIndex, int extrusionWidthUM, int lengthOfCutExtended)
        {
            if (paths == null)
                return;

            paths = paths.Where(p => p.Nodes.Any(n => n.Data.Middle.TrueAny())).ToList();
            foreach (var path in paths)
            {
                IntPoint? previousStart = null;
                foreach (var node in path.Nodes)
                {
                    var middle = node.Data.Middle;
                    if (!middle.TrueAny() || !middle.IsClosed())
                        continue;

                    BestSegment best;
                    if (previousStart == null)
                    {
                        var perimeter = middle.GetLength();
                        best = perimeter > 0 ? GetPointAtDistance(middle, (long)layerIndex * lengthOfCutExtended % perimeter) : null;
                    }
                    else
                    {
                        best = GetPointByClosestPoint(middle, previousStart.Value);
                    }

                    if (best != null)
                    {
                        var turned = StartAt(middle, best, false);
                        middle.Clear();
                        middle.AddRange(turned);
                    }

                    previousStart = middle.First().StartPoint;
                }
            }
        }

        private static BestSegment GetPointAtDistance(List<Segment> polygon, long distanceUM)
        {
            for (var i = 0; i < polygon.Count; i++)
            {
                if (distanceUM < polygon[i].LengthUM)
                    return new BestSegment { Segment = polygon[i], SegmentIndex = i, BestPoint = polygon[i].GetPointFromStartByDist((int)distanceUM) };
                distanceUM -= polygon[i].LengthUM;
            }

            return new BestSegment { Segment = polygon[0], SegmentIndex = 0, BestPoint = polygon[0].StartPoint };
        }

        #endregion
    }
}
