/*
 * Turns sliced layer outlines into printable paths and areas. Areas are first split into thin-line
 * paths and a remainder for ordinary infill. Perimeter segments are split and re-flagged by
 * comparing them with a border region. Top, bottom and solid areas are computed across macro
 * layers, and support layers are grouped and filled. Brim and skirt loops are built around
 * first-layer outlines. SumSIA reads the Tops and Bottoms of neighbouring entries, so CreateSIA
 * results must exist for every layer before it runs.
 */
using System;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using LayersStruct.PrintLayerFirst;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using EntityFiller.Mask;
using Segment = Aura.Engine.Util.GeometryBasics.Segment;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using EntityFiller.MicroLayer;
using Aura.Engine.Util.PolygonOptimizer;

namespace EntityFiller
{
    public static partial class EntityFillerHelper
    {
        /// <summary>
        /// Length threshold used only by RemoveParasiteOnSegment: an end edge of a run shorter than
        /// this value is dropped before the run is matched against perimeter segments.
        /// </summary>
        private static readonly int _minLineScaledLength = 10;

        /// <summary>
        /// Thin-line paths come first in the returned list, followed by infill paths. Only the area
        /// that FindThinLines did not turn into thin lines is passed on to regular infill, so the
        /// two kinds of path do not cover the same region twice.
        /// </summary>
        public static List<List<Segment>> GenerateInfillsWithMergeThin(List<List<List<IntPoint>>> areas, long ewum, long maxProximityDistance, long minProximityDistance, double angle, int infillExtendIntoPerimeter, InfillHelperUtil infillHelper)
        {
            (List<List<Segment>> completedFromThin, List<List<List<IntPoint>>> remainigAreas) = PrepareInfills(areas, ewum, maxProximityDistance,minProximityDistance);
            // Each infill segment arrives as its own one-segment path, so the combined list mixes
            // multi-segment thin paths with single-segment infill paths.
            List<List<Segment>> completedFromInfill = GenerateInfill(remainigAreas, ewum, angle, infillExtendIntoPerimeter, infillHelper);
            // Appends to the thin-line list and returns that same list, which keeps thin paths
            // ahead of infill paths.
            completedFromThin.AddRange(completedFromInfill);
            return completedFromThin;
        }

        /// <summary>
        /// Calls infillHelper.GetInfillPaths once per area with the same width and angle. Every
        /// returned segment is wrapped in a separate path, so no joins between infill segments
        /// survive into the result. Areas that produce nothing add nothing, and an empty input
        /// gives an empty list rather than null.
        /// </summary>
        public static List<List<Segment>> GenerateInfill(List<List<List<IntPoint>>> areasForInfill,
            long ewum, double angle, int infillExtendIntoPerimeter, InfillHelperUtil infillHelper)
        {
            List<List<Segment>> paths = new List<List<Segment>>();
            foreach (List<List<IntPoint>> insetAr in areasForInfill)
            {
                // An area with no contours cannot hold infill, so it is skipped before calling the
                // helper.
                if (!insetAr.TrueAny())
                {
                    continue;
                }

                List<Segment> result = infillHelper.GetInfillPaths(
                    insetAr, ewum, angle, infillExtendIntoPerimeter, (int)ewum, 0);
                // A null or empty helper result is treated the same way: nothing is added for that
                // area.
                if (result != null)
                {
                    if (result.Any())
                    {
                        result.ForEach(seg => paths.Add(new List<Segment>() { seg }));
                    }
                }
            }

            return paths;
        }

        /// <summary>
        /// Same thin-line search as GenerateInfillsWithMergeThin, but the remaining area is
        /// discarded, so only the thin-line paths are returned.
        /// </summary>
        public static List<List<Segment>> GenerateFillThinLines(List<List<List<IntPoint>>> areas, long ewum, long maxProximityDistance,long minProximityDistance)
        {
            (List<List<Segment>> segmResult, List<List<List<IntPoint>>> _) = PrepareInfills(areas, ewum, maxProximityDistance, minProximityDistance);
            return segmResult;
        }

        /// <summary>
        /// Runs PolygonHelper.FindThinLines on each area independently and concatenates both
        /// outputs in input order: the thin-line paths and whatever area is left over for normal
        /// infill. Null or empty pieces from an area are skipped rather than added, so neither
        /// returned list contains null entries added here.
        /// </summary>
        private static (List<List<Segment>> segmResult, List<List<List<IntPoint>>> remainingArea) PrepareInfills(
            List<List<List<IntPoint>>> areas, long ewum, long maxProximityDistance, long minProximityDistance
        )
        {
            var remainingArea = new List<List<List<IntPoint>>>();
            var segmResult = new List<List<Segment>>();

            
            foreach (List<List<IntPoint>> i in areas)
            {
                (List<List<Segment>> segmResultResults, 
                    List<List<List<IntPoint>>>  remainingAreaResult) = 
                    PolygonHelper.FindThinLines(i, maxProximityDistance, minProximityDistance, ewum);

                if (remainingAreaResult != null && remainingAreaResult.Any())
                {
                    remainingArea.AddRange(remainingAreaResult);
                }

                if (segmResultResults.TrueAny())
                {
                    segmResult.AddRange(segmResultResults);
                }
            }


            return (segmResult, remainingArea);
        }


        /// <summary>
        /// Проверяет длину периметра. Если он больше того, как должен бы по идее, то считает, что это может потенциально привести к проблемам
        /// </summary>
        public static bool CheckForMerge(List<Segment> polygon, int ewum)
        {
            bool bigger = false;
            int len = 0;
            int lenMax = ewum * 2 * 4;
            foreach (Segment segment in polygon)
            {
                len += segment.LengthUM;
                if (len > lenMax)
                {
                    bigger = true;
                }
            }
            return bigger;
        }


        /// <summary>
        /// Метод объединяет по 2 очень близких друг к другу линии.
        /// </summary>
        public static void MergeCloseLoops(List<List<List<Segment>>> loops, int ewum)
        {
            int i;

            for (i = 0; i < loops.Count; i++)
            {
                var newLoop = new List<List<Segment>>();
                int j = 0;
                while (j < loops[i].Count)
                {
                    if (CheckForMerge(loops[i][j], ewum) == false)
                    {
                        newLoop.Add(loops[i][j]);
                    }
                    else
                    {
                        var array = PolygonHelper.MergeOverlappingLines(loops[i][j], ewum);

                        newLoop.AddRange(array);
                    }

                    j++;
                }

                // Replacing the entry rather than building a new outer list keeps the caller's
                // reference valid.
                loops[i] = newLoop;
            }


            // Walks backwards so that RemoveAt does not shift entries that are still to be
            // checked. This drops islands whose polygons all vanished during merging.
            for (i = loops.Count - 1; i >= 0; i--)
            {
                if (loops[i].TrueAny() == false)
                {
                    loops.RemoveAt(i);
                }
            }
        }





