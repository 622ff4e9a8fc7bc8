/*
 * Builds ordered chains of segments that each carry an extrusion width, and stitches separate
 * chains into longer ones. A PolylineWithWidth stores each segment with its averaged width and an
 * extrusion correction of that width over an optimal width, keeps the largest width passed in, and
 * can be reversed in place, which also swaps its start and end block flags. FastRejoinPolylines
 * merges polylines that share an endpoint directly and respects those flags. RejoinPolylines
 * bridges two polylines through a connector taken from a second list, using
 * IsLinesParallelInTolerance to find which endpoints coincide. Both merges reverse pieces so the
 * current polyline's end meets the next piece's start, append the segments, take over the joined
 * piece's end block and remove the absorbed pieces from their lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        public enum ClockWise
        {
            CCW,
            CW
        }

        private enum ClosedEdgeType
        {
            StartSegment,
            EndSegment
        }

        /// <summary>
        /// Values returned by IsLinesParallelInTolerance, which returns exactly one of them and
        /// never a combination: the Segment values mean the polyline touches the other line's
        /// start, with its own start or its end; the Polyline values mean it touches the other
        /// line's end, with its own start or its end.
        /// </summary>
        [Flags]
        private enum PointSegmentEndPointMatch
        {
            NoMatch = 0,
            SegmentStartPoint = 1,
            SegmentEndPoint = 2,
            PolylineStartPoint = 4,
            PolylineEndPoint = 8
        }

        public class PolylineWithWidth
        {
            private readonly List<(Segment segment, double width)> _segments;
            /// <summary>
            /// Divisor for each segment's extrusion correction, and half the minimum total length
            /// that GetSegmentPolygon keeps.
            /// </summary>
            private readonly long _optimalWidth;
            /// <summary>
            /// Raised only by the three Add methods that take widths; AddRange leaves it unchanged.
            /// </summary>
            private double _maxWidth;
            /// <summary>
            /// A blocked end is never used as a joint by FastRejoinPolylines; RejoinPolylines
            /// ignores these flags.
            /// </summary>
            private bool _startBlock;
            private bool _endBlock;

            /// <summary>
            /// Returns the underlying list itself, which is why the rejoin methods can cast it back
            /// to List and append it directly.
            /// </summary>
            public IReadOnlyList<(Segment segment, double width)> Segments => _segments;

            /// <summary>
            /// The points of the polyline in order: every segment's start and the last end.
            /// </summary>
            public List<IntPoint> Points => _segments.Count == 0
                ? new List<IntPoint>()
                : _segments.Select(s => s.segment.StartPoint).Append(_segments.Last().segment.EndPoint).ToList();

            public bool StartBlock
            {
                get => _startBlock;
                set => _startBlock = value;
            }

            public bool EndBlock
            {
                get => _endBlock;
                set => _endBlock = value;
            }

            public PolylineWithWidth(long optimalWidth)
            {
                _segments = new List<(Segment segment, double width)>();
                _optimalWidth = optimalWidth;
            }

            /// <summary>
            /// Reverses the polyline
            /// </summary>
            public void Reverse()
            {
                // Reversing the order alone would leave every segment pointing backwards, so the
                // loop below also swaps each segment's endpoints. The swap changes the Segment
                // objects in place, so any other list holding the same objects sees the change.
                _segments.Reverse();

                for (var i = 0; i < _segments.Count; i++)
                {
                    var segment = _segments[i].segment;
                    var p = segment.StartPoint;
                    segment.StartPoint = segment.EndPoint;
                    segment.EndPoint = p;
                }

                var tempBool = StartBlock;
                StartBlock = EndBlock;
                EndBlock = tempBool;
            }

            /// <summary>
            /// Get its maximum width
            /// </summary>
            /// <returns></returns>
            public double GetMaxWidth()
            {
                return _maxWidth;
            }

            public double GetLength()
            {
                return _segments.Sum(x => x.segment.LengthUM);
            }

            public IntPoint? GetFirstPoint()
            {
                // On an empty list, FirstOrDefault yields a default tuple whose segment is null,
                // so the method returns null rather than throwing; GetLastPoint works the same
                // way.
                var segment = _segments.FirstOrDefault().segment;
                return segment?.StartPoint;
            }

            public IntPoint? GetLastPoint()
            {
                var segment = _segments.LastOrDefault().segment;
                return segment?.EndPoint;
            }

            public void AddStartSegment(IntPoint start, IntPoint end, double width1, double width2)
            {
                // Example: widths 300 and 500 with an optimal width of 400 give an average of 400
                // and a correction of 1.0.
                _maxWidth = Math.Max(Math.Max(width1, width2), _maxWidth);
                var averageWidth = 0.5 * (width1 + width2);
                var segment = new Segment(start, end){ExtrusionWidthCorrection = averageWidth / _optimalWidth};
                _segments.Add((segment, averageWidth));
            }

            public void AddRange(List<(Segment segment, double width)> newList)
            {
                _segments.AddRange(newList);
            }

            public void AddToBegin(IntPoint point, double width1, double width2)
            {
                _maxWidth = Math.Max(Math.Max(width1, width2), _maxWidth);
                var averageWidth = 0.5 * (width1 + width2);
                var firstPoint = GetFirstPoint();
                // The new segment runs from point to the current first point, so an empty polyline
                // cannot be extended; the maximum width has already been raised by then.
                if (!firstPoint.HasValue)
                    return;
                var segment = new Segment(point, firstPoint.Value) {ExtrusionWidthCorrection = averageWidth / _optimalWidth};
                _segments.Insert(0, (segment, averageWidth));
            }

            public void AddToEnd(IntPoint point, double width1, double width2)
            {
                _maxWidth = Math.Max(Math.Max(width1, width2), _maxWidth);
                var averageWidth = 0.5 * (width1 + width2);
                var lastPoint = GetLastPoint();
                // Mirror of AddToBegin: the new segment runs from the current last point to point,
                // and an empty polyline gets no segment.
                if (!lastPoint.HasValue)
                    return;
                var segment = new Segment(lastPoint.Value, point) {ExtrusionWidthCorrection = averageWidth / _optimalWidth};
                _segments.Add((segment, averageWidth));
            }

            public List<Segment> GetSegmentPolygon(double additionalExtrusion = 0.0)
            {
                var outputList = new List<Segment>();
                foreach (var item in _segments)
                {
                    var segment = item.segment;
                    // The increment is written into the stored segments themselves, so it stays on
                    // this polyline's segments after the call.
                    segment.ExtrusionWidthCorrection += additionalExtrusion;
                    outputList.Add(segment);
                }
                // Chains that are too short to extrude are dropped: with an optimal width of 400,
                // any chain whose total length is below 800 yields an empty list.
                if (PolygonHelper.GetLength(outputList) < _optimalWidth * 2)
                    outputList.Clear();
                return outputList;
            }
        }

        /// <summary>
        /// Tries to join polylines as seamless as possible.
        /// </summary>
        /// <param name="polylines"></param>
        private static void FastRejoinPolylines(List<PolylineWithWidth> polylines)
        {
            var i = 0;
            while (i < polylines.Count)
            {
                var currentPoly = polylines[i];
                // Both flags are read once here; a polyline blocked at both ends is skipped
                // without scanning.
                bool startBlock = currentPoly.StartBlock, endBlock = currentPoly.EndBlock;
                if (!startBlock || !endBlock)
                {
                    // find polyline with same starting/end point
                    for (var j = i + 1; j < polylines.Count; j++)
                    {
                        var compPoly = polylines[j];

                        var pStart = currentPoly.GetFirstPoint();
                        var pEnd = currentPoly.GetLastPoint();
                        var ppStart = compPoly.GetFirstPoint();
                        var ppEnd = compPoly.GetLastPoint();

                        // An empty polyline has no endpoints and can neither absorb nor be
                        // absorbed.
                        if (!pStart.HasValue ||
                            !pEnd.HasValue ||
                            !ppStart.HasValue ||
                            !ppEnd.HasValue)
                            continue;

                        // Each case reverses pieces so the current end meets the compared start.
                        // For example, matching starts reverse only the current polyline, and
                        // matching ends reverse only the compared one; the block check on each
                        // touching end comes before any reversal.
                        if (pEnd.Value == ppEnd.Value && !currentPoly.EndBlock && !compPoly.EndBlock)
                        {
                            compPoly.Reverse();
                        }
                        else if (pStart.Value == ppEnd.Value && !currentPoly.StartBlock && !compPoly.EndBlock)
                        {
                            currentPoly.Reverse();
                            compPoly.Reverse();
                        }
                        else if (pStart.Value == ppStart.Value && !currentPoly.StartBlock && !compPoly.StartBlock)
                        {
                            currentPoly.Reverse();
                        }
                        else if (pEnd.Value != ppStart.Value || currentPoly.EndBlock || compPoly.StartBlock)
                        {
                            continue;
                        }

                        currentPoly.AddRange((List<(Segment segment, double width)>)compPoly.Segments);
                        currentPoly.EndBlock = compPoly.EndBlock;
                        polylines.Remove(compPoly);

                        // With the loop's increment, the scan restarts just after i, so the
                        // extended polyline is compared again with every remaining one.
                        j = i;
                    }
                }

                i++;
            }
        }


        /// <summary>
        /// Rejoin polylines
        /// </summary>
        /// <param name="polylines"></param>
        /// <param name="segments"></param>
        private static void RejoinPolylines(List<PolylineWithWidth> polylines, List<PolylineWithWidth> segments)
        {
            //Rejoin polyline with polyline 
            var i = 0;
            while (i < polylines.Count)
            {
                var currentPoly = polylines[i];
                // Joins pairs of polylines only when a connector from segments touches one
                // polyline at the connector's start and the other at its end.
                for (var j = i + 1; j < polylines.Count; j++)
                {
                    var polygon = polylines[j];

                    var start = currentPoly.GetFirstPoint();
                    var end = currentPoly.GetLastPoint();
                    var polygonStart = polygon.GetFirstPoint();
                    var polygonEnd = polygon.GetLastPoint();

                    if (!start.HasValue ||
                        !end.HasValue ||
                        !polygonStart.HasValue ||
                        !polygonEnd.HasValue)
                        continue;

                    PolylineWithWidth foundPoly = null;

                    foreach (var segment in segments)
                    {
                        var segmentStart = segment.GetFirstPoint();
                        var segmentEnd = segment.GetLastPoint();

                        if (!segmentStart.HasValue ||
                            !segmentEnd.HasValue)
                            continue;

                        // the connecting polyline must touch the current polyline
                        var currentMatch = IsLinesParallelInTolerance(start.Value, end.Value, segmentStart.Value, segmentEnd.Value);
                        if (currentMatch == PointSegmentEndPointMatch.NoMatch)
                            continue;

                        // and the polyline to join as well, at the other end of the connector
                        var polygonMatch = IsLinesParallelInTolerance(polygonStart.Value, polygonEnd.Value, segmentStart.Value, segmentEnd.Value);
                        // True when the polyline touches the connector's start; the two polylines
                        // must touch opposite connector ends, otherwise this connector is skipped.
                        var currentAtConnectorStart = currentMatch == PointSegmentEndPointMatch.SegmentStartPoint || currentMatch == PointSegmentEndPointMatch.SegmentEndPoint;
                        var polygonAtConnectorStart = polygonMatch == PointSegmentEndPointMatch.SegmentStartPoint || polygonMatch == PointSegmentEndPointMatch.SegmentEndPoint;
                        if (polygonMatch == PointSegmentEndPointMatch.NoMatch || currentAtConnectorStart == polygonAtConnectorStart)
                            continue;

                        foundPoly = segment;

                        // Orient all three pieces so they run current, connector, polygon. Trace:
                        // the current end equals the connector end, so the connector is reversed;
                        // if the polygon's end touched the connector's start, the polygon is
                        // reversed and its start now meets the connector's new end.
                        if (currentMatch == PointSegmentEndPointMatch.SegmentStartPoint || currentMatch == PointSegmentEndPointMatch.PolylineStartPoint)
                            currentPoly.Reverse();
                        if (polygonMatch == PointSegmentEndPointMatch.SegmentEndPoint || polygonMatch == PointSegmentEndPointMatch.PolylineEndPoint)
                            polygon.Reverse();
                        if (currentMatch == PointSegmentEndPointMatch.PolylineStartPoint || currentMatch == PointSegmentEndPointMatch.PolylineEndPoint)
                            foundPoly.Reverse();

                        break;
                    }

                    if (foundPoly != null)
                    {
                        // Order matters: the connector's segments must be appended before the
                        // polygon's, so that the chain stays continuous.
                        currentPoly.AddRange((List<(Segment segment, double width)>)foundPoly.Segments);
                        segments.Remove(foundPoly);
                        currentPoly.AddRange((List<(Segment segment, double width)>)polygon.Segments);
                        currentPoly.EndBlock = polygon.EndBlock;
                        polylines.Remove(polygon);
                        // Restarts the inner scan so the lengthened polyline is tried against
                        // every remaining polyline and connector.
                        j = i;
                    }
                }
                i++;
            }

            return;
        }

        /// <summary>
        /// Despite the name, this tests exact equality of endpoints, with no tolerance or direction
        /// check. The first matching test in the order below wins, so when several endpoints
        /// coincide, only the earliest match is reported.
        /// </summary>
        private static PointSegmentEndPointMatch IsLinesParallelInTolerance(IntPoint start, IntPoint end, IntPoint compStart, IntPoint compEnd)
        {
            if (start == compStart)
            {
                return PointSegmentEndPointMatch.SegmentStartPoint;
            }
            if (end == compStart)
            {
                return PointSegmentEndPointMatch.SegmentEndPoint;
            }

            if (start == compEnd)
            {
                return PointSegmentEndPointMatch.PolylineStartPoint;
            }
            if (end == compEnd)
            {
                return PointSegmentEndPointMatch.PolylineEndPoint;
            }
            return PointSegmentEndPointMatch.NoMatch;
        }
    }
}
