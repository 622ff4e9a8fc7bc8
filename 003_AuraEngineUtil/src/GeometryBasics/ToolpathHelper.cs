/*
 * Groups a toolpath's steps into islands and lines, and sorts each line's offset geometry into
 * outer contours and inner areas. Extension methods then flatten that geometry for one island.
 * GetToolpathIslands scales step coordinates to integer points and records the global step index
 * of each point. It then gives every island a convex hull and runs three passes in a fixed order.
 * OuterSeparation must run first because it fills HullSegments, which ConvexHullSeparation reads.
 * ConvexHullSeparation may reverse line paths before OuterPathSeparation offsets them into Area,
 * Outers and Inners.
 */
using Aura.Models.Entities.Project;
using g3;
using MSClipperLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura.Engine.Util.GeometryBasics
{
    public static class ToolpathHelper
    {
        /// <summary>
        /// Concatenates the points of every outer polygon of every line into one list, so polygon
        /// boundaries are lost; the result is empty when no line has outers.
        /// </summary>
        public static List<IntPoint> OuterContour(this ToolpathIsland island)
        {
            var toolpath = new List<IntPoint>();

            island.Lines.ForEach(l => toolpath.AddRange(l.Outers.Flatten()));

            return toolpath;
        }

        /// <summary>
        /// Returns each line's inner polygons followed by its outer polygons, line by line, with
        /// each polygon kept as its own list.
        /// </summary>
        public static List<List<IntPoint>> Contours(this ToolpathIsland island)
        {
            var contours = new List<List<IntPoint>>();

            island.Lines.ForEach(l =>
            {

                contours.AddRange(l.Inners);
                contours.AddRange(l.Outers);
            });

            return contours;
        }

        /// <summary>
        /// Collects every polygon in every line's Area, which OuterPathSeparation fills with both
        /// the shrunk contour and the expanded second offset.
        /// </summary>
        public static List<List<IntPoint>> FullArea(this ToolpathIsland island)
        {
            var contours = new List<List<IntPoint>>();

            island.Lines.ForEach(l => contours.AddRange(l.Area));

            return contours;
        }

        /// <summary>
        /// Converts each outer polygon into its own segment list through PointsToSegments.
        /// </summary>
        public static List<List<Segment>> OuterSegments(this ToolpathIsland island)
        {
            var segments = new List<List<Segment>>();

            island.Lines.ForEach(l => segments.AddRange(l.Outers.Select(a => a.PointsToSegments(true))));

            return segments;
        }

        /// <summary>
        /// Works like OuterSegments but uses the inner polygons.
        /// </summary>
        public static List<List<Segment>> InnerSegments(this ToolpathIsland island)
        {
            var segments = new List<List<Segment>>();

            island.Lines.ForEach(l => segments.AddRange(l.Inners.Select(a => a.PointsToSegments(true))));

            return segments;
        }

        #region ToolpathIslands
        /// <summary>
        /// Builds the islands in one pass over the steps, then computes hulls and runs the three
        /// separation passes on every island.
        /// </summary>
        public static List<ToolpathIsland> GetToolpathIslands(Toolpath toolpath)
        {
            IntPoint point = default;
            bool isNew = default;

            #region Init islands
            var islands = new List<ToolpathIsland>();

            var i = 0;

            ToolpathStep lastStep = null;
            var stepIdx = 0;
            var islandIdx = -1;

            foreach (var step in toolpath.Steps)
            {
                // Coordinates become integers by multiplying by 1000 and truncating; for example X
                // = 1.2345 gives 1234.
                point = new IntPoint(
                    (int)(step.X * 1000),
                    (int)(step.Y * 1000),
                    (int)(step.Z * 1000));

                isNew = false;

                // A new island starts at the first step, on any layer change, or when the line
                // index falls within the same layer; for example, line indices 0,1,2,0 on one
                // layer give two islands.
                if(lastStep == null || lastStep.LayerIndex != step.LayerIndex || lastStep.LineIndex > step.LineIndex)
                {
                    // islandIdx rises only on a layer change, so islands split by a falling line
                    // index share the same value.
                    if(lastStep == null || lastStep.LayerIndex != step.LayerIndex)
                        islandIdx++;

                    // The island's Z value is the scaled Z of its first step.
                    islands.Add(
                        new ToolpathIsland(
                            islands.Count(),
                            islandIdx,
                            (int)point.Z,
                            new List<IntPoint>(),
                            new List<ToolpathLine>(),
                            new List<Segment>(),
                            new Dictionary<IntPoint, int>()));

                    isNew = true;
                    i = 0;
                }

                var lastIsland = islands.Last();

                // A new line starts with every new island and whenever LineIndex changes, so
                // consecutive steps with equal LineIndex form one path.
                if(isNew || lastStep.LineIndex != step.LineIndex)
                {
                    lastIsland.Lines.Add(
                        new ToolpathLine(
                            lastIsland.Lines.Count(),
                            islandIdx,
                            step.LineType,
                            new List<IntPoint>(),
                            new List<List<IntPoint>>(),
                            new List<List<IntPoint>>(),
                            new List<List<IntPoint>>(),
                            new SortedSet<int>(),
                            new AxisAlignedBox2d(false)));
                }

                i++;
                // Maps the scaled point to its index in toolpath.Steps; a point reached twice on
                // one island keeps the later index.
                lastIsland.Steps[point] = stepIdx;
                lastIsland.Lines.Last().Path.Add(point);

                lastStep = step;
                stepIdx++;
            }
            #endregion

            #region Fill ToolpathIsland parameters
            // Second pass: gathers each island's points in 2D, grows each line's bounding box, and
            // computes the island's convex hull.
            foreach (var island in islands)
            {
                var contourPts = new List<Vector2d>();

                island.Lines.ForEach(a =>
                {
                    a.Path.ForEach(p =>
                    {
                        contourPts.Add(new Vector2d((float)p.X, (float)p.Y));
                        a.Box.Contain(contourPts.Last());
                    });
                });

                var contour = island.ConvexHull;
                try
                {
                    // The hull uses epsilon 0.1 and integer queries; its vertices are truncated
                    // back to integers with Z set to 0.
                    var hull = new ConvexHull2(contourPts, 0.1, QueryNumberType.QT_INTEGER).GetHullPolygon();
                    foreach (var j in hull.Vertices)
                        contour.Add(new IntPoint((int)j.x, (int)j.y, 0));
                }
                catch (Exception ex)
                {
                    // A hull failure is only logged; the island keeps an empty or partial
                    // ConvexHull, and the later passes run on it.
                    Console.WriteLine(string.Format("ConvexHull at layer {0} with error: {1}", island.LayerIndex, ex.Message));
                }
            }

            foreach (var island in islands)
            {
                OuterSeparation(island, toolpath);
                ConvexHullSeparation(island, toolpath);
                OuterPathSeparation(island, toolpath);
            }
            #endregion

            return islands;
        }

        /// <summary>
        /// Turns the hull into a closed ring of segments: vertex i joins vertex i+1 and the last
        /// vertex joins the first, so n hull vertices give n segments.
        /// </summary>
        private static void OuterSeparation(this ToolpathIsland island, Toolpath toolpath)
        {
            var hull = island.ConvexHull;
            var breakSegments = new HashSet<int>();

            for (int i = 0; i < island.ConvexHull.Count(); i++)
            {
                // Each hull vertex is looked up in Steps, so it must equal a recorded step point;
                // the dictionary indexer throws otherwise.
                var currIdx = island.Steps[hull[i]];
                var currStep = toolpath.Steps[currIdx];

                var nextPos = (i == hull.Count() - 1) ? 0 : i + 1;

                var nextIdx = island.Steps[hull[nextPos]];
                var nextStep = toolpath.Steps[nextIdx];

                if (Math.Abs(nextIdx - currIdx) > 1 || currStep.LineIndex != nextStep.LineIndex)
                    breakSegments.Add(island.HullSegments.Count());

                island.HullSegments.Add(new Segment(hull[i], hull[nextPos]));
            }
        }

        /// <summary>
        /// For every hull edge, finds the line points nearest to it and marks each run of
        /// consecutive points that contains one of them in that line's OuterPathPointIds.
        /// </summary>
        private static void ConvexHullSeparation(this ToolpathIsland island, Toolpath toolpath)
        {
            var plines = new List<List<PointRef>>(island.HullSegments.Count());

            for (int i = 0; i < island.HullSegments.Count(); i++)
                plines.Add(new List<PointRef>());

            int i_line = 0;
            foreach (var line in island.Lines)
            {
                // Lines whose orientation differs from the hull are reversed, so their point order
                // runs around the island the same way as the hull segments.
                if (PolygonHelper.Orientation(line.Path) != PolygonHelper.Orientation(island.ConvexHull))
                {
                    line.Path.Reverse();
                }

                for (int i_pt = 0; i_pt < line.Path.Count(); i_pt++)
                {
                    var pt = line.Path[i_pt];
                    for (int i_seg = 0; i_seg < island.HullSegments.Count(); i_seg++)
                    {
                        var seg = island.HullSegments[i_seg];
                        // Projects the point onto the segment; a point whose projection falls
                        // outside the segment's bounding is skipped for that segment.
                        var p = seg.GetPointProjection(pt);

                        double dist = pt.DistanceTo(p);

                        if (!seg.IsPointInSegmentBounding(p))
                            continue;

                        // Pos is the truncated distance from the segment start to the projection,
                        // that is, the position along the edge.
                        var len = (int)seg.StartPoint.DistanceTo(p);
                        // A point lying on the segment's end vertex is also recorded for the next
                        // segment, wrapping from last to first, with Pos 0 because it starts that
                        // edge.
                        var isEnd = pt.DistanceTo(seg.EndPoint) < 0.0001;
                        plines[i_seg].Add(new PointRef(i_line, i_pt, dist, len));

                        if (isEnd)
                        {
                            int ni_seg = (i_seg == island.HullSegments.Count() - 1) ? 0 : i_seg + 1;
                            plines[ni_seg].Add(new PointRef(i_line, i_pt, dist, 0));
                        }
                    }
                }
                i_line++;
            }

            for (int i_seg = 0; i_seg < plines.Count(); i_seg++)
            {
                var pref = plines[i_seg];
                if (!pref.Any())
                    continue;

                // The sort by distance only finds the smallest distance to this edge; the second
                // sort orders the entries by line and point index so runs can be built.
                pref.Sort(ComparePoint);
                var minDist = pref[0].Dist;
                pref.Sort(ComparePosition);

                var sarray = new List<List<PointRef>>();
                var sdict = new Dictionary<int, int>();

                int sdir = 0;

                for (int i = 0; i < pref.Count(); i++)
                {
                    // Repeated line/point pairs, such as those from the end-vertex copy, are
                    // skipped and get no sdict entry.
                    if (i > 0 && ComparePosition(pref[i - 1], pref[i]) == 0)
                        continue;

                    // An entry continues the current run when it is the next point of the same
                    // line and its Pos moves in the run's direction; for example, points 3,4,5
                    // with Pos 10,20,30 form one run, and point 6 with Pos 25 starts a new one.
                    var isContinued = false;
                    if (i != 0)
                    {
                        var last = sarray.Last().Last();
                        if (last.LineIdx == pref[i].LineIdx && last.PointIdx + 1 == pref[i].PointIdx)
                            isContinued = sdir == 0 || Math.Sign(pref[i].Pos - last.Pos) == sdir;
                    }

                    if (!isContinued)
                    {
                        sarray.Add(new List<PointRef>());
                        sdir = 0;
                    }

                    sarray.Last().Add(pref[i]);
                    // sdict maps an index in pref to its run in sarray.
                    sdict.Add(i, sarray.Count() - 1);
                    // A run's direction is set by its second point; a single-point run leaves the
                    // direction undecided, so any next point may join it.
                    sdir = sarray.Last().Count() > 1 ? Math.Sign(pref[i].Pos - pref[i - 1].Pos) : 0;
                }

                // Each run holding a point within 0.0001 of the minimum distance is chosen once,
                // ordered by line, Pos and point index.
                var outpts = new SortedList<PointRef, int>(new PointRefPosComparer());

                for (int i = 0; i < pref.Count(); i++)
                {
                    if (sdict.ContainsKey(i) &&
                        pref[i].Dist < minDist + 0.0001)
                    {
                        if (!outpts.ContainsValue(sdict[i]))
                            outpts.Add(pref[i], sdict[i]);
                    }
                }

                foreach (var j in outpts.Values)
                {
                    // Every point of a chosen run is marked, including run points that lie farther
                    // from the edge than the closest ones.
                    var pline = island.Lines[sarray[j][0].LineIdx];
                    foreach (var pt in sarray[j])
                    {
                        var iPt = pline.Path[pt.PointIdx];

                        pline.OuterPathPointIds.AddPoint(pt.PointIdx);
                    }
                }
            }
        }

        /// <summary>
        /// Dist is the distance from a line point to its projection on a hull segment; Pos is the
        /// truncated distance of that projection along the segment.
        /// </summary>
        public record PointRef(int LineIdx, int PointIdx, double Dist, int Pos);
        /// <summary>
        /// Orders by line index, then by position along the segment, then by point index.
        /// </summary>
        public class PointRefPosComparer : IComparer<PointRef>
        {
            public int Compare(PointRef p, PointRef q)
            {
                if (p.LineIdx != q.LineIdx)
                {
                    return p.LineIdx - q.LineIdx;
                }

                if (p.Pos != q.Pos)
                {
                    if (p.Pos < q.Pos)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return p.PointIdx - q.PointIdx;
                }
            }
        }

        /// <summary>
        /// Разделяет обраб. область на контур и области вдоль напралвения
        /// </summary>
        /// <param name="toolpath">Инструментальный маршрут</param>
        private static void OuterPathSeparation(this ToolpathIsland island, Toolpath toolpath)
        {
            // lineShift is 100 times MaxLineShift, truncated; for example 0.25 gives 25, and the
            // offsets below use ten times that value.
            int lineShift = (int)(100 * toolpath.MaxLineShift);

            #region Get contour areas
            // The four lists are indexed by line: numL1 holds the outward offset, numL2 its shrunk
            // area, numL3 the reversed second offset polygon and outers its expanded area, with at
            // most one polygon per line in each.
            var outers = new List<List<List<IntPoint>>>();
            var numL1 = new List<List<List<IntPoint>>>();
            var numL2 = new List<List<List<IntPoint>>>();
            var numL3 = new List<List<List<IntPoint>>>();

            foreach (var l in island.Lines)
            {
                // добавляем списки для текущей линии
                outers.Add(new List<List<IntPoint>>());
                numL1.Add(new List<List<IntPoint>>());
                numL2.Add(new List<List<IntPoint>>());
                numL3.Add(new List<List<IntPoint>>());

                // получаем контур обрабатываемой зоны
                var lines = PolygonHelper.Offset(l.Path, 10 * lineShift, lineShift);
                // Each offset result with more than two points is closed by appending its first
                // point when the last point differs.
                foreach (var s in lines)
                {
                    if (s.Count() > 2)
                    {
                        if (s[0] != s.Last())
                            s.Add(s[0]);
                    }
                }

                if (lines.Count() > 0)
                {
                    // Offsetting the first result back by -10*lineShift gives the line's contour
                    // area; the area and its outward source are recorded together, so numL1 and
                    // numL2 stay index-aligned.
                    l.Area.AddRange(PolygonHelper.Offset(lines[0], -10 * lineShift, lineShift));

                    if (l.Area.Any())
                    {
                        numL1.Last().Add(lines[0]);
                        numL2.Last().Add(l.Area.Last());
                    }
                }

                if (lines.Count() > 1)
                {
                    // The second offset polygon is expanded by the same distance and added to
                    // Area; reversing it for numL3 changes lines[1] itself in place.
                    l.Area.AddRange(PolygonHelper.Offset(lines[1], 10 * lineShift, lineShift));
                    numL3.Last().Add(lines[1]);
                    numL3.Last().Last().Reverse();
                    outers.Last().Add(l.Area.Last());
                }
            }
            #endregion

            #region Fill outer areas
            // Decides, for each line, which of its recorded areas become Outers or Inners.
            for (int i = 0; i < island.Lines.Count(); i++)
            {
                int k = 0;
                foreach (var n in numL2[i])
                {
                    // The shrunk area counts as outer only when every path point of every line in
                    // the island lies inside this line's outward offset.
                    var checkContourIn = true;
                    foreach (var p in island.Lines)
                    {
                        foreach (var i1 in p.Path)
                        {
                            if (!PolygonHelper.IsInside(i1, numL1[i][k]))
                            {
                                checkContourIn = false;
                                break;
                            }
                        }
                        if (!checkContourIn)
                            break;
                    }

                    if (checkContourIn)
                        island.Lines[i].Outers.Add(n);

                    k++;
                }

                k = 0;
                foreach (var n in outers[i])
                {
                    // The expanded area counts as inner only when its reversed source polygon
                    // intersects no line path, as judged by HasIntersectAsTwoIsNotClosed.
                    var checkContourOut = true;
                    foreach (var l in island.Lines)
                    {
                        if (PolygonHelper.HasIntersectAsTwoIsNotClosed(numL3[i][k], l.Path))
                        {
                            checkContourOut = false;
                            break;
                        }
                    }
                    if (checkContourOut)
                        island.Lines[i].Inners.Add(n);

                    k++;
                }
            }
            #endregion
        }

        /// <summary>
        /// Orders by Dist, then by line and point index, so equal distances sort in a fixed order.
        /// </summary>
        private static int ComparePoint(PointRef a, PointRef b)
        {
            if (a.Dist != b.Dist)
            {
                return a.Dist < b.Dist ? -1 : 1;
            }
            return ComparePosition(a, b);
        }

        /// <summary>
        /// Orders by line index, then by point index; subtracting two non-negative list indices
        /// cannot overflow.
        /// </summary>
        private static int ComparePosition(PointRef a, PointRef b)
        {
            if (a.LineIdx != b.LineIdx)
            {
                return a.LineIdx - b.LineIdx;
            }
            return a.PointIdx - b.PointIdx;
        }

        /// <summary>
        /// Adds the index only once; the set keeps the marked point indices in ascending order.
        /// </summary>
        private static void AddPoint(this SortedSet<int> a, int ptIdx)
        {
            if (!a.Contains(ptIdx))
                a.Add(ptIdx);
        }
        #endregion
    }
}