        /// <summary>
        /// Splits each area into two parts using the previous layer's border. Both returned lists
        /// get pieces of the same area, and together they cover it. With null areas both results
        /// are null. With no previous border the areas are returned whole as the first item and the
        /// second item is null, so callers must accept null in either slot.
        /// </summary>
        public static (List<List<List<IntPoint>>> Border, List<List<List<IntPoint>>> Overhang)
            GetRegularAndOverhangAreas(
                List<List<List<IntPoint>>> areas,
                IReadOnlyList<List<List<IntPoint>>> prevLayerBorder,
                long overhangOffset,
                long selfSupportLength)
        {
            if (areas == null)
            {
                return (null, null);
            }

            if (prevLayerBorder == null || !prevLayerBorder.TrueAny())
            {
                return (areas, null);
            }

            List<List<List<IntPoint>>> overhang = new List<List<List<IntPoint>>>();
            List<List<List<IntPoint>>> border = new List<List<List<IntPoint>>>();

            // The previous layer's border, offset by selfSupportLength, is the same for every
            // area, so it is computed once outside the loop.
            var previousInset =
                PolygonHelper.Offset(prevLayerBorder, selfSupportLength, 10, true);

            foreach (List<List<IntPoint>> currentInsets in areas)
            {
                var currentOffsetOverhang = overhangOffset + selfSupportLength;

                // The part of this area lying outside the offset previous border, i.e. not
                // standing on the layer below it.
                var insetOfCurrent = PolygonHelper.Difference(currentInsets, previousInset, 10, true);

                // That unsupported part is offset by overhangOffset + selfSupportLength. For
                // example, with 400 and 200 this widens it by 600.
                var np2 = PolygonHelper.Offset(insetOfCurrent, currentOffsetOverhang,
                    10, false);
                // The area minus the widened unsupported region; this piece goes to the second
                // returned list.
                var current =
                    PolygonHelper.Difference(currentInsets, np2, 10, false);

                overhang.AddRange(current);

                // np is the complement of current within the same area, so the two lists split
                // each area without overlap.
                var np = PolygonHelper.Difference(currentInsets, current,
                    10, true); //Отнимаем то, что попало в оверхан для создания обычного периметра.

                border.AddRange(np);
            }

            return (border, overhang);
        }

