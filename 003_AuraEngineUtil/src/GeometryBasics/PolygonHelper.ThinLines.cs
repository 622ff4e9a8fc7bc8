/*
 * Finds the thin parts of a region, where the width lies between a minimum and a maximum, and
 * turns each one into a centerline polyline with width values taken from a Voronoi diagram of the
 * region's boundary. FindThinLines isolates that band by opening the region at both distances and
 * splits it into islands. It hands each island to BuildThinLines, which builds the diagram, sorts
 * its edges through SplitEdges and CheckLineIn, and chains the survivors with ConstructPolyline.
 * That chaining consumes the edge lists it receives, and the lines are pruned and rejoined before
 * their outlines are returned with the islands of the wide part.
 */
using System;
using MSClipperLib;
using System.Collections.Generic;
using System.Linq;
using static Aura.Engine.Util.Extensions;
using Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;

namespace Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        public static (List<List<Segment>>, List<List<List<IntPoint>>>) FindThinLines(
            this List<List<Segment>> islandArea, 
            long maxProximityDistance, long minProximityDistance,long tryingEWUM)
        {
            // Turns each segment loop into its point ring and uses the point-based overload.
            return FindThinLines(islandArea.Select(part => part.SegmentsToPoints()).ToList(),
                maxProximityDistance, minProximityDistance,tryingEWUM);
        }

        public static (List<List<Segment>>, List<List<List<IntPoint>>>) FindThinLines(
            this List<List<IntPoint>> islandArea,
            long maxProximityDistance, long minProximityDistance, long tryingEWUM)
        {
            // Shrinking and then regrowing by half the minimum distance removes every part
            // narrower than minProximityDistance and roughly restores the rest.
            var shrinked = Offset(Offset(islandArea, -(minProximityDistance/2),10,true), (minProximityDistance/2),10,true);
            // The same opening at the maximum distance keeps only the parts at least
            // maxProximityDistance wide.
            var middleLines = Offset(islandArea, -(maxProximityDistance / 2), 10,true);
            var offsetMiddleLines = Offset(middleLines, (maxProximityDistance / 2), 10, true);
            // Grows the wide part by a further 15 units before subtracting, so the cut reaches
            // slightly past its outline.
            middleLines = Offset(offsetMiddleLines, 15, 10, true);
            // What remains is the band that is at least the minimum width but narrower than the
            // maximum.
            var differences = Difference(shrinked, middleLines,10);
            var polylines = Flatten(differences.Select(part=>ProcessIntoSeparateIsland(part)));

            var points = new List<PolylineWithWidth>();

            foreach (var part in polylines)
            {
                points.AddRange(BuildThinLines(part,maxProximityDistance,minProximityDistance,tryingEWUM));
            }

            var areas = points.Select(p=>p.GetSegmentPolygon()).ToList();
            ClearSmallSegments(areas,5);

            // The wide part is split into islands before the extra 15-unit growth and returned as
            // the second item.
            var inter = ProcessIntoSeparateIsland(offsetMiddleLines);

            return (areas, inter);
        }

        /// <summary>
        /// Walks backward so that RemoveAt never shifts an item that has not been checked yet.
        /// </summary>
        private static void RemoveShortLines(this List<PolylineWithWidth> possibleLines,long tryingEWUM)
        {
            for (var i = possibleLines.Count - 1; i >= 0; i--)
            {
                if (possibleLines[i].GetLength()<(tryingEWUM))
                {
                    possibleLines.RemoveAt(i);
                }
            }
            
        }

        /// <summary>
        /// Builds a Voronoi diagram from every boundary edge of one island and turns its qualifying
        /// edges into width-carrying polylines.
        /// </summary>
        private static List<PolylineWithWidth> BuildThinLines(List<List<IntPoint>> part, long maxProximityDistance,long minProximityDistance ,long tryingEWUM)
        {
            var segments = new List<Segment>();
            var voronoi = new BoostVoronoiLib.BoostVoronoi();

            part.ForEach(ring =>
            {
                for (var i = 0; i < ring.Count; i++)
                {
                    // The modulo closes each ring, so for four points i = 3 yields the segment
                    // from the last point back to the first.
                    segments.Add(new Segment(ring[i], ring[(i + 1) % ring.Count]));
                }
            });
            segments.ForEach(segment => voronoi.AddSegment(segment));
            voronoi.Construct();

            var (lineEdges, curveEdges) = SplitEdges(voronoi.GetEdges(), maxProximityDistance, minProximityDistance, part);
            // ConstructPolylines empties the list it is given, so lineEdges and curveEdges are
            // spent after these calls.
            var lines = ConstructPolylines(lineEdges, tryingEWUM);
            var curveLines = ConstructPolylines(curveEdges, tryingEWUM);

            // Drops short dead-ended lines before any joining, then merges lines with each other
            // and with the curve pieces, and finally removes lines shorter than twice tryingEWUM.
            lines.RemoveShorterBlockedLines();
            FastRejoinPolylines(lines);
            RejoinPolylines(lines, curveLines);
            lines.RemoveShortLines(2 * tryingEWUM);

            return lines;
        }

        /// <summary>
        /// ewum receives the maximum proximity distance and ewl the minimum, as passed from
        /// BuildThinLines.
        /// </summary>
        private static (List<BoostVoronoiLib.Outputs.Edge> lineEdges, List<BoostVoronoiLib.Outputs.Edge> curveEdges) SplitEdges(IReadOnlyList<BoostVoronoiLib.Outputs.Edge> myEdges,long ewum,long ewl, List<List<IntPoint>> part)
        {
            var edges = new List<BoostVoronoiLib.Outputs.Edge>();
            var eedges = new List<BoostVoronoiLib.Outputs.Edge>();

            foreach (var edge in myEdges)
            {
                // Only finite primary edges are considered; infinite and secondary edges are
                // skipped.
                if ((edge.IsFinite == false) || (edge.IsPrimary == false)) continue;


                var validEdge = CheckLineIn(edge, ewum,ewl,part);
                // The result (false, true) makes a curve edge and (true, true) makes a line edge;
                // any other result drops the edge.
                if ((!validEdge.shDistance) && validEdge.Continue)
                {
                    eedges.Add(edge);
                    continue;
                }
                if (!validEdge.shDistance) continue;

                edges.Add(edge);
            }

            return (edges, eedges);
        }

        /// <summary>
        /// Decides whether a Voronoi edge lies inside part and has a usable width. On success it
        /// stores the start and end widths on the edge itself.
        /// </summary>
        private static (bool shDistance, bool Continue) CheckLineIn(BoostVoronoiLib.Outputs.Edge edge, long tryingEwu,long tryingEwl, List<List<IntPoint>> part)
        {
            var segment = new Segment(edge.StartVertex.Point, edge.EndVertex.Point);
            if (IsInside(segment.StartPoint, part) == false || IsInside(segment.EndPoint, part) ==false) return (false,false);

            var incidentCell = edge.Cell;

            // The start width comes from the twin's cell and the end width from the edge's own
            // cell, each being twice the distance to that cell's source.
            var distanceToStart = GetSourceDistance(edge.TwinEdge.Cell, segment.StartPoint);
            var distanceToEnd = GetSourceDistance(incidentCell, segment.EndPoint);

            if (distanceToStart.Item2!=null && distanceToEnd.Item2!=null)
            {
                // The orientation gap is folded into [0, π]. Sources at 350° and 10° give 340°,
                // which folds to 20°.
                var angle = Math.Abs( SegmentOrientation(distanceToStart.Item2) -SegmentOrientation(distanceToEnd.Item2));
                if (angle > Math.PI) angle = 2 * Math.PI - angle;
                // Near-opposite walls, such as orientations 0 and π, give π − angle = 0 and go on
                // to the width checks. Sources meeting at a corner, such as 0 and π/2, give 90°,
                // which is over 30°, and are treated as a curve.
                if (Math.PI -angle > 30 * (Math.PI/180))
                {
                    var wideEnough = distanceToStart.Item1 >= tryingEwl && distanceToEnd.Item1 >= tryingEwl;
                    // An edge that is wide enough at both ends but shorter than tryingEwl skips
                    // the curve path and faces the plain width checks.
                    if (!(wideEnough && segment.LengthUM < tryingEwl))
                    {
                        // A near-zero width at either end rejects the curve edge.
                        if (distanceToStart.Item1 < 0.001)
                        {
                            return (false, false);
                        }

                        if (distanceToEnd.Item1 < 0.001)
                        {
                            return (false, false);
                        }

                        edge.StartWidth = distanceToStart.Item1;
                        edge.EndWidth = distanceToEnd.Item1;
                        return (false, true);
                    }
                }
            }
            else if (distanceToStart.Item1 < tryingEwl || distanceToEnd.Item1 < tryingEwl) return (false, false);

            // Reached by segment-pair edges that fall through from the curve path, and by edges
            // whose widths passed the single-side check.
            if (distanceToStart.Item1 < tryingEwl && distanceToEnd.Item1 < tryingEwl)
            {
                return (false, false);
            }

            // The upper limit has a 3% tolerance: with tryingEwu = 1000, the edge is rejected only
            // when both widths exceed 1030.
            if (distanceToStart.Item1 > tryingEwu*1.03 && distanceToEnd.Item1 > tryingEwu*1.03)
            {
                return (false, false);
            }
            edge.StartWidth = distanceToStart.Item1;
            edge.EndWidth = distanceToEnd.Item1;
            return (true,true);
        }

        /// <summary>
        /// Returns twice the distance from point to the cell's source, together with the source
        /// segment, which is null for a point source.
        /// </summary>
        private static (double result, Segment segment) GetSourceDistance(Cell cell, IntPoint point)
        {
            if (cell.ContainsSegment)
            {
                var source = cell.InputSegment;
                return ((IntPointHelper.GetClosestPointBounded(point, source.StartPoint, source.EndPoint).Item2*2), source);
            }
            
            if (cell.InputPoint != null)
            {
                return ((IntPointHelper.DistanceTo(cell.InputPoint.Value, point)*2), null);
            }
            
            // A cell with neither source gives width 0, which fails the tryingEwl checks whenever
            // tryingEwl is positive.
            return (0, null);
        }

        /// <summary>
        /// Maps the direction angle into [0, 2π). A downward segment gives atan2 = −π/2, which
        /// becomes 3π/2.
        /// </summary>
        public static double SegmentOrientation(Segment segment)
        {
            var atan = Math.Atan2(segment.EndPoint.Y - segment.StartPoint.Y, segment.EndPoint.X - segment.StartPoint.X);
            if (atan < 0.0) atan = Math.PI * 2 + atan;
            return atan;
        }

        /// <summary>
        /// Tests the segment against every island segment. Unless pointOnSegmentIntersect is set, a
        /// hit exactly at the segment's own start or end point is ignored.
        /// </summary>
        public static bool CheckIntersection(Segment segment, List<List<Segment>> islandSegments,bool pointOnSegmentIntersect = false)
        {
            IntPoint? intersect = null;
            foreach (var islandPart in islandSegments)
            {
                foreach (var intPoint in islandPart)
                {
                    if (segment.HasIntersect(intPoint, out var intersection))
                    {
                        if (pointOnSegmentIntersect == false)
                        {
                            intersect = intersection;
                            if (intersect == segment.StartPoint) continue;
                            if (intersect == segment.EndPoint) continue;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Ends because each ConstructPolyline call removes at least the first edge from the list.
        /// </summary>
        private static List<PolylineWithWidth> ConstructPolylines(List<BoostVoronoiLib.Outputs.Edge> edges, long maxProximityDistance)
        {
            var polylines = new List<PolylineWithWidth>();

            while (edges.Count != 0)
            {
                var line = ConstructPolyline(edges.First(), edges,maxProximityDistance);

                polylines.Add(line);
            }

            return polylines;
        }

        /// <summary>
        /// Grows a polyline from edge in two phases, first extending its first point and then its
        /// last point. A dead end marks that side blocked, while a junction of two or more edges
        /// ends that side unblocked.
        /// </summary>
        public static PolylineWithWidth ConstructPolyline(BoostVoronoiLib.Outputs.Edge edge, List<BoostVoronoiLib.Outputs.Edge> validEdges,long tryingEWUM)
        {
            var polyline = new PolylineWithWidth(tryingEWUM);
            
            var start = edge.StartVertex.Point;
            var end = edge.EndVertex.Point;

            polyline.AddStartSegment(start, end,edge.StartWidth,edge.EndWidth);

            validEdges.Remove(edge);

            // Removing the edge and its twin keeps either half from starting another polyline.
            validEdges.Remove(edge.TwinEdge);

            var primaryEdge = edge;

            var appendToEnd = true;

            do 
            {
                var primary = edge.TwinEdge;
                
                var connectedEdges = new List<BoostVoronoiLib.Outputs.Edge>();

                // Gathers the still-valid edges met while cycling through NextEdgeAroundVertex,
                // stopping on null or on returning to primary.
                for (var next = NextEdgeAroundVertex(primary); next != primary; next = NextEdgeAroundVertex(next))
                {
                    if (next == null) break;
                    
                    if (validEdges.Contains(next)) connectedEdges.Add(next);
                }
                
                // With exactly one continuation, the polyline is extended by whichever end of that
                // edge does not touch the current endpoint; if neither end touches, it throws.
                if (connectedEdges.Count == 1)
                {
                    var inner = connectedEdges.First();
                    
                    var newEnd = inner.EndVertex.Point;
                    var newStart = inner.StartVertex.Point;
                    
                    if (appendToEnd)
                    {
                        var polyEnd = polyline.GetFirstPoint();

                        if (polyEnd != null)
                        {
                            if (newStart == polyEnd.Value)
                            {
                                polyline.AddToBegin(newEnd,inner.StartWidth,inner.EndWidth);
                            }
                            else if (newEnd == polyEnd.Value)
                            {
                                polyline.AddToBegin(newStart,inner.StartWidth,inner.EndWidth);
                            }
                            else throw new Exception();
                        }
                        else
                        {
                            return polyline;
                        }
                        
                    }
                    else
                    {
                        var polyEnd = polyline.GetLastPoint();

                        if (polyEnd != null)
                        {
                            if (newStart == polyEnd.Value)
                            {
                                polyline.AddToEnd(newEnd, inner.StartWidth, inner.EndWidth);
                            }
                            else if (newEnd == polyEnd.Value)
                            {
                                polyline.AddToEnd(newStart,inner.StartWidth,inner.EndWidth);
                            }
                            else throw new Exception();
                        }
                        else
                        {
                            return polyline;
                        }
                    }

                    // Removing the used edge and its twin means no edge is taken twice, so the
                    // walk ends.
                    validEdges.Remove(inner);
                    edge = inner;
                    validEdges.Remove(inner.TwinEdge);
                    continue;
                }

                // At a dead end, the first phase restarts from the original edge's twin to walk
                // the other side, and the second phase returns.
                if (connectedEdges.Count == 0)
                {
                    if (appendToEnd)
                    {
                        polyline.StartBlock = true;
                        edge = primaryEdge.TwinEdge;
                        appendToEnd = false;
                        continue;
                    }

                    polyline.EndBlock = true;
                    return polyline;
                }

                // At a junction, the walk switches sides in the first phase and stops in the
                // second.
                if (appendToEnd == false)
                {
                    break;
                }

                edge = primaryEdge.TwinEdge;
                appendToEnd = false;
            } while (true);
            
            return polyline;
        }

        /// <summary>
        /// Returns null when the edge has no cell or the cell gives no next edge.
        /// </summary>
        private static BoostVoronoiLib.Outputs.Edge NextEdgeAroundVertex(BoostVoronoiLib.Outputs.Edge a)
        {
            return a.Cell?.GetNextEdge(a)?.TwinEdge;
        }
        

        /// <summary>
        /// Removes every line with a blocked end that is shorter than the longest line. For lengths
        /// 10 (open), 40 (blocked) and 25 (blocked), only the 25 is removed.
        /// </summary>
        private static void RemoveShorterBlockedLines(this List<PolylineWithWidth> possibleLines)
        {
            // Max would throw on an empty list.
            if (possibleLines.Count == 0) return;
            var goodParams = possibleLines.Max(x => x.GetLength());
            for (var i = possibleLines.Count - 1; i>=0; i--)
            {
                var line = possibleLines[i];
                
                if (line.StartBlock == false && line.EndBlock == false)
                {
                    continue;
                }

                if (line.GetLength() < goodParams)
                {
                    possibleLines.RemoveAt(i);
                }
            }
        }
        
        
    }
}
