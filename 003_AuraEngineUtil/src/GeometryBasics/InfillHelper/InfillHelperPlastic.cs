/*
 * Builds infill toolpaths as lists of segment paths for zig-zag, grid, triangle, concentric and
 * line patterns, either for one area (outer outline followed by holes) or, through the virtual
 * overloads, for a list of islands whose results are concatenated. Zig-zag rotates the area so its
 * fill lines are vertical, orients each column in alternating directions, records connectors
 * between neighbouring columns keyed by column X, chains segments and connectors into continuous
 * paths in ConnectPolygons, then rotates the paths back. Grid and triangle overlay two or three
 * line passes at different angles. Concentric copies the outlines into unmanaged structures, calls
 * a native fill routine, reads the polylines back and releases every native buffer in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public class InfillHelperPlastic
    {
        private readonly InfillHelperUtil infillHelperUtil;

        /// <summary>
        /// Leaves infillHelperUtil null, so the zig-zag, grid, triangle and line methods throw on
        /// an instance built this way unless a subclass overrides them; SetDirection,
        /// ConnectPolygons and the concentric path do not use it.
        /// </summary>
        protected InfillHelperPlastic() { }

        public InfillHelperPlastic(InfillHelperUtil infillHelperUtil) { this.infillHelperUtil = infillHelperUtil; }

        public List<List<Segment>> GetZigZagInfill(List<List<IntPoint>> areaOutlines, long ewum, int infillPercent,
            double angle, long infillExtendIntoPerimeters)
        {
            #region New

            // Spacing shrinks as density rises: ewum 400 at 20 percent gives 400 * 100 / 20 =
            // 2000; an infillPercent of zero throws DivideByZeroException in this integer
            // division.
            var lineSpacing = (int)(ewum * 100 / infillPercent);

            return GetZigZagInfillPaths(areaOutlines, lineSpacing, angle, infillExtendIntoPerimeters, ewum);


            #endregion
        }

        #region GAP FILL

        public virtual List<List<Segment>> GetZigZagInfill(List<List<List<IntPoint>>> areaIslands, long ewum,
            int infillPercent,
            double angle, long infillExtendIntoPerimeters)
        {
            var segmentList = new List<List<Segment>>();

            // Skips null or empty islands and keeps only non-empty results, so the output is a
            // flat list of paths from all islands.
            foreach (var island in areaIslands)
            {
                if (island != null && island.Any())
                {
                    var island2 = GetZigZagInfill(island, ewum, infillPercent, angle, infillExtendIntoPerimeters);
                    if (island2 != null && island2.Any())
                        segmentList.AddRange(island2);
                }
            }

            return segmentList;
        }

        #endregion

        public List<List<Segment>> GetZigZagInfillPaths(List<List<IntPoint>> areaOutlines, long lineSpacing,
            double angle,
            long infillExtendIntoPerimeters, long ewum, int offset = 0)
        {
            // A non-zero infillExtendIntoPerimeters offsets the outlines with round joins; a zero
            // value clones them instead, so the rotation that follows works on a separate polygon
            // list either way.
            var polys1 = 0 != infillExtendIntoPerimeters
                ? PolygonHelper.OffsetRound(areaOutlines, infillExtendIntoPerimeters, 10, false)
                : PolygonHelper.Clone(areaOutlines);

            var m1 = new PointMatrix(-(angle + 90));
            PolygonHelper.ApplyMatrix(polys1, m1);

            var rotatedLines = infillHelperUtil.GetInfillPathsPoints(polys1, lineSpacing, offset, ewum);
            // Only the first two points of each returned path become a segment.
            var linesAll = rotatedLines.Select(x => new Segment(x[0], x[1])).ToList();
            var verticalLines = infillHelperUtil.SortLines(linesAll, lineSpacing);

            // Each rotated polygon is turned into a segment loop so the splitter can clip the
            // vertical lines against the outline and holes.
            var initialPoints =
                polys1.Select(x => PolygonHelper.PointsToSegments(x, true, 1)).ToList();

            var zigZagedLines =
                infillHelperUtil.SplitIslandWithInnerInfills(initialPoints, verticalLines);
            // clippedLinesList is only passed on to the transition search, while
            // clippedAndZigZaggedLines is treated as an ordered list of columns, each a list of
            // segments sharing one X.
            var (clippedLinesList, clippedAndZigZaggedLines) = zigZagedLines;

            // add gaps where needed
            var newLines = new Dictionary<long, List<List<Segment>>>();

            for (var i = 0; i < clippedAndZigZaggedLines.Count - 1; i++)
            {
                var xOrigin = clippedAndZigZaggedLines[i].First().StartPoint.X;
                // Column parity comes from its X in spacing units: X 2000 with spacing 1000 gives
                // 2, even; X 3000 gives 3, odd. C# remainder keeps the sign, so X -1000 gives -1
                // and counts as odd.
                var isNewLine = xOrigin / lineSpacing % 2 == 0;

                var newLinesForThisPath = new List<List<Segment>>();
                // Every segment of this column is tested against every segment of the next one, so
                // the cost grows with the product of their counts.
                for (var a = 0; a < clippedAndZigZaggedLines[i].Count; a++)
                for (var b = 0; b < clippedAndZigZaggedLines[i + 1].Count; b++)
                {
                    // The search distance passed is three line spacings, cast to int.
                    var (needTransition, traversal1, isYFromA, traversal) = infillHelperUtil.GetTransitionBetweenSegments(
                        clippedAndZigZaggedLines[i][a], clippedAndZigZaggedLines[i + 1][b],
                        clippedLinesList, (int)lineSpacing * 3);

                    // Odd and even columns take different connectors from the same result: odd
                    // columns use traversal1 when a transition is needed, even columns use
                    // traversal when isYFromA is set.
                    if (!isNewLine && needTransition)
                        newLinesForThisPath.Add(traversal1);

                    if (isNewLine && isYFromA)
                        newLinesForThisPath.Add(traversal);
                }

                // Even columns run bottom to top and odd ones top to bottom, so the end of one
                // column lies on the side where the next column starts and a connector can join
                // them.
                SetDirection(isNewLine, clippedAndZigZaggedLines[i]);

                // On the final iteration the last column is oriented as well, since the outer loop
                // never reaches it as column i.
                if (i == clippedAndZigZaggedLines.Count - 2)
                    SetDirection(
                        clippedAndZigZaggedLines[i + 1].First().StartPoint.X / lineSpacing % 2 == 0,
                        clippedAndZigZaggedLines[i + 1]);

                // Connectors are stored under the column's start X; Dictionary.Add throws
                // ArgumentException if two columns share the same X.
                if (newLinesForThisPath.Count != 0)
                    newLines.Add(xOrigin, newLinesForThisPath);
            }

            // The flattened column segments go in as a fresh list, which ConnectPolygons empties
            // as it consumes them.
            var polys = ConnectPolygons(newLines,
                clippedAndZigZaggedLines.SelectMany(x => x).ToList());

            for (var i = 0; i < polys.Count; i++)
                polys[i] = PolygonHelper.ApplyMatrix(polys[i], new PointMatrix(angle + 90));

            return polys;
        }

        #region BoostBased Zig-Zag

        /// <summary>
        ///     Orients the segments for an even or an odd range
        /// </summary>
        public static void SetDirection(bool even, IList<Segment> segments)
        {
            if (even)
                SetEven(segments);
            else
                SetOdd(segments);
        }

        /// <summary>
        ///     Sets direction from the bottom to the top
        /// </summary>
        public static void SetEven(IList<Segment> even)
        {
            if (even == null)
                return;

            // Flips only segments whose start Y exceeds end Y, so segments already pointing upward
            // or horizontal ones are left as they are.
            for (var i = 0;
                i < even.Count;
                i++)
                if (even[i].StartPoint.Y > even[i].EndPoint.Y)
                    even[i] = even[i].Flip();
        }

        /// <summary>
        ///     Sets direction from the top to the bottom
        /// </summary>
        public static void SetOdd(IList<Segment> odd)
        {
            if (odd == null)
                return;
            // Mirror of SetEven: flips segments whose start Y is below end Y.
            for (var i = 0;
                i < odd.Count;
                i++)
                if (odd[i].StartPoint.Y < odd[i].EndPoint.Y)
                    odd[i] = odd[i].Flip();
        }

        /// <summary>
        /// Greedily chains segments: starting from the first remaining line, it looks up a
        /// connector under the current end point's X that contains that point, then takes the line
        /// starting near the connector's end, emitting segment, connector, segment and so on. When
        /// no connector or no matching line is found, the current path is closed and a new one
        /// starts from the first remaining line. Removes items from lines, so the caller's
        /// collection ends empty.
        /// </summary>
        public List<List<Segment>> ConnectPolygons(IReadOnlyDictionary<long, List<List<Segment>>> connectors,
            ICollection<Segment>
                lines)
        {
            if (lines.Count == 0)
                return new List<List<Segment>>();


            var newPolygonsList = new List<List<Segment>>();
            var newPolygon = new List<Segment>();

            // Every iteration removes one segment, so the loop runs once per line and ends when
            // the collection is empty.
            var firstSegment = lines.First();

            while (true)
            {
                lines.Remove(firstSegment);
                newPolygon.Add(firstSegment);

                if (lines.Count == 0)
                    break;

                var a = firstSegment.EndPoint;

                // get new rows
                var newLine = connectors.ContainsKey(a.X)
                    ? connectors[a.X].FirstOrDefault(x => x.ContainsPoint(a.X, a.Y))
                    : null;

                if (newLine != null)
                {
                    var c = newLine.Last().EndPoint;
                    // The closeness test on the start point, rather than exact equality, lets a
                    // connector join a line whose start differs slightly from the connector's end.
                    firstSegment = lines.FirstOrDefault(x => FillHelperUtil.PointsAreClose(x.StartPoint, c));
                }
                else
                {
                    firstSegment = null;
                }

                // The connector is appended only when a following line exists; a connector that
                // leads nowhere is dropped with the path ending at the current segment.
                if (firstSegment != null)
                    newPolygon.AddRange(newLine);
                else
                    // didn't find connected polygon -> stop and create a new one
                {
                    newPolygonsList.Add(newPolygon);
                    newPolygon = new List<Segment>();
                }


                // Restarts from any remaining line; lines.First() cannot fail here because the
                // loop already broke when the collection became empty.
                if (firstSegment == null)
                    firstSegment = lines.First();
            }

            if (newPolygon.Count > 0)
                newPolygonsList.Add(newPolygon);

            return newPolygonsList;
        }

        #endregion

        #region Infills

        #region GAP FILL

        public virtual List<List<Segment>> GetGridInfill(List<List<List<IntPoint>>> areaIslands, long ewum,
            int infillPercent,
            double angle, long infillExtendIntoPerimeters)
        {
            var segmentList = new List<List<Segment>>();

            foreach (var island in areaIslands)
            {
                // Islands are passed on without the null or empty check the zig-zag overload uses;
                // an empty island still yields an empty list because both passes are skipped.
                var island2 = GetGridInfill(island, ewum, infillPercent, angle, infillExtendIntoPerimeters);
                if (island2.Any())
                    segmentList.AddRange(island2);
            }

            return segmentList;
        }

        #endregion


        public List<List<Segment>> GetGridInfill(List<List<IntPoint>> areaOutlines, long ewum, int infillPercent,
            double angle, long infillExtendIntoPerimeters)
        {
            // Doubles the spacing because two crossing passes are laid: ewum 400 at 20 percent
            // gives 2000 * 2 = 4000 per pass.
            var lineSpacing = (int)(ewum * 100 / infillPercent) * 2;

            var firstLines = areaOutlines.Any()
                ? infillHelperUtil.GetInfillPaths(areaOutlines, lineSpacing, angle, infillExtendIntoPerimeters, ewum)
                : null;

            // The second pass is perpendicular to the first; RecalculateAngle normalizes the sum
            // before use.
            angle += 90;
            angle = InfillHelperUtil.RecalculateAngle(angle);

            var secondLines = areaOutlines.Any()
                ? infillHelperUtil.GetInfillPaths(areaOutlines, lineSpacing, angle, infillExtendIntoPerimeters, ewum)
                : null;


            var retVal = new List<List<Segment>>();

            // Each segment is wrapped in its own list, so grid output is one-segment paths with no
            // linking between lines.
            if (firstLines != null)
                retVal.AddRange(firstLines.Select(x => new List<Segment> { x }).ToList());

            if (secondLines != null)
                retVal.AddRange(secondLines.Select(x => new List<Segment> { x }).ToList());


            return retVal;
        }


        public List<List<Segment>> GetTriangleInfill(List<List<IntPoint>> areaOutlines, long ewum, int infillPercent,
            double angle, long infillExtendIntoPerimeters)
        {
            // Triples the spacing for three passes: ewum 400 at 20 percent gives 2000 * 3 = 6000
            // per pass.
            int lineSpacing = (int)(ewum * 100 / infillPercent) * 3;

            var firstLines = areaOutlines.Any()
                ? infillHelperUtil.GetInfillPaths(areaOutlines, lineSpacing, angle, infillExtendIntoPerimeters, ewum)
                : null;

            // Passes at angle, angle + 60 and angle + 120 form the triangular lattice; each angle
            // is normalized separately.
            var secondaryAngle = angle + 60;
            secondaryAngle = InfillHelperUtil.RecalculateAngle(secondaryAngle);
            var secondLines = areaOutlines.Any()
                ? infillHelperUtil.GetInfillPaths(areaOutlines, lineSpacing, secondaryAngle, infillExtendIntoPerimeters, ewum)
                : null;


            var thirdAngle = angle + 120;
            thirdAngle = InfillHelperUtil.RecalculateAngle(thirdAngle);
            var thirdLines = areaOutlines.Any()
                ? infillHelperUtil.GetInfillPaths(areaOutlines, lineSpacing, thirdAngle, infillExtendIntoPerimeters, ewum)
                : null;


            var retVal = new List<List<Segment>>();

            if (firstLines != null)
                retVal.AddRange(firstLines.Select(x => new List<Segment> { x }).ToList());
            if (secondLines != null)
                retVal.AddRange(secondLines.Select(x => new List<Segment> { x }).ToList());
            if (thirdLines != null)
                retVal.AddRange(thirdLines.Select(x => new List<Segment> { x }).ToList());
            return retVal;
        }

        #region GAP FILL

        public virtual List<List<Segment>> GetTriangleInfill(List<List<List<IntPoint>>> areaIslands, long ewum,
            int infillPercent,
            double angle, long infillExtendIntoPerimeters)
        {
            var segmentList = new List<List<Segment>>();
            // Like the grid overload, islands are not checked for null or emptiness before the
            // call.
            foreach (var island in areaIslands)
            {
                var island2 = GetTriangleInfill(island, ewum, infillPercent, angle, infillExtendIntoPerimeters);
                if (island2.Any())
                    segmentList.AddRange(island2);
            }

            return segmentList;
        }

        #endregion

        public List<List<Segment>> GetConcentricInfill(List<List<IntPoint>> areaOutlines, long ewum, int infillPercent,
            double angle, long infillExtendIntoPerimeters)
        {
            NativeMethods.FillParamsC p = new NativeMethods.FillParamsC();
            var retVal = new List<List<Segment>>();

            // Native handles start at zero so the finally block can tell which resources were
            // actually created.
            var fill = IntPtr.Zero;
            var e = new NativeMethods.ExPolygonC();

            var outPtr = IntPtr.Zero;
            try
            {
                fill = NativeMethods.CreateFill("Concentric");
                // A zero handle means the native factory failed; the finally block still runs but
                // only frees the default polygon.
                if (fill == IntPtr.Zero)
                    throw new ApplicationException("Unable to create Concentric infill type!");

                e = ToExPolygon(areaOutlines);

                var fillParams = default(NativeMethods.FillParamsC);
                // Converts percent to a fraction: 20 becomes 0.2.
                fillParams.density = infillPercent / 100f;
                fillParams.anchor_length = 1000f;
                fillParams.anchor_length_max = 1000f;
                fillParams.dont_adjust = true;
                p = fillParams;

                outPtr = NativeMethods.FillSurface(fill, ref e, ref p);

                var polylines = ReadPolylines(outPtr);
                // The native result is rotated by -angle before being returned; the input outlines
                // are sent unrotated.
                var matrix = new PointMatrix(-angle);
                polylines.ForEach(k => PolygonHelper.ApplyMatrix(k, matrix));
                retVal = polylines;
            }
            finally
            {
                // Each release is guarded by a zero check, so a failure at any step above frees
                // only what was allocated.
                if (fill != IntPtr.Zero) NativeMethods.DeleteFill(fill);

                FreeExPolygon(ref e);

                if (outPtr != IntPtr.Zero) NativeMethods.FreePolylineArray(outPtr);
            }

            return retVal;
        }

        #region GAP FILL

        public virtual List<List<Segment>> GetConcentricInfill(List<List<List<IntPoint>>> areaIslands, long ewum,
            int infillPercent,
            double angle, long infillExtendIntoPerimeters)
        {
            var segmentList = new List<List<Segment>>();
            foreach (var island in areaIslands)
            {
                var island2 =
                    GetConcentricInfill(island, ewum, infillPercent, angle, infillExtendIntoPerimeters);
                if (island2.Any())
                    segmentList.AddRange(island2);
            }

            return segmentList;
        }

        #endregion

        /// <summary>
        /// Treats the first polygon as the outer contour and all later ones as holes; with an empty
        /// list the contour stays default and num_holes is zero.
        /// </summary>
        private NativeMethods.ExPolygonC ToExPolygon(List<List<IntPoint>> polygons)
        {
            var expolygonC = default(NativeMethods.ExPolygonC);
            NativeMethods.ExPolygonC result;
            try
            {
                if (polygons.Count > 0) expolygonC.contour = ToPolygon(polygons[0]);
                expolygonC.num_holes = Math.Max(polygons.Count - 1, 0);
                if (expolygonC.num_holes > 0)
                {
                    var polygonSize = Marshal.SizeOf<NativeMethods.PolygonC>();
                    // Holes are stored as one contiguous block of PolygonC structures in unmanaged
                    // memory, which FreeExPolygon later walks and releases.
                    expolygonC.holes = Marshal.AllocHGlobal(polygonSize * expolygonC.num_holes);
                    for (var i = 1; i < polygons.Count; i++)
                    {
                        var polygonC = ToPolygon(polygons[i]);
                        // Hole i sits at offset (i - 1) because polygons[0] is the contour: with
                        // three polygons there are two holes, and polygons[2] goes at offset one
                        // structure size.
                        var ptr = expolygonC.holes + ((i - 1) * polygonSize);
                        Marshal.StructureToPtr(polygonC, ptr, false);
                    }
                }

                result = expolygonC;
            }
            catch
            {
                // Frees whatever was allocated before the exception, then rethrows it unchanged.
                FreeExPolygon(ref expolygonC);
                throw;
            }

            return result;
        }

        private NativeMethods.PolygonC ToPolygon(List<IntPoint> points)
        {
            var polygonC = default(NativeMethods.PolygonC);
            polygonC.num_points = points.Count;
            if (polygonC.num_points > 0)
            {
                var pointSize = Marshal.SizeOf<NativeMethods.PointC>();
                // The caller owns this buffer and must release it with FreeHGlobal, as
                // FreeExPolygon does.
                polygonC.points = Marshal.AllocHGlobal(pointSize * polygonC.num_points);
                var pointPtr = polygonC.points;
                foreach (var intPoint in points)
                {
                    NativeMethods.PointC pointC = default(NativeMethods.PointC);
                    // Integer coordinates are divided by 1000.0 for the native side; ReadPolylines
                    // multiplies by the same factor on the way back.
                    pointC.x = intPoint.X / 1000.0;
                    pointC.y = intPoint.Y / 1000.0;
                    Marshal.StructureToPtr(pointC, pointPtr, false);
                    pointPtr += pointSize;
                }
            }

            return polygonC;
        }

        /// <summary>
        /// Reads each hole structure back from the block to free its point buffer before freeing
        /// the block itself, then zeroes the pointers and count so a second call frees nothing.
        /// </summary>
        private void FreeExPolygon(ref NativeMethods.ExPolygonC exPolygon)
        {
            if (exPolygon.contour.points != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(exPolygon.contour.points);
                exPolygon.contour.points = IntPtr.Zero;
            }

            if (exPolygon.holes != IntPtr.Zero)
            {
                var polygonSize = Marshal.SizeOf<NativeMethods.PolygonC>();
                for (var i = 0; i < exPolygon.num_holes; i++)
                {
                    var polygonC = Marshal.PtrToStructure<NativeMethods.PolygonC>(exPolygon.holes + (i * polygonSize));
                    if (polygonC.points != IntPtr.Zero) Marshal.FreeHGlobal(polygonC.points);
                }

                Marshal.FreeHGlobal(exPolygon.holes);
                exPolygon.holes = IntPtr.Zero;
            }

            exPolygon.num_holes = 0;
        }

        /// <summary>
        /// Turns each polyline of n points into n - 1 consecutive segments; a polyline with one
        /// point or none still adds an empty path. Coordinates are scaled by 1000.0 and truncated
        /// toward zero, with Z set to 0.
        /// </summary>
        private List<List<Segment>> ReadPolylines(IntPtr polylineArray)
        {
            var result = new List<List<Segment>>();
            if (polylineArray == IntPtr.Zero) return result;
            var arrayC = Marshal.PtrToStructure<NativeMethods.PolylineArrayC>(polylineArray);
            var polylineSize = Marshal.SizeOf<NativeMethods.PolylineC>();
            for (var i = 0; i < arrayC.num_polylines; i++)
            {
                var polylineC = Marshal.PtrToStructure<NativeMethods.PolylineC>(arrayC.polylines + (i * polylineSize));
                // Native point structures are read at fixed offsets, so j and j + 1 index adjacent
                // points in the polyline's array.
                var pointSize = Marshal.SizeOf<NativeMethods.PointC>();
                var segmentList = new List<Segment>();
                for (var j = 0; j < polylineC.num_points - 1; j++)
                {
                    var pointC = Marshal.PtrToStructure<NativeMethods.PointC>(polylineC.points + (j * pointSize));
                    var pointC2 =
                        Marshal.PtrToStructure<NativeMethods.PointC>(polylineC.points + ((j + 1) * pointSize));
                    var segment = new Segment(new IntPoint((long)(pointC.x * 1000.0),
                        (long)(pointC.y * 1000.0),
                        0L), new IntPoint((long)(pointC2.x * 1000.0), (long)(pointC2.y * 1000.0), 0L));
                    segmentList.Add(segment);
                }

                result.Add(segmentList);
            }

            return result;
        }
        #endregion

        #region Line Fill
        public virtual List<List<Segment>> GetLineInfill(List<List<List<IntPoint>>> areaIslands,
            long ewum, int infillPercent, double angle,
            long infillExtendIntoPerimeters)
        {
            // Delegates straight to InfillHelperUtil, which handles the islands itself.
            return infillHelperUtil.GetLineInfill(areaIslands, ewum, infillPercent, angle, infillExtendIntoPerimeters);
        }
        #endregion

    }
}