        /// <summary>
        /// Changes the given segment polygons in place. Each polygon is turned back into points and
        /// cut against border. Every remaining run of points is matched to the polygon's segments,
        /// which are split at the run's ends. The pieces covered by the run get the given speed,
        /// and their ExtrusionWidthCorrection is multiplied by perimeterFlowMultiplier. Nothing
        /// happens for an empty list.
        /// </summary>
        public static void MarkSegmentsAsOverhang(List<List<List<Segment>>> segmentPolygonList,
            List<List<List<IntPoint>>> border, int speed, double perimeterFlowMultiplier)
        {
            if (!segmentPolygonList.TrueAny())
                return;
            foreach (List<List<Segment>> inset in segmentPolygonList)
            {
                foreach (List<Segment> polygon in inset)
                {
                    List<IntPoint> toDifference = PolygonHelper.SegmentsToPoints(polygon);

                    // Keeps the parts of the closed contour that DifferenceForContour leaves after
                    // removing border; each part is an open run of points along the polygon.
                    var intersect = PolygonHelper.DifferenceForContour(toDifference, border, true);

                    foreach (var interPart in intersect)
                    {
                        // Duplicate points and very short end edges are removed first, so that the
                        // run's end points fall cleanly on segments. Runs reduced below 2 points
                        // carry no length and are skipped.
                        RemoveParasiteOnSegment(interPart);


                        if (interPart.Count < 2)
                        {
                            continue;
                        }

                        // A two-point run lies within a single segment. The first segment that
                        // contains both points is cut into up to three pieces, and only the middle
                        // piece is re-flagged.
                        if (interPart.Count == 2)
                        {
                            for (var i = 0; i < polygon.Count; i++)
                            {
                                if (PolygonHelper.IsPointOnSegment(interPart[0], polygon[i].StartPoint,
                                        polygon[i].EndPoint) &&
                                    PolygonHelper.IsPointOnSegment(interPart[1], polygon[i].StartPoint,
                                        polygon[i].EndPoint))
                                {
                                    // Distance from the segment start to the nearer run point, and
                                    // from the segment end to the nearer one. For a segment from
                                    // (0,0) to (100,0) and a run at x=30 and x=70, both values are
                                    // 30.
                                    var farDist = Math.Min(
                                        polygon[i].StartPoint.DistanceTo(interPart[0]),
                                        polygon[i].StartPoint.DistanceTo(interPart[1]));
                                    var nearDist = Math.Min(
                                        polygon[i].EndPoint.DistanceTo(interPart[0]),
                                        polygon[i].EndPoint.DistanceTo(interPart[1]));
                                    var splitted = polygon[i].SplitToThree((int) farDist, (int) nearDist);


                                    // The pieces are inserted at the same index in reverse order
                                    // (Item3, Item2, Item1), so they end up in order Item1, Item2,
                                    // Item3. Null pieces are left out.
                                    polygon.RemoveAt(i);


                                    if (splitted.Item3 != null)
                                    {
                                        polygon.Insert(i, splitted.Item3);
                                    }

                                    if (splitted.Item2 != null)
                                    {
                                        splitted.Item2.SetSpeed(speed);
                                        splitted.Item2.ExtrusionWidthCorrection *= perimeterFlowMultiplier;
                                        polygon.Insert(i, splitted.Item2);
                                    }

                                    if (splitted.Item1 != null)
                                    {
                                        polygon.Insert(i, splitted.Item1);
                                    }

                                    // Only the first matching segment is split for this run.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A longer run can span several segments. The scan looks for the
                            // segment holding the run's first two points and then walks forward
                            // along the polygon, one run point at a time. fullYet ends the scan
                            // once the run has been applied or cannot be followed.
                            var fullYet = false;
                            var i = 0;
                            while (i < polygon.Count && fullYet == false)
                            {
                                if (PolygonHelper.IsPointOnSegment(interPart[0], polygon[i].StartPoint,
                                        polygon[i].EndPoint) &&
                                    PolygonHelper.IsPointOnSegment(interPart[1], polygon[i].StartPoint,
                                        polygon[i].EndPoint))
                                {
                                    // If the run's second point is this segment's start, the run
                                    // goes against the polygon's direction. It is reversed and the
                                    // scan restarts from index 0; the continue skips the increment
                                    // at the loop end.
                                    if (interPart[1] == polygon[i].StartPoint) //линия полилинии перевернута
                                    {
                                        interPart.Reverse();
                                        i = 0;
                                        continue;
                                    }

                                    // A run starting exactly at a segment start re-flags the whole
                                    // segment. Otherwise the segment is split at the run start,
                                    // and only the second half is re-flagged.
                                    if (interPart[0] == polygon[i].StartPoint)
                                    {
                                        polygon[i].SetSpeed(speed);
                                        polygon[i].ExtrusionWidthCorrection *= perimeterFlowMultiplier;
                                        i++;
                                    }
                                    else
                                    {
                                        var splittedLines = polygon[i].Split(interPart[0]);
                                        var one = splittedLines.Item1;

                                        var two = splittedLines.Item2;
                                        polygon.RemoveAt(i);

                                        polygon.InsertRange(i, new List<Segment>
                                        {
                                            one, two
                                        });

                                        two.ExtrusionWidthCorrection *= perimeterFlowMultiplier;
                                        two.SetSpeed(speed);

                                        // Skips both halves so that i points at the next segment
                                        // after the split.
                                        i += 2;
                                    }

                                    for (var ind = 2; ind < interPart.Count; ind++)
                                    {
                                        // The polygon is closed, so walking past the last segment
                                        // wraps to the first.
                                        if (i >= polygon.Count)
                                        {
                                            i = 0;
                                        }

                                        // A run point that is not this segment's end point either
                                        // lies inside it or is off the polygon. If it lies inside,
                                        // the segment is split there and only the first piece is
                                        // re-flagged. Zero-length pieces are not re-inserted.
                                        // Either way the run ends here.
                                        if (polygon[i].EndPoint != interPart[ind])
                                        {
                                            if (PolygonHelper.IsPointOnSegment(interPart[ind], polygon[i].StartPoint,
                                                polygon[i].EndPoint) == false)
                                            {
                                                fullYet = true;
                                                break;
                                            }

                                            var tSplitted = polygon[i].Split(interPart[ind]);
                                            var tOne = tSplitted.Item1;
                                            var tTwo = tSplitted.Item2;


                                            tOne.SetSpeed(speed);
                                            tOne.ExtrusionWidthCorrection *= perimeterFlowMultiplier;

                                            polygon.RemoveAt(i);
                                            if (tTwo.LengthUM != 0)
                                            {
                                                polygon.Insert(i, tTwo);
                                            }

                                            if (tOne.LengthUM != 0)
                                            {
                                                polygon.Insert(i, tOne);
                                            }

                                            fullYet = true;
                                            break;
                                        }

                                        // Segment fully covered by the run: re-flag it and move to
                                        // the next one.
                                        polygon[i].SetSpeed(speed);
                                        polygon[i].ExtrusionWidthCorrection *= perimeterFlowMultiplier;
                                        i++;

                                        // After the last run point, the following segment also
                                        // gets the speed, but not the flow multiplier, when it
                                        // starts at the run's first point; that is, when the run
                                        // closes the loop.
                                        if (ind + 1 >= interPart.Count)
                                        {
                                            if (i >= polygon.Count)
                                            {
                                                i = 0;
                                            }

                                            if (interPart[0] == polygon[i].StartPoint)
                                            {
                                                polygon[i].SetSpeed(speed);
                                            }

                                            fullYet = true;
                                            break;
                                        }
                                    }
                                }

                                i++;
                            }
                        }
                    }
                }
            }

            // Splitting can leave very short segments; each inset is then passed to
            // ClearSmallSegments with a threshold of 10.
            segmentPolygonList.ForEach(inset => PolygonHelper.ClearSmallSegments(inset, 10));
        }

        /// <summary>
        /// Changes the run in place. Adjacent duplicate points are removed, and then one end point
        /// is dropped from each end if its edge is shorter than _minLineScaledLength. A run left
        /// with fewer than 2 points is returned as it is, and the caller skips it.
        /// </summary>
        private static void RemoveParasiteOnSegment(List<IntPoint> interPart)
        {
            // Scans from the end so that RemoveAt never shifts an index still to be compared. For
            // example, [A, A, B] becomes [A, B].
            var i = interPart.Count - 1;

            while (i > 0)
            {
                if (interPart[i] == interPart[i - 1])
                {
                    interPart.RemoveAt(i);
                }

                i--;
            }

            if (interPart.Count < 2)
            {
                return;
            }

            // Only one edge is checked at each end, so at most one point is dropped per end. For
            // example, (0,0),(5,0),(100,0) loses (0,0) because the first edge is 5 long.
            if (new Segment(interPart[interPart.Count - 1], interPart[interPart.Count - 2]).LengthUM < _minLineScaledLength)
            {
                interPart.RemoveAt(interPart.Count - 1);
            }

            if (interPart.Count < 2)
            {
                return;
            }

            if (new Segment(interPart[0], interPart[1]).LengthUM < _minLineScaledLength)
            {
                interPart.RemoveAt(0);
            }
        }

        /// <summary>
        /// Returns the longest loop, keeping the first one when lengths tie. distance ends as the
        /// running maximum just before the maximum last rose. For example, lengths 50, 300, 200
        /// give distance 50. With lenPerim 100 the 300 loop is returned, while lengths 150, 300
        /// give distance 150 and throw. An empty list returns null.
        /// </summary>
        private static List<Segment> FindInsideThinPolygon(List<List<Segment>> loops, long lenPerim)
        {
            long distance = 0;
            long maxLength = 0;

            List<Segment> correctSeg = null;
            foreach (List<Segment> seg in loops)
            {
                var lenSeg = PolygonHelper.GetLength(seg);

                if (maxLength >= lenSeg)
                {
                    continue;
                }

                distance = maxLength;
                maxLength = lenSeg;
                correctSeg = seg;
            }

            if (distance > lenPerim)
            {
                throw new Exception("Skip fill thin lines");
            }
            
            return correctSeg;
        }

        /// <summary>
        /// Reverses the segment polygon in place when its winding differs from the reference
        /// contour's. Afterwards both wind the same way.
        /// </summary>
        private static void AlignOrientation(List<Segment> polygon, List<IntPoint> reference)
        {
            List<IntPoint> polygonPoints = PolygonHelper.SegmentsToPoints(polygon);
            PolygonHelper.ClockWise referenceOrientation = PolygonHelper.Orientation(reference);
            PolygonHelper.ClockWise polygonOrientation = PolygonHelper.Orientation(polygonPoints);
            if (referenceOrientation != polygonOrientation)
            {
                PolygonHelper.ReverseSegmentPolygon(polygon);
            }
        }

        /// <summary>
        /// A square spanning the given minimum and maximum coordinates on both axes, at z 0.
        /// Subtracting areas from it yields everything outside them.
        /// </summary>
        private static List<IntPoint> CreateBoundingSquare()
        {
            int maxCoordinate = 1073741823;
            int minCoordinate = -1073741824;

            return new List<IntPoint>
            {
                new IntPoint(minCoordinate, minCoordinate, 0),
                new IntPoint(maxCoordinate, minCoordinate, 0),
                new IntPoint(maxCoordinate, maxCoordinate, 0),
                new IntPoint(minCoordinate, maxCoordinate, 0)
            };
        }

        /// <summary>
        /// Intersects all area lists in turn, so the result is the area common to every entry. For
        /// example, three entries give (a ∩ b) ∩ c. First() throws on an empty input list, and a
        /// single entry is returned after filtering only.
        /// </summary>
        public static List<List<List<IntPoint>>> GenerateAreaRes(List<List<List<List<IntPoint>>>> areasAfterInset0)
        {
            List<List<List<IntPoint>>> areaRes = areasAfterInset0.First();

            for (int i = 1; i < areasAfterInset0.Count; i++)
            {
                areaRes = PolygonHelper.Intersect(areaRes, areasAfterInset0[i]);
            }

            // Drops islands that are empty or whose first contour has fewer than 3 points, since
            // such a contour encloses no area.
            areaRes = areaRes.Where(island => island.TrueAny() && island.First().Count > 2).ToList();
            return areaRes;
        }

        /// <summary>
        /// Shrinks by half of ewum and grows back by the same amount, which removes parts narrower
        /// than about ewum while keeping wider shapes nearly unchanged. Integer division is used:
        /// ewum 401 gives offsets of 200. Null or empty input returns null.
        /// </summary>
        public static List<List<List<IntPoint>>> GetInsetOuter(List<List<List<IntPoint>>> areaOutline, int ewum, int cleanDistance)
        {
            if (areaOutline == null || !areaOutline.Any())
            {
                return null;
            }

            return PolygonHelper.Offset(
                PolygonHelper.Offset(areaOutline, -ewum / 2, cleanDistance, false),
                ewum / 2, cleanDistance, false);
        }

        /// <summary>
        /// Builds one SupportLayerData per Z in zUMs from the micro layers of all models at that
        /// height. Each carries the combined borders, the block and enforce areas of any masks, and
        /// in BorderInset1 everything outside the block areas. The first layer is placed alone in
        /// the first group. The rest are grouped by LayerEntityExtension.GetMacroGroups using the
        /// MACRO flag. Every Z must have at least one micro layer and zUMs must not be empty, or
        /// First() throws.
        /// </summary>
        public static List<List<SupportLayerData>> GetMacroGroupsForSupports(List<ISlicedModel> slicedModels, List<int> zUMs)
        {
            var macroGroups = new List<List<SupportLayerData>>();
            var supportLayers = new List<SupportLayerData>();

            List<MicroLayerBase> allMicroLayers = slicedModels.SelectMany(model => model.MicroLayers).ToList();

            foreach (int zUM in zUMs)
            {
                List<MicroLayerBase> layersAtZ = allMicroLayers.Where(layer => layer.AbsoluteZUM == zUM).ToList();
                // Index, Z and entity for the support layer come from the first micro layer found
                // at this Z, following the order of slicedModels.
                MicroLayerBase firstLayer = layersAtZ.First();

                List<List<List<IntPoint>>> borders = layersAtZ
                    .Where(layer => layer.BorderInset0.TrueAny())
                    .SelectMany(layer => layer.BorderInset0)
                    .ToList();

                var blockAreas = new List<List<List<IntPoint>>>();
                var enforceAreas = new List<List<List<IntPoint>>>();

                foreach (MicroLayerBase microLayer in layersAtZ)
                {
                    // Layers without masks add no block or enforce areas, so the border and offset
                    // work is skipped for them.
                    if (microLayer.SupportEnforceMasks.Count == 0 && microLayer.SupportBlockMasks.Count == 0)
                    {
                        continue;
                    }

                    List<List<List<IntPoint>>> maskBorders = layersAtZ
                        .Where(layer => IsMaskTarget(layer, microLayer))
                        .SelectMany(layer => layer.BorderInset0)
                        .ToList();
                    // The target borders selected by IsMaskTarget are offset by 10 before the mask
                    // areas are computed from them.
                    List<List<List<IntPoint>>> offsetBorders = PolygonHelper.Offset(maskBorders, 10, 10, false);

                    if (microLayer.SupportBlockMasks.Count > 0)
                    {
                        blockAreas.AddRange(microLayer.SupportBlockMasks
                            .SelectMany(mask => GetBlockMaskAreas(mask, offsetBorders))
                            .Where(area => area.TrueAny())
                            .ToList());
                    }

                    if (microLayer.SupportEnforceMasks.Count > 0)
                    {
                        enforceAreas.AddRange(microLayer.SupportEnforceMasks
                            .SelectMany(mask => GetEnforceMaskAreas(mask, offsetBorders))
                            .Where(area => area.TrueAny())
                            .ToList());
                    }
                }

                var supportLayer = new SupportLayerData(firstLayer.LayerIndex, firstLayer.AbsoluteZUM, firstLayer.LayerEntity, borders, blockAreas, enforceAreas)
                {
                    BorderInset1 = PolygonHelper.Difference(new List<List<IntPoint>> { CreateBoundingSquare() }, blockAreas, 10, true)
                };
                supportLayers.Add(supportLayer);
            }

            // The first support layer always forms its own group, whatever its entity flags.
            SupportLayerData firstSupportLayer = supportLayers.First();
            macroGroups.Add(new List<SupportLayerData>() { firstSupportLayer });

            supportLayers = supportLayers.Skip(1).ToList();
            List<List<SupportLayerData>> otherGroups = LayerEntityExtension.GetMacroGroups(supportLayers,
                layer => layer.LayerEntity.HasFlag(LayerEntity.MACRO));
            macroGroups.AddRange(otherGroups);

            return macroGroups;
        }

        /// <summary>
        /// For each island, generates content with the support helper and creates an island object
        /// of the requested type. It then copies in the perimeters, infill and contour. FirstLayer
        /// islands use the first-layer content generator and the thick island factory. Thin and
        /// Thick use the regular generator with isInterface false. Any other type throws after its
        /// content has been generated.
        /// </summary>
        public static List<LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland.ISupportIsland> GetSupportIslands(
            SettingsDB.Models.SessionSet sessionSet,
            Aura.Engine.Util.PolygonOptimizer.PolygonOptimizer polygonOptimizer,
            ISupportHelperWrapper supportHelper,
            LayersStruct.ILayerStructFactory layerStructFactory,
            List<List<List<IntPoint>>> supportIslandsInLayer,
            long absoluteZUM, 
            int layerIndex,
            SupportIslandType supportType)
        {
            var result = new List<LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland.ISupportIsland>();
            // Null or empty input returns an empty list, never null.
            if (!supportIslandsInLayer.TrueAny())
            {
                return result;
            }

            
            foreach (List<List<IntPoint>> island in supportIslandsInLayer)
            {
                SupportHelper.SupportIslandContent content;
                if (supportType == SupportIslandType.FirstLayer)
                {
                    content = supportHelper.GenerateFLSupportIslandContent(sessionSet, island);
                }
                else
                {
                    bool isInterface = supportType == SupportIslandType.Interface;
                    content = supportHelper.GenerateSupportIslandContent(sessionSet, island, isInterface);
                }

                LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland.ISupportIsland supportIsland =
                    supportType switch
                    {
                        SupportIslandType.Thick => layerStructFactory.CreateSupportIslandThick(sessionSet, polygonOptimizer, absoluteZUM, layerIndex),
                        SupportIslandType.FirstLayer => layerStructFactory.CreateSupportIslandThick(sessionSet, polygonOptimizer, absoluteZUM, layerIndex),
                        SupportIslandType.Thin => layerStructFactory.CreateSupportIslandThin(sessionSet, polygonOptimizer, absoluteZUM, layerIndex),
                        SupportIslandType.Interface => layerStructFactory.CreateSupportIslandInterface(sessionSet, polygonOptimizer, absoluteZUM, layerIndex),
                        _ => throw new Exception("wrong type support")
                    };


                if (content.Perimeters.TrueAny())
                {
                    supportIsland.Perimeters.AddRange(content.Perimeters);
                }

                if (content.Infills.TrueAny())
                {
                    supportIsland.Infill.AddRange(content.Infills);
                }

                if (content.Contour.TrueAny())
                {
                    supportIsland.Contour.AddRange(content.Contour);
                }

                //Если остались только точки - не добавляем.(только то тогда, когда нету ни перимнтров ни инфила
                if (supportIsland.Perimeters.TrueAny() == false && supportIsland.Infill.TrueAny() == false)
                {
                    continue;
                }

                result.Add(supportIsland);
            }


            return result;
        }
        
        /// <summary>
        /// Removes from this layer's AreaRes the solid area of the layer below, leaving the part
        /// with nothing solid beneath it. Null entries are filtered from both lists first.
        /// </summary>
        public static List<List<List<IntPoint>>> GetBottoms(MicroLayerBase current, MicroLayerBase bottom)
        {
            List<List<List<IntPoint>>> bordBefor20Siab = current.AreaRes.Where(i => i != null).ToList();

            List<List<List<IntPoint>>> sab = bottom.AreaForSolid.Where(i => i != null).ToList();

            List<List<List<IntPoint>>> result = PolygonHelper.Difference(bordBefor20Siab, sab, 50, true, false);

            if (sab.Count != 0)
                return result;
            return new List<List<List<IntPoint>>>();
        }

        /// <summary>
        /// Mirror of GetBottoms using the layer above, leaving the part of this layer with nothing
        /// solid above it. Unlike GetBottoms, it returns the difference even when the upper layer
        /// has no solid area.
        /// </summary>
        public static List<List<List<IntPoint>>> GetTops(MicroLayerBase current, MicroLayerBase top)
        {
            List<List<List<IntPoint>>> bordBefor20Siab = current.AreaRes.Where(i => i != null).ToList();

            List<List<List<IntPoint>>> sab = top.AreaForSolid.Where(i => i != null).ToList();

            List<List<List<IntPoint>>> result = PolygonHelper.Difference(bordBefor20Siab, sab, 50, true, false);
            
            return result;
        }

        /// <summary>
        /// The first layer counts entirely as bottom, and the last layer entirely as top, each as a
        /// copy of its AreaRes. A zero top or bottom count clears that list.
        /// </summary>
        public static SIAAreasByMacroLayersFP CreateSIA(int i, List<MicroLayerMacro> microLayersGroups, int topLayerCount, int bottomLayerCount)
        {
            SlicedModel.SIAreas siarea = new SlicedModel.SIAreas();

            // Neighbour indices. They are used only when the index is in range; at i = 0 the lower
            // index -1 is never read.
            int bottomIndex = i - 1;
            int topIndex = i + 1;

            // bordBefor20Siab holds the bottom area and bordBefore20 the top area.
            List<List<List<IntPoint>>> bordBefor20Siab = i < 1 ? microLayersGroups[i].AreaRes.ToList() : GetBottoms(microLayersGroups[i], microLayersGroups[bottomIndex]);


            List<List<List<IntPoint>>> bordBefore20 = i >= microLayersGroups.Count - 1 ? microLayersGroups[i].AreaRes.ToList() : GetTops(microLayersGroups[i], microLayersGroups[topIndex]);

            // Only zero versus non-zero of the counts matters here; a zero count empties that list
            // before Sums is built.
            if (topLayerCount == 0)
            {
                bordBefore20.Clear();
            }

            if (bottomLayerCount == 0)
            {
                bordBefor20Siab.Clear();
            }

            siarea.Bottoms = bordBefor20Siab;
            siarea.Tops = bordBefore20;
            // Sums starts as the union of this layer's own tops and bottoms; SumSIA may later
            // widen it.
            siarea.Sums = PolygonHelper.UnionPoly(siarea.Bottoms, siarea.Tops, true);


            return new SIAAreasByMacroLayersFP { SIA = siarea, MacroLayerIndex = i };
        }


        /// <summary>
        /// Widens sia[currentIndex].Sums so that solid skins reach several layers deep. It only
        /// reads Tops and Bottoms of other entries and only writes Sums, so layers can be handled
        /// in any order. sia and macroLayers are expected to have the same length.
        /// </summary>
        public static void SumSIA(int currentIndex, List<SlicedModel.SIAreas> sia, List<MicroLayerMacro> macroLayers, int solidTop, int solidBottom)
        {
            // Middle layers from solidBottom up to the second-to-last take in the tops of the next
            // solidTop - 1 layers and the bottoms of the previous solidBottom - 1 layers. Both are
            // clipped to this layer's AreaRes. For example, solidTop 3 and solidBottom 3 at index
            // 5 use the tops of 6 and 7 and the bottoms of 4 and 3.
            if (currentIndex >= solidBottom && currentIndex <= sia.Count - 2)
            {
                List<List<List<IntPoint>>> bottomsSum = new List<List<List<IntPoint>>>();
                List<List<List<IntPoint>>> topsSum = new List<List<List<IntPoint>>>();

                List<List<List<IntPoint>>> mainLayerAreaRes = macroLayers[currentIndex].AreaRes;

                //объединяем со всеми вверхними
                int i = 1;
                while (i < solidTop)
                {
                    int j = currentIndex + i;
                    if (j < macroLayers.Count)
                    {
                        List<List<List<IntPoint>>> indas = PolygonHelper.Intersect(sia[j].Tops, mainLayerAreaRes);

                        if (indas.TrueAny())
                        {
                            topsSum = PolygonHelper.UnionPoly(topsSum, indas, true);
                        }
                    }

                    i++;
                }


                int ii = 1;
                while (ii < solidBottom)
                {
                    int ij = currentIndex - ii;
                    if (ij >= 0)
                    {
                        List<List<List<IntPoint>>> previous = PolygonHelper.Intersect(sia[ij].Bottoms, mainLayerAreaRes);

                        if (previous.TrueAny())
                        {
                            bottomsSum = PolygonHelper.UnionPoly(bottomsSum, previous, true);
                        }
                    }

                    ii++;
                }

                List<List<List<IntPoint>>> siarSums = PolygonHelper.UnionPoly(bottomsSum, topsSum, true);
                sia[currentIndex].Sums = PolygonHelper.UnionPoly(sia[currentIndex].Sums, siarSums, false);
                return;
            }

            // Index 0 keeps the Sums from CreateSIA, and a last layer at or above solidBottom is
            // left unchanged.
            if (currentIndex < 1 || currentIndex >= solidBottom)
            {
                return;
            }

            // Layers 1 to solidBottom - 1 are made entirely solid. For example, solidBottom 3
            // fills layers 1 and 2 completely. A clone is used so that later edits to Sums do not
            // change the layer's AreaRes.
            var macroCopy = PolygonHelper.Clone(macroLayers[currentIndex].AreaRes);
            sia[currentIndex].Sums = macroCopy;
        }



        /// <summary>
        /// Only when the special entry at i has tops does this act. It then subtracts the special
        /// tops from sia's Tops and the special sums from sia's Sums; Bottoms are never touched.
        /// </summary>
        public static void RemoveSpecialSIAFromSIA(int i, List<SlicedModel.SIAreas> siaSpecial,
            List<SlicedModel.SIAreas> sia)
        {
            if (siaSpecial[i].Tops.TrueAny())
            {
                if (sia[i].Tops.TrueAny())
                {
                    sia[i].Tops = PolygonHelper.Difference(sia[i].Tops, siaSpecial[i].Tops, 10, false, false);
                }

                if (sia[i].Sums.TrueAny())
                {
                    sia[i].Sums = PolygonHelper.Difference(sia[i].Sums, siaSpecial[i].Sums, 10, false, false);
                }
            }
        }

        /// <summary>
        /// Maps each macro layer to the AreaOccupied lists of all its _insetsXFiber entries,
        /// concatenated without a union, so overlaps stay. Layers without insets map to an empty
        /// list. Dictionary.Add throws if the same layer object appears twice.
        /// </summary>
        public static Dictionary<MicroLayerBase, List<List<List<IntPoint>>>> SumAreaOcupies(
            List<MicroLayerMacro> microLayers)
        {
            var macroLayersWithBorderOccupied = new Dictionary<MicroLayerBase, List<List<List<IntPoint>>>>();
            foreach (MicroLayerMacro microLayer in microLayers)
            {
                var areaFromInsets = new List<List<List<IntPoint>>>();
                if (microLayer._insetsXFiber != null && microLayer._insetsXFiber.Any())
                {
                    areaFromInsets.AddRange(microLayer._insetsXFiber.SelectMany(i => i.AreaOccupied));
                }

                macroLayersWithBorderOccupied.Add(microLayer, areaFromInsets);
            }

            return macroLayersWithBorderOccupied;
        }

        /// <summary>
        /// One entry per distinct AbsoluteZUM across all models. MacroLayerIndex comes from the
        /// first micro layer met at that Z, in model order. The LayerEntity flags are ORed over
        /// every layer at that Z: flags X and Y at Z 200 give X | Y.
        /// </summary>
        public static Dictionary<int, (int MicroLayerIndex, LayerEntity)> GetUniqueZUms(List<ISlicedModel> models)
        {
            (int MicroLayerIndex, LayerEntity) add;

            Dictionary<int, (int MicroLayerIndex, LayerEntity)> uniqueZUMS = new Dictionary<int, (int MicroLayerIndex, LayerEntity)>();

            foreach (ISlicedModel model in models)
            {
                foreach (MicroLayerBase microLayer in model.MicroLayers)
                {
                    if (uniqueZUMS.ContainsKey(microLayer.AbsoluteZUM))
                    {
                        add = uniqueZUMS[microLayer.AbsoluteZUM];
                        uniqueZUMS[microLayer.AbsoluteZUM] = (add.Item1, add.Item2 | microLayer.LayerEntity);
                        continue;
                    }

                    uniqueZUMS.Add(microLayer.AbsoluteZUM, ValueTuple.Create(microLayer.MacroLayerIndex, microLayer.LayerEntity));
                }
            }

            return uniqueZUMS;
        }

        /// <summary>
        /// Groups the non-empty print layers by AbsoluteZUM, keeping input order within each group;
        /// empty layers are dropped.
        /// </summary>
        public static Dictionary<int, List<IModelPrintLayer>> SplitPrintLayersToFirstAndOther(List<IModelPrintLayer> pls)
        {
            Dictionary<int, List<IModelPrintLayer>> res = new Dictionary<int, List<IModelPrintLayer>>();
            foreach (IModelPrintLayer unused in pls)
            {
                IModelPrintLayer i = unused;
                if (i.IsEmpty()) continue;
                if (res.ContainsKey(i.AbsoluteZUM))
                {
                    res[i.AbsoluteZUM].Add(i);
                }
                else
                {
                    res.Add(i.AbsoluteZUM, new List<IModelPrintLayer>() { i });
                }

            }
            return res;
        }

        /// <summary>
        /// Collects the outer outlines used for brim or skirt on the first layer. It runs when brim
        /// without holes or skirt is enabled and returns an empty list otherwise. Island outers are
        /// united. Support contours, when support is on, are grown and shrunk by BrimEWUM first, so
        /// nearby support pieces merge into one outline.
        /// </summary>
        public static List<List<List<IntPoint>>> GetOuterOnFL(IPrintLayer fl, SessionSet sessionSet)
        {

            List<List<List<IntPoint>>> outers = new List<List<List<IntPoint>>>();
            // Generate brims
            if ((sessionSet.Profile.GenerateBrim && !sessionSet.Profile.GenerateBrimInHoles)
                || sessionSet.Profile.GenerateSkirt)
            {
                // Find outer 
                foreach (IModelPrintLayer m in fl.Models)
                {
                    foreach (LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.IPrintIsland island in m.Islands)
                    {
                        // Given the enclosing condition, this is reached only when skirt is on and
                        // brim in holes is set; full islands including holes are then added as
                        // well.
                        if (sessionSet.Profile.GenerateBrimInHoles)
                        {
                            outers = PolygonHelper.UnionPoly(outers, island.GetFullIsland(), false);
                        }

                        outers = PolygonHelper.UnionPoly(outers, island.GetOuter(), false);
                    }
                }
                if (sessionSet.Profile.GenerateSupport)
                {
                    if (fl.SupportThick.TrueAny())
                    {
                        foreach (ISupportIsland island in fl.SupportThick)
                        {
                            List<List<IntPoint>> intPoints = island.Contour;
                            // Growing by BrimEWUM and shrinking back closes gaps narrower than
                            // about twice BrimEWUM between support contours.
                            outers = PolygonHelper.UnionPoly(outers, PolygonHelper.Offset(
                                PolygonHelper.Offset(intPoints, sessionSet.Profile.BrimEWUM, 10, false),
                                -sessionSet.Profile.BrimEWUM, 10, false), false);
                        }
                    }

                    if (fl.SupportThin.TrueAny())
                    {
                        foreach (ISupportIsland island in fl.SupportThin)
                        {
                            List<List<IntPoint>> intPoints = island.Contour;
                            outers = PolygonHelper.UnionPoly(outers, PolygonHelper.Offset(
                                PolygonHelper.Offset(intPoints, sessionSet.Profile.BrimEWUM, 10, false),
                                -sessionSet.Profile.BrimEWUM, 10, false), false);
                        }
                    }
                }
            }

            return outers;
        }

        /// <summary>
        /// Counterpart of GetOuterOnFL for brim in holes. It returns the full islands, including
        /// holes, plus the closed support contours. It returns an empty list unless brim and brim
        /// in holes are both enabled.
        /// </summary>
        public static List<List<List<IntPoint>>> GetFullIslandOnFL(IPrintLayer fl, SessionSet sessionSet)
        {
            List<List<List<IntPoint>>> outers = new List<List<List<IntPoint>>>();
            // Generate brims
            if (sessionSet.Profile.GenerateBrim && sessionSet.Profile.GenerateBrimInHoles)
            {
                // Find outer 
                foreach (IModelPrintLayer m in fl.Models)
                {
                    foreach (LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.IPrintIsland island in m.Islands)
                    {
                        outers = PolygonHelper.UnionPoly(outers, island.GetFullIsland(), false);
                    }
                }
                if (sessionSet.Profile.GenerateSupport)
                {
                    if (fl.SupportThick.TrueAny())
                    {
                        foreach (ISupportIsland island in fl.SupportThick)
                        {
                            List<List<IntPoint>> intPoints = island.Contour;
                            outers = PolygonHelper.UnionPoly(outers, PolygonHelper.Offset(
                                PolygonHelper.Offset(intPoints, sessionSet.Profile.BrimEWUM, 10, false),
                                -sessionSet.Profile.BrimEWUM, 10, false), false);
                        }
                    }

                    if (fl.SupportThin.TrueAny())
                    {
                        foreach (ISupportIsland island in fl.SupportThin)
                        {
                            List<List<IntPoint>> intPoints = island.Contour;
                            outers = PolygonHelper.UnionPoly(outers, PolygonHelper.Offset(
                                PolygonHelper.Offset(intPoints, sessionSet.Profile.BrimEWUM, 10, false),
                                -sessionSet.Profile.BrimEWUM, 10, false), false);
                        }
                    }
                }
            }
            return outers;
        }


        /// <summary>
        /// Creates brim around all outlines
        /// </summary>
        /// <returns> A brim printed along all outlines </returns>
        public static IModelBrim GenerateBrim(SessionSet sessionSet, Func<IModelBrim> createBrim, List<List<List<IntPoint>>> outers)
        {
            // Offset for the first ring: the line width plus the gap to the part. The half-width
            // inward offset below puts the first line's centre BrimDistanceToPart + BrimEWUM/2
            // from the outline.
            int currentZUM = sessionSet.Profile.BrimEWUM
                             + sessionSet.Profile.BrimDistanceToPart.ToUM();

            IModelBrim brim = createBrim();
            List<List<List<Segment>>> allLoops = new List<List<List<Segment>>>();
            {
                for (int brimIndex = 0; brimIndex < sessionSet.Profile.BrimLoops; brimIndex++)
                {
                    List<List<Segment>> loops = new List<List<Segment>>();
                    
                    List<List<List<IntPoint>>> localOuters = new List<List<List<IntPoint>>>();
                    // Each ring is offset from the previous ring rather than from the part,
                    // because outers is replaced at the end of each pass.
                    List<List<List<IntPoint>>> localGeomLoop = PolygonHelper.ProcessIntoSeparateIsland(PolygonHelper.OffsetRound(outers, currentZUM, 10, false));
                    localGeomLoop = PolygonHelper.Offset(localGeomLoop, -sessionSet.Profile.BrimEWUM / 2, 10, false);//едем внутрь

                    var outersGrowSegunds = PolygonHelper.UnionPoly(localOuters, localGeomLoop, false);

                    // From the second ring on, +1.5 and -0.5 widths give a net step of BrimEWUM.
                    // For example, BrimEWUM 400 and distance 200 put centres at 400, 800 and so on
                    // from the part.
                    currentZUM = sessionSet.Profile.BrimEWUM + sessionSet.Profile.BrimEWUM/2;

                    outers = outersGrowSegunds;

                    foreach (List<List<IntPoint>> geomLoop in outersGrowSegunds)
                    {
                        // Without brim in holes, only the first contour of each island (its
                        // outline) becomes a loop; otherwise holes get loops too.
                        if (!sessionSet.Profile.GenerateBrimInHoles)
                        {
                            loops.Add(PolygonHelper.PointsToSegments(geomLoop.FirstOrDefault(), true, 1));
                        }
                        else
                        {
                            loops.AddRange(geomLoop.Select(p => PolygonHelper.PointsToSegments(p, true, 1)));
                        }
                    }

                    allLoops.Add(loops);
                }

                // Rings were built from the inside out; reversing puts the outermost ring first,
                // which OrderingLoops treats as the starting ring.
                allLoops.Reverse();

                // All brim rings end up as one ordered list of loops in a single BrimLoops entry.
                brim.BrimLoops.Add(OrderingLoops(allLoops));
            }

            return brim;
        }


        /// <summary>
        /// Consumes the ring list it is given. From the first ring, it takes a polygon that lies
        /// inside no other polygon of that ring and emits it. ProcessLoops then emits everything
        /// nested inside it before the next top-level polygon. Emptied rings are removed, and the
        /// loop ends when no rings are left.
        /// </summary>
        private static List<List<Segment>> OrderingLoops(List<List<List<Segment>>> loops)
        {
            var resultLoops = new List<List<Segment>>();

            while (loops.Count > 0)
            {
                var i = 0;
                while (i < loops[0].Count)
                {
                    List<Segment> polygon = loops[0][i];

                    var isBrimNotFound = !IsPolygonInside(loops[0], polygon, i);

                    if (isBrimNotFound)
                    {
                        
                        List<IntPoint> polygonPoints = PolygonHelper.SegmentsToPoints(polygon);

                        loops[0].RemoveAt(i);
                        resultLoops.Add(polygon);

                        // ProcessLoops removes entries from the rings, which may empty or remove
                        // loops[0]; the two checks below restart scanning on a valid ring.
                        ProcessLoops(loops, resultLoops, polygonPoints);

                        if (loops.Count == 0)
                        {
                            break;
                        }

                        if (loops[0].Count == 0)
                        {
                            loops.RemoveAt(0);

                            break;
                        }
                    }

                    i++;
                }
            }

            return resultLoops;
        }

        /// <summary>
        /// Only the polygon's first start point is tested against each other loop of the ring.
        /// skipIndex excludes the polygon itself, and -1 excludes nothing.
        /// </summary>
        private static bool IsPolygonInside(List<List<Segment>> loops, List<Segment> polygon, int skipIndex)
        {
            IntPoint startIp = polygon[0].StartPoint;

            for (var i = 0; i < loops.Count; i++)
            {
                if (skipIndex == i)
                {
                    continue;
                }

                List<IntPoint> loopPoints = PolygonHelper.SegmentsToPoints(loops[i]);
                if (PolygonHelper.IsInside(startIp, loopPoints))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the polygon against every ring, skipping itself only within its own ring.
        /// </summary>
        private static bool IsPolygonInside(List<List<List<Segment>>> loops, List<Segment> polygon, int islandIndex, int polygonIndex)
        {
            for (var indIsland = 0; indIsland < loops.Count; indIsland++)
            {
                if (IsPolygonInside(loops[indIsland], polygon, indIsland == islandIndex ? polygonIndex : -1))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finds a candidate whose start point lies inside listPoints and that lies inside no other
        /// remaining polygon. A later candidate replaces an earlier one only when the earlier one's
        /// start lies inside it. Returns (null, -1) when nothing qualifies.
        /// </summary>
        private static (List<Segment>, int) GetMaximumPolygonInThin(List<List<List<Segment>>> loops, List<IntPoint> listPoints)
        {
            List<Segment> correctSeg = null;
            var correctLoop = -1;

            for (var indIsland = 0; indIsland < loops.Count; indIsland++)
            {
                for (var indPoly = 0; indPoly < loops[indIsland].Count; indPoly++)
                {
                    if (PolygonHelper.IsInside(loops[indIsland][indPoly][0].StartPoint, listPoints) == false)
                    {
                        continue;
                    }

                    if (IsPolygonInside(loops, loops[indIsland][indPoly], indIsland, indPoly))
                    {
                        continue;
                    }


                    if (null != correctSeg)
                    {
                        List<IntPoint> correctPointsPoly = PolygonHelper.SegmentsToPoints(loops[indIsland][indPoly]);
                        if (PolygonHelper.IsInside(correctSeg[0].StartPoint, correctPointsPoly) == false)
                        {
                            continue;
                        }
                    }


                    correctSeg = loops[indIsland][indPoly];
                    correctLoop = indIsland;
                }
            }

            return (correctSeg, correctLoop);
        }

        /// <summary>
        /// Emits every remaining polygon nested inside correctPoints, each followed recursively by
        /// its own contents. Every pass removes one polygon from its ring, so the loop ends once
        /// none is left inside. Rings that become empty are removed.
        /// </summary>
        private static void ProcessLoops(List<List<List<Segment>>> loops, List<List<Segment>> brimLoops, List<IntPoint> correctPoints)
        {
            while (true)
            {
                (List<Segment> cirPolygon, var numberOfLoop) = GetMaximumPolygonInThin(loops, correctPoints);
                if (numberOfLoop == -1)
                {
                    break;
                }

                var circPolPoints = PolygonHelper.SegmentsToPoints(cirPolygon);
                var anti = PolygonHelper.Orientation(circPolPoints);

                // A counter-clockwise polygon is appended at the end.
                if (anti == PolygonHelper.ClockWise.CCW)
                {
                    brimLoops.Add(cirPolygon);

                    loops[numberOfLoop].Remove(cirPolygon);

                    if (loops[numberOfLoop].Count == 0)
                    {
                        loops.RemoveAt(numberOfLoop);
                    }

                    ProcessLoops(loops, brimLoops, circPolPoints);

                    continue;
                }

                //для дырки
                var k = brimLoops.Count - 1;
                // Finds the last counter-clockwise loop already emitted; k stays -1 when there is
                // none, so the hole goes to the front.
                for (; k >= 0; k--)
                {
                    var orientation =
                        PolygonHelper.Orientation(PolygonHelper.SegmentsToPoints(brimLoops[k]));

                    if (orientation == PolygonHelper.ClockWise.CCW)
                    {
                        break;
                    }
                }

                brimLoops.Insert(k + 1, cirPolygon);

                loops[numberOfLoop].Remove(cirPolygon);

                if (loops[numberOfLoop].Count == 0)
                {
                    loops.RemoveAt(numberOfLoop);
                }

                ProcessLoops(loops, brimLoops, circPolPoints);
            }
        }

        /// <summary>
        /// Creates a skirt around outlines that includes brim
        /// </summary>
        /// <returns> A skirt that extends the brim, printed around all outlines </returns>
        public static IModelSkirt GenerateSkirt(SessionSet sessionSet, Func<IModelSkirt> createSkirt, List<List<List<IntPoint>>> outers)
        {
            // Created lazily, so SkirtLoops of zero or less returns null.
            IModelSkirt skirt = null;

            // With brim, the skirt clears the estimated brim width (BrimEWUM × BrimLoops plus the
            // brim gap) before its own distance; without brim only SkirtDistanceUM is used.
            var currentZUM = sessionSet.Profile.GenerateBrim
                ? sessionSet.Profile.BrimEWUM * sessionSet.Profile.BrimLoops +
                  sessionSet.Profile.BrimDistanceToPart.ToUM() + sessionSet.Profile.SkirtDistanceUM
                : sessionSet.Profile.SkirtDistanceUM;

            {
                // Adding half the skirt width places the line centre at the intended distance. For
                // example, without brim, SkirtDistanceUM 3000 and SkirtEWUM 400 give a first
                // offset of 3200.
                var lineOffset = sessionSet.Profile.SkirtEWUM / 2;
                currentZUM += lineOffset;

                for (var skirtIndex = 0; skirtIndex < sessionSet.Profile.SkirtLoops; skirtIndex++)
                {
                    skirt ??= createSkirt();
                    List<List<Segment>> loops = new List<List<Segment>>();
                    {
                        List<List<List<IntPoint>>> localOuters = new List<List<List<IntPoint>>>();
                        {
                            foreach (List<List<IntPoint>> outer in outers)
                            {
                                // Each outer is offset separately and the results are united, so
                                // skirts of nearby parts merge into one ring.
                                List<List<List<IntPoint>>> offsetted = PolygonHelper.ProcessIntoSeparateIsland(PolygonHelper.OffsetRound(outer, currentZUM, 10, false));
                                localOuters = PolygonHelper.UnionPoly(localOuters, offsetted, false);
                            }



                            // Later rings are offset from the previous ring by one skirt width
                            // each.
                            currentZUM = sessionSet.Profile.SkirtEWUM;
                            outers = localOuters;

                            foreach (List<List<IntPoint>> t in localOuters)
                            {
                                // Only the first contour of each island becomes a skirt loop;
                                // holes are ignored.
                                loops.Add(PolygonHelper.PointsToSegments(t.FirstOrDefault(), true, 1));
                            }
                        }
                        skirt.SkirtLoops.Add(loops);
                    }
                }
                return skirt;
            }
        }

        /// <summary>
        /// Result of CreateSIA: the computed areas together with the macro layer index they belong
        /// to.
        /// </summary>
        public struct SIAAreasByMacroLayersFP
        {
            public SlicedModel.SIAreas SIA { get; set; }

            public int MacroLayerIndex { get; set; }
        }
    }
}
