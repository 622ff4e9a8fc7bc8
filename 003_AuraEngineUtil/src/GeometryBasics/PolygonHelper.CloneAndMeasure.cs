/*
 * Merges two segment outlines where they run close and in opposite directions, and provides
 * helpers to deep-copy, measure, reverse, flatten and clip segment and point polygons.
 * MergeOverlappingLines first trims each outline against the other with DestructWithPolygon. It
 * then pairs close, opposite-running segments and replaces each first-outline partner with the
 * averaged midline. Matched second-outline segments are dropped, and both lists are split into
 * chains wherever consecutive segments stop connecting. The three-argument overload picks the
 * distance window and discards short chains. DifferenceForContour hands an open contour and closed
 * areas to Clipper and keeps the open remainder.
 */
using MSClipperLib;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// For each segment i, the first j in list order is taken when both opposite end gaps are
        /// below maxProximityDistance, the smaller gap exceeds minProximityDistance, and the
        /// directions oppose. Example: i (0,0)→(100,0) and j (100,40)→(0,40) give gaps 40 and 40
        /// and a negative dot product, so i becomes (0,20)→(100,20). With tryingEWUM 50 its
        /// correction is 40/50 + 1 = 1.8.
        /// </summary>
        public static (List<List<Segment>> finalOne, List<List<Segment>> finalTwo) MergeOverlappingLines(List<Segment> polygonOne,
            List<List<Segment>> polygonsTwo, long maxProximityDistance, long minProximityDistance, long tryingEWUM)
        {
            // Both outlines become single flat lists, so chain breaks in the result come only from
            // endpoint connectivity, not from the original grouping.
            List<Segment> polygonTwo = Flatten(polygonsTwo);
            // The list being trimmed is always a deep copy made by Clone, never the caller's list.
            List<Segment> untouchedOne = DestructWithPolygon(polygonOne.Clone(), polygonTwo, maxProximityDistance);
            List<Segment> untouchedTwo = DestructWithPolygon(polygonTwo.Clone(), polygonOne, maxProximityDistance);

            // Keys mark segments already matched; only the keys matter, because the RemoveAll
            // below tests membership alone.
            Dictionary<Segment, PolyType> usedSegments = new Dictionary<Segment, PolyType>();
            for (int i = 0; i < untouchedOne.Count; i++)
            {
                for (int j = 0; j < untouchedTwo.Count; j++)
                {
                    // Despite its name, this is start of i to end of j: for segments running
                    // opposite ways, these are the facing ends.
                    var firstStartToSecondStart = IntPointHelper.Length(untouchedOne[i].StartPoint - untouchedTwo[j].EndPoint);
                    long firstStartToSecondEnd = IntPointHelper.Length(untouchedOne[i].EndPoint - untouchedTwo[j].StartPoint);
                    var minDistance = Math.Min(firstStartToSecondStart, firstStartToSecondEnd);
                    // With a zero minimum, this still excludes pairs whose facing ends coincide
                    // exactly at the nearer end.
                    if (firstStartToSecondStart < maxProximityDistance && firstStartToSecondEnd < maxProximityDistance &&
                        minDistance > minProximityDistance &&
                        IntPointHelper.Dot(untouchedOne[i].EndPoint - untouchedOne[i].StartPoint,
                            untouchedTwo[j].EndPoint - untouchedTwo[j].StartPoint) < 0)
                    {
                        var newStart = (untouchedOne[i].StartPoint + untouchedTwo[j].EndPoint) / 2;
                        var newEnd = (untouchedOne[i].EndPoint + untouchedTwo[j].StartPoint) / 2;

                        Segment newSegment = new Segment(newStart, newEnd)
                        {
                            ExtrusionWidthCorrection = Convert.ToDouble(minDistance) / Convert.ToDouble(tryingEWUM) + 1.0
                        };

                        // Overwriting in place keeps the first list's order, so the midline sits
                        // where segment i was.
                        untouchedOne[i] = newSegment;

                        // ContainsKey guards Dictionary.Add, which throws on a repeated key, for
                        // example when several i match the same j.
                        if (!usedSegments.ContainsKey(untouchedOne[i]))
                        {
                            usedSegments.Add(untouchedOne[i], PolyType.ptSubject);
                        }
                        if (!usedSegments.ContainsKey(untouchedTwo[j]))
                        {
                            usedSegments.Add(untouchedTwo[j], PolyType.ptClip);
                        }

                        // Each first-list segment merges with at most one partner.
                        break;
                    }
                }
            }

            // Matched second-list segments are now represented by the midlines stored in the first
            // list.
            untouchedTwo.RemoveAll(s => usedSegments.ContainsKey(s));

            List<List<Segment>> finalOne = new List<List<Segment>>();

            List<Segment> currentEdgeOne = new List<Segment>();
            // A new chain starts when a segment's start differs from the previous end. For
            // example, A(0→1), B(1→2), C(5→6) yield [A,B] and [C]. Midlines move endpoints, so
            // they usually cut chains at both sides.
            foreach (var segment in untouchedOne)
            {
                Segment last = currentEdgeOne.LastOrDefault();

                if (last != null && last.EndPoint != segment.StartPoint)
                {
                    finalOne.Add(currentEdgeOne);
                    currentEdgeOne = new List<Segment>();
                }

                currentEdgeOne.Add(segment);
            }

            // Only a non-empty tail is added, so an empty input list produces no chains.
            if (currentEdgeOne.Any())
            {
                finalOne.Add(currentEdgeOne);
            }

            List<Segment> currentEdgeTwo = new List<Segment>();
            List<List<Segment>> finalTwo = new List<List<Segment>>();
            // Same chain splitting as above, applied to the unmatched second-list segments.
            foreach (var segment in untouchedTwo)
            {
                Segment last = currentEdgeTwo.LastOrDefault();
                if (last != null && last.EndPoint != segment.StartPoint)
                {
                    finalTwo.Add(currentEdgeTwo);
                    currentEdgeTwo = new List<Segment>();
                }

                currentEdgeTwo.Add(segment);
            }

            if (currentEdgeTwo.Any())
            {
                finalTwo.Add(currentEdgeTwo);
            }

            return (finalOne, finalTwo);
        }

        /// <summary>
        /// The max gap is 90% of tryingEWUM, truncated, and the min gap is zero: tryingEWUM 400
        /// gives 360. A chain is kept only if its summed ExtrusionWidth exceeds that same value.
        /// </summary>
        public static (List<List<Segment>> finalOne, List<List<Segment>> finalTwo) MergeOverlappingLines(List<Segment> polygonOne, List<List<Segment>> polygonsTwo, long tryingEWUM)
        {
            var tryingTolerance = (int)(0.9*tryingEWUM);
            var zeroTolerance = 0;

            var resultFirst = MergeOverlappingLines(polygonOne, polygonsTwo, tryingTolerance, zeroTolerance, tryingEWUM);

            List<List<Segment>> finalTwo = new List<List<Segment>>();
            List<List<Segment>> finalOne = new List<List<Segment>>();
            foreach (var list in resultFirst.finalOne)
            {
                if (list.Sum(segment => segment.ExtrusionWidth) > tryingTolerance)
                {
                    finalOne.Add(list);
                }
            }

            foreach (var list in resultFirst.finalTwo)
            {
                if (list.Sum(segment => segment.ExtrusionWidth) > tryingTolerance)
                {
                    finalTwo.Add(list);
                }
            }
            

            return (finalOne, finalTwo);
        }


        /// <summary>
        /// Deep copy through each segment's Clone. Null stays null, and empty yields a fresh empty
        /// list.
        /// </summary>
        public static List<Segment> Clone(this List<Segment> polygon)
        {
            if (polygon == null)
            {
                return null;
            }
            if (polygon.Any())
            {
                List<Segment> clonedPolygon = new List<Segment>();

                foreach (var segment in polygon)
                {
                    clonedPolygon.Add(segment.Clone() as Segment);
                }

                return clonedPolygon;
            }
            return new List<Segment>();
        }

        /// <summary>
        /// Each inner list goes through the segment Clone above, so both lists and segments are
        /// new.
        /// </summary>
        public static List<List<Segment>> Clone(this List<List<Segment>> island)
        {
            if (island == null)
            {
                return null;
            }
            if (island.Any())
            {
                List<List<Segment>> clonedIsland = new List<List<Segment>>();

                foreach (var polygon in island)
                {
                    clonedIsland.Add(polygon.Clone());
                }

                return clonedIsland;
            }
            return new List<List<Segment>>();
        }

        /// <summary>
        /// Returns a new list holding the same elements, so adding or removing points leaves the
        /// source list unchanged.
        /// </summary>
        public static List<IntPoint> Clone(this List<IntPoint> polygon)
        {
            if (polygon == null)
            {
                return null;
            }

            if (polygon.Any())
            {
                return polygon.Select(entry => entry).ToList();
            }

            return new List<IntPoint>();
        }

        /// <summary>
        /// Each level delegates to the Clone one level down, so every list in the nesting is new.
        /// </summary>
        public static List<List<IntPoint>> Clone(this List<List<IntPoint>> island)
        {
            if (island == null)
            {
                return null;
            }

            if (island.Any())
            {
                return island.Select(entry => entry.Clone()).ToList();
            }

            return new List<List<IntPoint>>();
        }

        public static List<List<List<IntPoint>>> Clone(this List<List<List<IntPoint>>> islands)
        {
            if (islands == null)
            {
                return null;
            }

            if (islands.Any())
            {
                return islands.Select(entry => entry.Clone()).ToList();
            }

            return new List<List<List<IntPoint>>>();
        }

        /// <summary>
        /// Null or empty returns 0; otherwise the result is the sum of each segment's LengthUM.
        /// </summary>
        public static long GetLength(this List<Segment> polygon)
        {
            if (polygon is null || !polygon.Any())
            {
                return 0;
            }

            return polygon.Sum(segment => segment.LengthUM);
        }

        /// <summary>
        /// Sums the distances between consecutive points, plus the edge from last back to first
        /// when closed. The square (0,0),(10,0),(10,10),(0,10) gives 30 open and 40 closed.
        /// </summary>
        public static long GetLength(this List<IntPoint> polygon, bool isClosed)
        {
            if (polygon is null || !polygon.Any())
            {
                return 0;
            }

            IntPoint lastPoint = polygon.First();
            long length = 0;
            for (var i = 1; i < polygon.Count; i++)
            {
                length += IntPointHelper.DistanceTo(lastPoint, polygon[i]);
                lastPoint = polygon[i];
            }

            if (isClosed)
            {
                length += IntPointHelper.DistanceTo(lastPoint, polygon.First());
            }

            return length;
        }

        /// <summary>
        /// Fewer than two segments always counts as open, even a single segment whose ends
        /// coincide.
        /// </summary>
        public static bool IsClosed(this List<Segment> polygon)
        {
            if (polygon is null || (polygon.Count < 2))
            {
                return false;
            }

            return polygon.First().StartPoint.Equals(polygon.Last().EndPoint);
        }

        /// <summary>
        /// Concatenates both portions in order; a null first portion returns null.
        /// </summary>
        public static List<T> Flatten<T>(IEnumerable<IEnumerable<T>> firstPortion, IEnumerable<IEnumerable<T>> secondPortion)
        {
            if (firstPortion == null)
            {
                return null;
            }
            var additionalPortion = new List<T>();
            additionalPortion.AddRange(Flatten(firstPortion));
            additionalPortion.AddRange(Flatten(secondPortion));
            return additionalPortion;
        }

        /// <summary>
        /// Inner sequences are appended in enumeration order, with no deduplication.
        /// </summary>
        public static List<T> Flatten<T>(this IEnumerable<IEnumerable<T>> firstPortion)
        {
            if (firstPortion == null)
            {
                return null;
            }
            var additionalPortion = new List<T>();

            foreach (var segments in firstPortion)
            {
                additionalPortion.AddRange(segments);
            }

            return additionalPortion;
        }

        /// <summary>
        /// Reverses the segment order and flips each segment, producing a new list.
        /// </summary>
        public static List<Segment> GetFlipped(this List<Segment> segments)
        {
            var flippedPolygon = new List<Segment>();

            for (int i = segments.Count - 1; i >= 0; i--)
            {
                flippedPolygon.Add(segments[i].Flip());
            }

            return flippedPolygon;
        }


        /// <summary>
        /// Reverses both the polygon order and each polygon.
        /// </summary>
        public static List<List<Segment>> GetFlipped(this List<List<Segment>> polygons)
        {
            var flippedIsland = new List<List<Segment>>();

            for (int i = polygons.Count - 1; i >= 0; i--)
            {
                flippedIsland.Add(GetFlipped(polygons[i]));
            }

            return flippedIsland;
        }

        /// <summary>
        /// Closed polygons keep their direction and are added as the same list instance. Only open
        /// ones are flipped, but the overall order is still reversed.
        /// </summary>
        public static List<List<Segment>> GetFlippedIfOpen(this List<List<Segment>> polygons)
        {
            var flippedIsland = new List<List<Segment>>();

            for (int i = polygons.Count - 1; i >= 0; i--)
            {
                if (IsClosed(polygons[i]))
                {
                    flippedIsland.Add(polygons[i]);
                    continue;
                }

                flippedIsland.Add(GetFlipped(polygons[i]));
            }

            return flippedIsland;
        }

        /// <summary>
        /// Uses set semantics through Except, so duplicates in b need no matching duplicates in a.
        /// Null b is false, and an empty b is true.
        /// </summary>
        public static bool ContainsAllItems<T>(this List<T> a, List<T> b)
        {
            if (b == null)
            {
                return false;
            }

            return !b.Except(a).Any();
        }

        /// <summary>
        /// A null or empty contour returns null. With no areas, the untouched input contour is
        /// returned as the only path, without a closing point.
        /// </summary>
        public static List<List<IntPoint>> DifferenceForContour(this List<IntPoint> contour, List<List<List<IntPoint>>> areaIslands, bool needToClose = true)
        {
            if (contour == null || !contour.Any())
            {
                return null;
            }

            List<IntPoint> contourExtended = contour;

            // The closing point is appended to a copy, leaving the caller's list unchanged, so the
            // open path also covers the closing edge.
            if (needToClose && !contour.First().Equals(contour.Last()))
            {
                contourExtended = new List<IntPoint>(contour);
                contourExtended.Add(new IntPoint(contour.First()));
            }

            if (areaIslands == null || !areaIslands.Any())
            {
                return new List<List<IntPoint>>()
                {
                    contour
                };
            }
            Clipper clipper = new Clipper();

            // The contour is added as open (false) so the result comes back as polylines, while
            // the areas are closed.
            clipper.AddPath(contourExtended, PolyType.ptSubject, false);

            foreach (var areaIsland in areaIslands)
            {
                clipper.AddPaths(areaIsland, PolyType.ptClip, true);
            }

            PolyTree contourDifferenceIslandsSolution = new PolyTree();

            // The even-odd rule on the clip means a ring nested inside another counts as outside,
            // so the contour survives inside holes.
            clipper.Execute(ClipType.ctDifference, contourDifferenceIslandsSolution, PolyFillType.pftPositive, PolyFillType.pftEvenOdd);

            // Only the open paths are extracted, which are the contour pieces lying outside the
            // areas.
            return Clipper.OpenPathsFromPolyTree(contourDifferenceIslandsSolution);
        }

        /// <summary>
        /// Converts the segments to points and relies on the default needToClose of true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static List<List<IntPoint>> DifferenceForContour(this List<Segment> contour, List<List<List<IntPoint>>> areaIslands)
        {
            return contour.SegmentsToPoints().DifferenceForContour(areaIslands);
        }
    }
}
