/*
 * Rebuilds wall contours so that narrow gaps between or within polygons are covered by thin-line
 * contours instead of ordinary outlines. TryMergeInsets finds the regions narrower than a
 * proximity distance, turns those regions into polylines with BuildThinLines, and cuts the same
 * regions out of the outer and inner contours with DifferenceForContour. The cut pieces are then
 * rejoined where their ends touch by ConnectSegmentPolygons, and tidied by ClearSmallSegments,
 * which absorbs segments shorter than a minimum length. The connecting, reversing and tidying
 * helpers change the lists and Segment objects they are given in place.
 */
using MSClipperLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// Returns the differenced outer contours, with any merged thin-line contours appended,
        /// plus the differenced inner contours. If outers has no elements, both results are null
        /// rather than empty lists.
        /// </summary>
        public static (List<List<Segment>> outer, List<List<Segment>> inner) TryMergeInsets(List<List<Segment>> outers, List<List<Segment>> inners, long maxProximityDistance, long tryingEWUM)
        {
            if (!outers.TrueAny())
            {
                return (null, null);
            }

            // Each segment contour becomes a polygon made of the start point of each segment. A
            // null outers or inners becomes an empty list, so the later steps need no null checks.
            var lstOuters = outers?.Select(a => a.Select(b => b.StartPoint).ToList()).ToList() ?? new List<List<IntPoint>>();
            var lstInners = inners?.Select(a => a.Select(b => b.StartPoint).ToList()).ToList() ?? new List<List<IntPoint>>();
            var allPolygons = new List<List<IntPoint>>();
            if (lstOuters.TrueAny())
            {
                allPolygons.AddRange(lstOuters);
            }
            if (lstInners.TrueAny())
            {
                allPolygons.AddRange(lstInners);
            }
            // Outers and inners are pooled so that ProcessIntoSeparateIsland can group each
            // outline with the holes that belong to it.
            var allIslands = ProcessIntoSeparateIsland(allPolygons);
 
            var umergedContours = new List<List<Segment>>();
            var paths = new List<List<List<IntPoint>>>();
            foreach (var island in allIslands)
            {                
                // Shrinking by half the proximity distance and then growing back removes every
                // part narrower than that distance. Example: with 401, integer division gives
                // offsets of -200 and then +200.
                var offsetCloseGaps = Offset(island, -maxProximityDistance / 2, 10, true);
                // The further 15-unit growth pushes the opened shape past the island's own edges
                // where it survived, so the difference below keeps only the parts that the opening
                // removed.
                offsetCloseGaps = Offset(Offset(offsetCloseGaps, maxProximityDistance / 2, 10, true), 15, 10, true);
                // mergedPoints holds the narrow regions of this island.
                var mergedPoints = Difference(island, offsetCloseGaps, 10, true, true);
                var wideRegions = new List<PolylineWithWidth>();
                foreach (var region in mergedPoints)
                {
                    // Only regions for which BuildThinLines returns wide polylines are kept; the others are
                    // left to the normal contour difference.
                    if (BuildThinLines(region, maxProximityDistance, 0, tryingEWUM).TrueAny())
                    {
                        wideRegions.AddRange(BuildThinLines(region, maxProximityDistance, 0, tryingEWUM));
                    }
                }
                // When any thin line was produced, every narrow region of the island goes into
                // paths, not only the regions that produced lines.
                if (wideRegions.Count > 0)
                {
                    // The thin-line points are converted with the flag set to true, the same flag
                    // DifferenceForContour sets only for paths left unchanged.
                    var mergedSegments = wideRegions.Select(a => PointsToSegments(a.Points.Select(IntPointHelper.ToIntPoint).ToList(), true)).ToList();
                    paths.AddRange(mergedPoints);
                    umergedContours.AddRange(mergedSegments);
                }
            }

            // Regions from all islands are regrouped into separate islands and flattened into one
            // list.
            paths = Flatten(paths.Select(a => ProcessIntoSeparateIsland(a)));
            paths = paths.Select(a => a.Select(GetAnotherVertex).ToList()).ToList(); 
            // Only regions that contain the start of a merged contour are kept, so narrow regions
            // that produced no line are not cut out of the walls.
            paths = SelectIslandsContaining(paths, umergedContours);
             
            // Inners are differenced only when given; the outers are always differenced.
            var diffInners = inners != null ? lstInners.DifferenceForContour(paths, 5) : null;
            var outerContours = lstOuters.DifferenceForContour(paths, 5);
            if (umergedContours.Count() == 0)
                return (outerContours, diffInners);
            outerContours = outerContours ?? new List<List<Segment>>();
            // Merged contours are returned with the outer contours, after the differenced outer
            // pieces.
            outerContours.AddRange(umergedContours);
            return (outerContours, diffInners);
        }

        /// <summary>
        /// Picks, for each contour in order, the first island that contains the contour's first
        /// start point. Contours that lie inside no island add nothing.
        /// </summary>
        private static List<List<List<IntPoint>>> SelectIslandsContaining(List<List<List<IntPoint>>> islands, List<List<Segment>> contours)
        {
            var allIslands = contours.Select(c => c.Select(s => s.StartPoint).ToList()).ToList();
            var allIslandsClone = Clone(islands);

            var output = new List<List<List<IntPoint>>>();
            foreach (var point in allIslands.Select(c => c.First()))
            {
                for (var i = 0; i < allIslandsClone.Count; i++)
                {
                    if (IsInside(point, allIslandsClone[i]))
                    {
                        output.Add(allIslandsClone[i]);
                        // Removing the matched island means each island is returned at most once,
                        // even if several contours start inside it.
                        allIslandsClone.RemoveAt(i);
                        break;
                    }
                }
            }
            return output;
        }


        /// <summary>
        /// Subtracts the diff regions from every subject path and returns the remaining pieces as
        /// segment lists. A path whose difference is null or empty is dropped.
        /// </summary>
        public static List<List<Segment>> DifferenceForContour(this List<List<IntPoint>> subject, List<List<List<IntPoint>>> diff, int minSegmentLengthForMerge = 5) 
        {
            var outliers = new List<List<Segment>>();
            foreach (var path in subject)
            {
                var difference = DifferenceForContour(path, diff, true);
                if(difference != null)
                {
                    if(difference.Count == 1)
                    {
                        var diffPath = difference.First();
                        // A changed vertex count means the path was cut, so its single piece is
                        // converted with the flag false.
                        if (path.Count != diffPath.Count)
                        {
                            outliers.Add(PointsToSegments(diffPath, false, 1d));
                        }
                        else
                        {
                            // With the same count, the flag is true only if ContainsAllItems
                            // reports that the piece still holds all the original vertices.
                            outliers.Add(PointsToSegments(diffPath, ContainsAllItems(diffPath, path), 1d));
                        }
                    }
                    else if(difference.Count > 0)
                    {
                        // A path split into several pieces gives one open segment list per piece.
                        outliers.AddRange(difference.Select(c => PointsToSegments(c, false)).ToList());
                    }
                }
            }
            // The default distance of 0 rejoins only pieces whose ends coincide exactly, such as
            // the two halves of a path that was cut on both sides of its first vertex.
            outliers.ConnectSegmentPolygons();
            outliers.ClearSmallSegments(minSegmentLengthForMerge);
            return outliers;
        }

        /// <summary>
        /// Connects segment polygons if they are close enough.
        /// Directions of the polygons is preserved, meaning that wall-generation shouldn't suffer from these changes.
        /// </summary>
        /// <param name="segmentPolygon"></param>
        /// <param name="distanceToConnect"></param>
        public static void ConnectSegmentPolygons(this List<List<Segment>> segmentPolygon, long distanceToConnect = 0)
        {
            for (var i = 0; i < segmentPolygon.Count; i++)
            {
                for (var j = i + 1; j < segmentPolygon.Count; j++)
                {
                    //Start by getting polygons that are as close possible to each other, and then
                    //form (if feasible) a new combined polygon. Start by calculating distances between the end points of these polygons.
                    var p1PointAStart = segmentPolygon[i].First().StartPoint;
                    // Every polygon must have at least one segment, because both of its ends are
                    // read here.
                    var p2PointBEnd = segmentPolygon[j].Last().EndPoint;
                    var p1PointAEnd = segmentPolygon[i].Last().EndPoint;
                    var p2PointBStart = segmentPolygon[j].First().StartPoint;
                    // Four end pairings are tried in order. The first pairing within
                    // distanceToConnect decides how j is spliced onto i, and polygon i always
                    // keeps its direction.
                    if (Math.Abs(IntPointHelper.LengthXY(p1PointAStart - p2PointBEnd)) <= distanceToConnect)
                    {
                        if (p1PointAStart != p2PointBEnd)
                        {
                            // Snapping j's end onto i's start leaves no gap once j is put in front
                            // of i.
                            segmentPolygon[j][segmentPolygon[j].Count - 1].EndPoint = segmentPolygon[i][0].StartPoint;
                        }
                        segmentPolygon[i].InsertRange(0, segmentPolygon[j]);
                    }
                    else if (Math.Abs(IntPointHelper.LengthXY(p1PointAEnd - p2PointBStart)) <= distanceToConnect)
                    {
                        if (p1PointAEnd != p2PointBStart)
                        {
                            segmentPolygon[j][0].StartPoint = segmentPolygon[i][segmentPolygon[i].Count - 1].EndPoint;
                        }
                        segmentPolygon[i].AddRange(segmentPolygon[j]);
                    }
                    else if (Math.Abs(IntPointHelper.LengthXY(p1PointAStart - p2PointBStart)) <= distanceToConnect)
                    {
                        if (p1PointAStart != p2PointBStart)
                        {
                            segmentPolygon[j][0].StartPoint = segmentPolygon[i][0].StartPoint;
                        }
                        // j is snapped at its start and then reversed, so after reversal its last
                        // segment ends at i's first point and it can be prepended.
                        segmentPolygon[j].ReverseSegmentPolygon();
                        segmentPolygon[i].InsertRange(0, segmentPolygon[j]);
                    }
                    else if (Math.Abs(IntPointHelper.LengthXY(p1PointAEnd - p2PointBEnd)) <= distanceToConnect)
                    {
                        if (p1PointAEnd != p2PointBEnd)
                        {
                            segmentPolygon[j][segmentPolygon[j].Count - 1].EndPoint = segmentPolygon[i][segmentPolygon[i].Count - 1].EndPoint;
                        }
                        // j is snapped at its end and then reversed, so that after reversal it
                        // starts at i's last point and can be appended.
                        segmentPolygon[j].ReverseSegmentPolygon();
                        segmentPolygon[i].AddRange(segmentPolygon[j]);
                    }
                    else
                    {
                        continue;
                    }
                    // Polygon i now has new ends, so j is reset to i; after the increment the scan
                    // restarts at i+1 against every remaining polygon.
                    segmentPolygon.RemoveAt(j);
                    j = i;
                }
            }
        }

        /// <summary>
        /// Reverses the polygon
        /// </summary>
        /// <param name="polygon"></param>
        public static void ReverseSegmentPolygon(this List<Segment> polygon)
        {
            // Reversing only the list order would leave each segment pointing backward. Swapping
            // each segment's endpoints keeps the chain continuous in the opposite direction.
            polygon.Reverse();
            foreach (var p in polygon)
            {
                // The swap changes the Segment objects in place. Segment must be a reference type
                // for this assignment to compile, so any other list holding these segments sees
                // the change.
                var oldStart = p.StartPoint;
                p.StartPoint = p.EndPoint;
                p.EndPoint = oldStart;
            }
        }

        /// <summary>
        /// Removes tiny segments, merges with next polyline if possible.
        /// </summary>
        /// <param name="segmentPolygons"></param>
        /// <param name="minSegmentLengthForMerge"></param>
        public static void ClearSmallSegments(this List<List<Segment>> segmentPolygons, int minSegmentLengthForMerge = 5)
        {
            // Both loops run backward so that RemoveAt and Insert do not shift indices still to be
            // visited.
            for (int i = segmentPolygons.Count - 1; i >= 0; i--)
            {
                for (int j = segmentPolygons[i].Count - 1; j >= 0; j--)
                {
                    //Remove points that are at same coordinates to this one
                    if (segmentPolygons[i][j].LengthUM == 0)
                    {
                        segmentPolygons[i].RemoveAt(j);
                        continue;
                    }

                    if (segmentPolygons[i][j].LengthUM >= minSegmentLengthForMerge)
                    {
                        continue;
                    }
                    // A short segment is summed with the segments before it until the total
                    // reaches the minimum. Example with a minimum of 5 and lengths 10, 3, 1: at
                    // j=2 the sum is 1, then 4 at k=1, then 14 at k=0. Segments 0 to 2 are then
                    // replaced by a single segment.
                    long length = segmentPolygons[i][j].LengthUM;
                    var hasMerged = false;
                    for (int k = j - 1; k >= 0; k--)
                    {
                        length += segmentPolygons[i][k].LengthUM;
                        //No point in doing extra calculations if merged segment is longer than minimum
                        if (length < minSegmentLengthForMerge)
                        {
                            continue;
                        }
                        hasMerged = true;
                        var endPoint = segmentPolygons[i][j].EndPoint;
                        var startPoint = segmentPolygons[i][k].StartPoint;
                        var speed = segmentPolygons[i][k].Speed;
                        var extrusionWidthCorrection = segmentPolygons[i][k].ExtrusionWidthCorrection;
                        // This removes j-k+1 segments, all at index k, because each removal shifts
                        // the rest down.
                        for (int l = k; l <= j; l++)
                        {
                            segmentPolygons[i].RemoveAt(k);
                        }
                        // The replacement runs from k's start to j's end and takes its speed and
                        // width correction from segment k.
                        segmentPolygons[i].Insert(k, new Segment(startPoint, endPoint, extrusionWidthCorrection, speed));
                        j = k; //Works because it is the end point that has changed
                        break;
                    }

                    // No merge means this segment and all earlier segments together are still
                    // shorter than the minimum.
                    if (!hasMerged)
                    {
                        //Merge with next polyline if exists - should not happen within the same contour if k = 0 above has
                        //run through without issues...
                        if (j == segmentPolygons[i].Count - 1)
                        {
                            // If this segment is the last one, the whole polygon is shorter than
                            // the minimum and is dropped.
                            segmentPolygons.RemoveAt(i);
                        }
                        else
                        {
                            // Otherwise the next segment is stretched back to the polygon's first
                            // point before segment j is removed. The loop then stops for this
                            // polygon, so earlier segments are not revisited.
                            segmentPolygons[i][j + 1].StartPoint = segmentPolygons[i][0].StartPoint;
                            segmentPolygons[i].RemoveAt(j);
                        }
                        break;
                    }
                }
            }
            // Polygons emptied by removing zero-length segments are cleared out here.
            RemoveEmptyLists(segmentPolygons);
        }

        /// <summary>
        /// Cleans up empty lists.
        /// </summary>
        /// <param name="a"></param>
        private static void RemoveEmptyLists(this List<List<Segment>> a)
        {
            // Iterates backward so RemoveAt does not skip the list that follows a removed one.
            for (int i = a.Count - 1; i >= 0; i--)
            {
                if (a[i].Count == 0)
                {
                    a.RemoveAt(i);
                }
            }
        }
    }
}
