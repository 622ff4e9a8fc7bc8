/*
 * Turns each island of a layer into continuous fibre polygons plus loose straight segments, for
 * solid, rhombic, isogrid, anisogrid and tetragrid patterns. Every pattern first offsets the
 * island by InfillExtendsIntoPerimeters and hatches it with parallel lines, the grid patterns
 * doing so in two or three passes through CreateHatches where each pass hatches only the area the
 * previous pass left free. The lines of a pass are chained into InfillNode objects by
 * GetInfillNodes, linked by connections, and split at shared end lines by SplitNodeEnds. From
 * there, FindPaths enumerates every route starting at a tail node, and the heaviest disjoint set
 * of long-enough routes becomes PolygonFiber polygons, each ending in a tail that runs along the
 * contour. Lines left out of the chosen routes come back as segments: plastic hatch lines for
 * solid infill, or pairs of parallel substitution lines for the grid patterns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.PolygonOptimizer;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Holds no state besides the shared helper, so one instance can serve many islands and layers
    /// as long as calls are not interleaved on the same node lists.
    /// </summary>
    public class InfillHelperFiber
    {
        /// <summary>
        /// Tags each segment of a built polygon: LINE for a hatch line that belongs to a node,
        /// TRAVEL for the connecting segments between two lines of a node or between two nodes;
        /// CreateHatches reserves a band around the TRAVEL parts only.
        /// </summary>
        public enum SegmentType
        {
            LINE,
            TRAVEL
        }

        /// <summary>
        /// Does the line generation, orientation, sorting into levels, prolonging to the contour
        /// and transition search that every method here relies on.
        /// </summary>
        private readonly InfillHelperUtil infillHelperUtil;

        /// <summary>
        /// Leaves infillHelperUtil null; only a derived type can call it, and the virtual
        /// island-list methods can be overridden there.
        /// </summary>
        protected InfillHelperFiber()
        {
        }

        public InfillHelperFiber(InfillHelperUtil infillHelperUtil)
        {
            this.infillHelperUtil = infillHelperUtil;
        }

        /// <summary>
        /// Runs the single-island overload per island and concatenates the results; a null or empty
        /// list from an island is skipped, so the returned lists are never null, though they may be
        /// empty.
        /// </summary>
        public virtual (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetSolidInfill(
            List<List<List<IntPoint>>> islands, in SolidFiberInfillData solidFiberFiberData, int macroLayerNumber)
        {
            var polygonFibers = new List<PolygonFiber>();
            var segmentFibers = new List<Segment>();

            foreach (var island in islands)
            {
                var (fibers, segments) = GetSolidInfill(island, in solidFiberFiberData, macroLayerNumber);
                if (fibers != null)
                {
                    if (fibers.Any())
                    {
                        polygonFibers.AddRange(fibers);
                    }
                }

                if (segments != null)
                {
                    if (segments.Any())
                    {
                        segmentFibers.AddRange(segments);
                    }
                }
            }

            return ( polygonFibers, segmentFibers );
        }

        /// <summary>
        /// Returns (null, null) when the offset island is empty and (null, shortSegments) when no
        /// line is long enough to form a level; otherwise fibres plus plastic hatch segments.
        /// </summary>
        public (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetSolidInfill(
            List<List<IntPoint>> island, in SolidFiberInfillData solidFiberFiberData, int macroLayerNumber)
        {
            // A positive InfillExtendsIntoPerimeters grows the island into the walls before
            // hatching; all later clipping, prolonging and tails use this offset contour set, not
            // the raw island.
            var perimeters = PolygonHelper.OffsetRound(island, solidFiberFiberData.FiberInfillData.InfillExtendsIntoPerimeters);
            // Taken from the macro layer so successive macro layers can cycle through the
            // configured angles; the same angle is reused for the plastic hatch below.
            var angle = GetCurrentAngleForSolid(in solidFiberFiberData, macroLayerNumber);

            if (perimeters == null || perimeters.Count == 0) return ( null, null );

            // One segment list per contour, in the same order as perimeters, because GetTail and
            // the prolonging steps index contours this way.
            var perimeterSegments = new List<List<Segment>>();
            foreach (var perimeter in perimeters)
            {
                perimeterSegments.Add(PolygonHelper.PointsToSegments(perimeter));
            }

            // Line spacing equals EWUM, so solid fibre lines lie side by side; only the first
            // segment of each list returned by GetLineInfill is kept.
            var segmentLevels = infillHelperUtil.GetLineInfill(perimeters, solidFiberFiberData.FiberInfillData.EWUM, angle: angle)
                .Select(segmentList => segmentList.First()).ToList();

            // Orients the lines in place before they are split and sorted; the START and END flags
            // stored in nodes and paths refer to these orientations.
            infillHelperUtil.OrientLines(segmentLevels);

            var minSegmentLengthUM = solidFiberFiberData.FiberInfillData.MinSegmentLengthUM;
            // A line exactly MinSegmentLengthUM long counts as short: with a minimum of 2000, a
            // 2000 line is prolonged to the contour here and never enters a node, while a 2001
            // line goes to the long list.
            var shortSegments = segmentLevels.Where(segment => segment.LengthUM <= minSegmentLengthUM).ToList();
            infillHelperUtil.ProlongSegments(ref shortSegments, perimeterSegments);
            var longSegments = segmentLevels.Where(segment => segment.LengthUM > minSegmentLengthUM).ToList();

            // Groups the long lines into levels, neighbouring rows one EWUM apart; GetInfillNodes
            // links lines only between consecutive levels.
            var intersectionSegmentsLevels = infillHelperUtil.SortLines(longSegments, solidFiberFiberData.FiberInfillData.EWUM);
            // Without levels no fibre can be built, so the prolonged short lines are all that is
            // returned, as fibre-free segments.
            if (!intersectionSegmentsLevels.Any()) return ( null, shortSegments );

            // A transition between two lines may be at most six line widths long; with EWUM 400
            // that is 2400.
            var maxTransitionLength = solidFiberFiberData.FiberInfillData.EWUM * 6;
            var nodes = GetInfillNodes(intersectionSegmentsLevels, perimeterSegments, maxTransitionLength);

            // paths holds the chosen routes; segmentsForAllPaths holds every line of nodes left
            // out of them, and these become the plastic areas below.
            var (paths, segmentsForAllPaths) =
                GetPathsAndSubstitutions(nodes, solidFiberFiberData.FiberInfillData.MinPathLengthUM,
                    solidFiberFiberData.FiberInfillData.EWUM);

            var fibers = new List<PolygonFiber>();
            foreach (var path in paths)
            {
                // Each route becomes a chain of LINE and TRAVEL segments; an empty chain yields no
                // fibre.
                var polygonFromPath = GetPolygonForPath(path);
                if (polygonFromPath.Any())
                {
                    var path2 = polygonFromPath.Select(tuple => tuple.Item1).ToList();
                    var lastSegmentOfPolygon = path2.Last();
                    var tail =  GetTail(perimeters, lastSegmentOfPolygon);
                    //это критично, т.к. ластовый сегмент в пути должен быть обязательно сохранен, 
                    //а если какой-то из сегментов был разбит, то это может быть не он
                    fibers.Add(new PolygonFiber(path2, tail));  
                }
            }

            // Leftover lines are stretched to the contour before the short ones are appended, so
            // both groups reach the walls when they are widened.
            infillHelperUtil.ProlongSegments(ref segmentsForAllPaths, perimeterSegments);
            segmentsForAllPaths.AddRange(shortSegments);

            // Widens each leftover line into a band of half a line width plus 20 per side; with
            // EWUM 400 each side grows by 220.
            var offsetPerimeters = PolygonHelper.OffsetOpenSegments(segmentsForAllPaths,
                solidFiberFiberData.FiberInfillData.EWUM / 2 + 20);
            var plasticSegments = new List<Segment>();

            foreach (var perimeterForPlastic in offsetPerimeters)
            {
                // Re-hatches each band at the plastic line spacing and the same angle as the fibre
                // lines, so the plastic lines run parallel to the fibres they replace.
                var segmentLevelsForPlastic = infillHelperUtil.GetLineInfill(perimeterForPlastic,
                        solidFiberFiberData.FiberInfillData.PlasticEWUM, angle: angle)
                    .Select(segmentList => segmentList.First()).ToList();

                if (segmentLevelsForPlastic.Any())
                {
                    // Clips the plastic lines to the offset island, since a widened band can stick
                    // out past the contour.
                    var segmentLevelsForPlasticInIslands = PolygonHelper.Intersect(segmentLevelsForPlastic, perimeters);
                    plasticSegments.AddRange(segmentLevelsForPlasticInIslands);
                }
            }

            return ( fibers, plasticSegments );
        }

        /// <summary>
        /// Picks Angles[macroLayerNumber % Count]: with angles 0, 45, 90 and layer 4, 4 % 3 = 1
        /// gives 45. A null or empty list gives 0, and so does a negative layer number, because C#
        /// keeps the sign of the remainder (-1 % 3 = -1) and no index matches.
        /// </summary>
        public int GetCurrentAngleForSolid(in SolidFiberInfillData solidFiberData, int macroLayerNumber)
        {
            if (solidFiberData.Angles != null && solidFiberData.Angles.Count > 0)
            {
                var cnt = macroLayerNumber % solidFiberData.Angles.Count;
                int i = 0;
                while (true)
                {
                    if (i == cnt)
                    {
                        return solidFiberData.Angles[i];
                    }

                    if (++i >= solidFiberData.Angles.Count)
                    {
                        break;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Same per-island aggregation as the solid variant: null or empty results are skipped and
        /// the returned lists are never null.
        /// </summary>
        public virtual (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetRombicInfill(
            List<List<List<IntPoint>>> islands,
            in RombicGridInfillData rombicGridInfillData)
        {
            var polygonFibers = new List<PolygonFiber>();
            var segmentFibers = new List<Segment>();

            foreach (var island in islands)
            {
                var (fibers, segments) = GetRombicInfill(island, in rombicGridInfillData);

                if (fibers != null)
                {
                    if (fibers.Any())
                    {
                        polygonFibers.AddRange(fibers);
                    }
                }

                if (segments != null)
                {
                    if (segments.Any())
                    {
                        segmentFibers.AddRange(segments);
                    }
                }
            }

            return ( polygonFibers, segmentFibers );
        }

        public (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetRombicInfill(
            List<List<IntPoint>> island,
            in RombicGridInfillData rombicGridInfillData)
        { 
            // OffsetRound's result is wrapped as the only element, so the check below covers both
            // a null and an empty offset result.
            var perimeters = new List<List<List<IntPoint>>>
            {
                PolygonHelper.OffsetRound(island,
                    rombicGridInfillData.FiberInfillData.InfillExtendsIntoPerimeters)
            };

            if (perimeters is null || perimeters.Count == 0 ||
                perimeters.First() is null || perimeters.First().Count == 0)
            {
                return ( null, null );
            }

            var linesFibers = new List<PolygonFiber>();
            var lines = new List<Segment>();
            // Rib spacing scales with line width and inversely with Density, doubled for the two
            // crossing rib families; with EWUM 400 and Density 20 this is 400*100/20*2 = 4000.
            var offsetBetweenRib =
                rombicGridInfillData.FiberInfillData.EWUM * 100 / rombicGridInfillData.Density * 2;
            var hatches = new List<List<List<IntPoint>>>();

            foreach (var perimeter in perimeters)
            {
                // First pass at FirstRibAngle; its newPerimeters are the parts of the island not
                // covered by the first pass's travel moves, and only these are crossed by the
                // second ribs.
                var firstHatches = CreateHatches(
                    rombicGridInfillData.FirstRibAngle, perimeter,
                    rombicGridInfillData.FiberInfillData, offsetBetweenRib);


                if (firstHatches.polygonFibers != null && firstHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(firstHatches.polygonFibers);
                }

                if (firstHatches.segmentFibers != null && firstHatches.segmentFibers.Any())
                {
                    lines.AddRange(firstHatches.segmentFibers);
                }

                hatches.AddRange(firstHatches.newPerimeters);
            }

            foreach (var hatch in hatches)
            {
                // Second pass at SecondRibAngle, one call per remaining area; its leftover areas
                // are not used further.
                var secondHatches = CreateHatches(
                    rombicGridInfillData.SecondRibAngle, hatch,
                    rombicGridInfillData.FiberInfillData, offsetBetweenRib);

                if (secondHatches.polygonFibers != null && secondHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(secondHatches.polygonFibers);
                }

                if (secondHatches.segmentFibers != null && secondHatches.segmentFibers.Any())
                {
                    lines.AddRange(secondHatches.segmentFibers);
                }
            }

            return ( linesFibers, lines );
        }

        /// <summary>
        /// Same per-island aggregation as the solid variant.
        /// </summary>
        public virtual (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetIsogridInfill(
            List<List<List<IntPoint>>> islands, in IsogridFiberInfillData isogridFiberInfillData)
        {
            var polygonFibers = new List<PolygonFiber>();
            var segmentFibers = new List<Segment>();

            foreach (var island in islands)
            {
                var (fibers, segments) = GetIsogridInfill(island, in isogridFiberInfillData);

                if (fibers != null)
                {
                    if (fibers.Any())
                    {
                        polygonFibers.AddRange(fibers);
                    }
                }

                if (segments != null)
                {
                    if (segments.Any())
                    {
                        segmentFibers.AddRange(segments);
                    }
                }
            }

            return ( polygonFibers, segmentFibers );
        }

        public (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetIsogridInfill(
            List<List<IntPoint>> island, in IsogridFiberInfillData isogridFiberInfillData)
        {
            var perimeters = new List<List<List<IntPoint>>>
            {
                PolygonHelper.OffsetRound(island,
                    isogridFiberInfillData.FiberInfillData.InfillExtendsIntoPerimeters)
            };

            if (perimeters is null || perimeters.Count == 0 ||
                perimeters.First() is null || perimeters.First().Count == 0)
            {
                return ( null, null );
            }

            var linesFibers = new List<PolygonFiber>();
            var lines = new List<Segment>();
            // Three rib families share the island here, so the spacing is tripled; with EWUM 400
            // and Density 20 this is 400*100/20*3 = 6000.
            var offsetBetweenRib =
                isogridFiberInfillData.FiberInfillData.EWUM * 100 / isogridFiberInfillData.Density * 3;

            // The three angles are orientation +30, +150 and +90 degrees, each a further 60
            // degrees round, which gives a triangular grid; RecalculateAngle brings each sum back
            // into the helper's angle range.
            var angle1 = isogridFiberInfillData.OrientationAngle + 30;
            angle1 = InfillHelperUtil.RecalculateAngle(angle1);
            var hatches = new List<List<List<IntPoint>>>();

            foreach (var perimeter in perimeters)
            {
                // Each pass hatches only the areas the previous pass left free, so later families
                // are laid around the fibres already placed instead of across them.
                var firstHatches =
                    CreateHatches(angle1, perimeter,
                        isogridFiberInfillData.FiberInfillData, offsetBetweenRib);

                if (firstHatches.polygonFibers != null && firstHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(firstHatches.polygonFibers);
                }

                if (firstHatches.segmentFibers != null && firstHatches.segmentFibers.Any())
                {
                    lines.AddRange(firstHatches.segmentFibers);
                }

                if (firstHatches.newPerimeters != null && firstHatches.newPerimeters.Any())
                {
                    hatches.AddRange(firstHatches.newPerimeters);
                }
            }

            var angle2 = isogridFiberInfillData.OrientationAngle + 150;
            angle2 = InfillHelperUtil.RecalculateAngle(angle2);
            var secondHatches = new List<List<List<IntPoint>>>();

            foreach (var hatch in hatches)
            {
                var secondFirstHatches = CreateHatches(
                    angle2, hatch,
                    isogridFiberInfillData.FiberInfillData, offsetBetweenRib);

                if (secondFirstHatches.polygonFibers != null && secondFirstHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(secondFirstHatches.polygonFibers);
                }

                if (secondFirstHatches.segmentFibers != null && secondFirstHatches.segmentFibers.Any())
                {
                    lines.AddRange(secondFirstHatches.segmentFibers);
                }

                if (secondFirstHatches.newPerimeters != null && secondFirstHatches.newPerimeters.Any())
                {
                    secondHatches.AddRange(secondFirstHatches.newPerimeters);
                }
            }

            var angle3 = isogridFiberInfillData.OrientationAngle + 90;
            angle3 = InfillHelperUtil.RecalculateAngle(angle3);
            // The third family keeps 1.5 line widths from the walls of its areas; the cast
            // truncates, so EWUM 401 gives 601.
            var offsetFromWalls = (int) (1.5 * isogridFiberInfillData.FiberInfillData.EWUM);
            foreach (var hatch in secondHatches)
            {
                // The third pass gets offsetFromWalls as its offset argument; its leftover areas
                // are discarded.
                var thirdHatches = CreateHatches(
                    angle3, hatch,
                    isogridFiberInfillData.FiberInfillData, offsetBetweenRib, offsetFromWalls);

                if (thirdHatches.polygonFibers != null && thirdHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(thirdHatches.polygonFibers);
                }

                if (thirdHatches.segmentFibers != null && thirdHatches.segmentFibers.Any())
                {
                    lines.AddRange(thirdHatches.segmentFibers);
                }
            }

            return ( linesFibers, lines );
        }

        /// <summary>
        /// Same per-island aggregation as the solid variant.
        /// </summary>
        public virtual (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetAnisogridInfill(
            List<List<List<IntPoint>>> islands, in AnisogridFiberInfillData anisogridFiberInfillData)
        {
            var polygonFibers = new List<PolygonFiber>();
            var segmentFibers = new List<Segment>();

            foreach (var island in islands)
            {
                var (fibers, segments) = GetAnisogridInfill(island, in anisogridFiberInfillData);

                if (fibers != null)
                {
                    if (fibers.Any())
                    {
                        polygonFibers.AddRange(fibers);
                    }
                }

                if (segments != null)
                {
                    if (segments.Any())
                    {
                        segmentFibers.AddRange(segments);
                    }
                }
            }

            return ( polygonFibers, segmentFibers );
        }

        public (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetAnisogridInfill(
            List<List<IntPoint>> island, in AnisogridFiberInfillData anisogridFiberInfillData)
        {
            // Half of the angle between the two main rib families, in radians; 60 degrees gives
            // pi/6.
            var halfAngle = anisogridFiberInfillData.AngleBetweenMainRibs * Math.PI / 180 / 2;

            var perimeters = new List<List<List<IntPoint>>>
            {
                PolygonHelper.OffsetRound(island,
                    anisogridFiberInfillData.FiberInfillData.InfillExtendsIntoPerimeters)
            };

            if (perimeters is null || perimeters.Count == 0 ||
                perimeters.First() is null || perimeters.First().Count == 0)
            {
                return ( null, null );
            }

            var linesFibers = new List<PolygonFiber>();
            var lines = new List<Segment>();
            // Spacing grows with 1 + sin(halfAngle) and shrinks with Density; with EWUM 400,
            // Density 20 and 60 degrees between ribs: 2*400*100*1.5/20 = 6000.
            var offsetBetweenRib =
                (int) Math.Round(2 * anisogridFiberInfillData.FiberInfillData.EWUM *
                                 100 * (1 + Math.Sin(halfAngle)) /
                                 anisogridFiberInfillData.Density);

            // Spacing for the third family, measured along it, set by where the two main families
            // cross; with the numbers above, 6000 / (2*0.5) = 6000.
            var offsetBetweenRibsAtAngle =
                (int) Math.Round(offsetBetweenRib / (2 * Math.Sin(halfAngle)));

            // The two main families sit symmetrically at orientation plus and minus half the angle
            // between them.
            var angle1 = anisogridFiberInfillData.OrientationAngle + anisogridFiberInfillData.AngleBetweenMainRibs / 2d;
            angle1 = InfillHelperUtil.RecalculateAngle(angle1);
            var hatches = new List<List<List<IntPoint>>>();

            foreach (var perimeter in perimeters)
            {
                var firstHatches =
                    CreateHatches(angle1, perimeter,
                        anisogridFiberInfillData.FiberInfillData, offsetBetweenRib);

                if (firstHatches.polygonFibers != null && firstHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(firstHatches.polygonFibers);
                }

                if (firstHatches.segmentFibers != null && firstHatches.segmentFibers.Any())
                {
                    lines.AddRange(firstHatches.segmentFibers);
                }

                if (firstHatches.newPerimeters != null && firstHatches.newPerimeters.Any())
                {
                    hatches.AddRange(firstHatches.newPerimeters);
                }
            }

            // The second family is the mirror image of the first about OrientationAngle.
            var angle2 = anisogridFiberInfillData.OrientationAngle - anisogridFiberInfillData.AngleBetweenMainRibs / 2d;
            angle2 = InfillHelperUtil.RecalculateAngle(angle2);

            var hatches2 = new List<List<List<IntPoint>>>();
            foreach (var hatch in hatches)
            {
                var secondHatches =
                    CreateHatches(angle2, hatch,
                        anisogridFiberInfillData.FiberInfillData, offsetBetweenRib);

                if (secondHatches.polygonFibers != null && secondHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(secondHatches.polygonFibers);
                }

                if (secondHatches.segmentFibers != null && secondHatches.segmentFibers.Any())
                {
                    lines.AddRange(secondHatches.segmentFibers);
                }

                if (secondHatches.newPerimeters != null && secondHatches.newPerimeters.Any())
                {
                    hatches2.AddRange(secondHatches.newPerimeters);
                }
            }

            // The third family runs across OrientationAngle at +90 degrees.
            var angle3 = anisogridFiberInfillData.OrientationAngle + 90;
            angle3 = InfillHelperUtil.RecalculateAngle(angle3);


            var offsetFromWalls = 0;
            // Near the apex the wall clearance depends only on line width and rib angle: at 60
            // degrees the scale is 1/0.5 + 1 = 3, so EWUM 400 gives 200*3 = 600. Elsewhere it is
            // half the third-family spacing, 3000 with the numbers above.
            if (anisogridFiberInfillData.IsNearApex)
            {
                var scaleFactor = 1 / Math.Sin(halfAngle) + 1;
                offsetFromWalls = (int) (anisogridFiberInfillData.FiberInfillData.EWUM / 2d * scaleFactor);
            }
            else
            {
                offsetFromWalls = offsetBetweenRibsAtAngle / 2;
            }

            // The third pass uses offsetBetweenRibsAtAngle, not offsetBetweenRib, as its spacing.
            foreach (var hatch in hatches2)
            {
                var thirdHatches = CreateHatches(
                    angle3, hatch,
                    anisogridFiberInfillData.FiberInfillData, offsetBetweenRibsAtAngle, offsetFromWalls);

                if (thirdHatches.polygonFibers != null && thirdHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(thirdHatches.polygonFibers);
                }

                if (thirdHatches.segmentFibers != null && thirdHatches.segmentFibers.Any())
                {
                    lines.AddRange(thirdHatches.segmentFibers);
                }
            }

            return ( linesFibers, lines );
        }

        /// <summary>
        /// Same per-island aggregation as the solid variant, with currentHeight forwarded to every
        /// island.
        /// </summary>
        public virtual (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetTetragridInfill(
            List<List<List<IntPoint>>> islands, in TetragridFiberInfillData tetragridFiberInfillData,
            long currentHeight)
        {
            var polygonFibers = new List<PolygonFiber>();
            var segmentFibers = new List<Segment>();

            foreach (var island in islands)
            {
                var (fibers, segments) = GetTetragridInfill(island, in tetragridFiberInfillData, currentHeight);

                if (fibers != null)
                {
                    if (fibers.Any())
                    {
                        polygonFibers.AddRange(fibers);
                    }
                }

                if (segments != null)
                {
                    if (segments.Any())
                    {
                        segmentFibers.AddRange(segments);
                    }
                }
            }

            return ( polygonFibers, segmentFibers );
        }

        public (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers) GetTetragridInfill(
            List<List<IntPoint>> island, in TetragridFiberInfillData tetragridFiberInfillData,
            long currentHeight)
        {
            // Spacing formulas match the anisogrid variant; the difference is a height-dependent
            // shift applied to all three families.
            var halfAngle = tetragridFiberInfillData.AngleBetweenMainRibs * Math.PI / 180 / 2;

            var perimeters = new List<List<List<IntPoint>>>
            {
                PolygonHelper.OffsetRound(island,
                    tetragridFiberInfillData.FiberInfillData.InfillExtendsIntoPerimeters)
            };

            if (perimeters is null || perimeters.Count == 0 ||
                perimeters.First() is null || perimeters.First().Count == 0)
            {
                return ( null, null );
            }

            var linesFibers = new List<PolygonFiber>();
            var lines = new List<Segment>();
            var offsetBetweenRib =
                (int) Math.Round(2 * tetragridFiberInfillData.FiberInfillData.EWUM *
                                 100 * (1 + Math.Sin(halfAngle)) /
                                 tetragridFiberInfillData.Density);

            var offsetBetweenRibsAtAngle =
                (int) Math.Round(offsetBetweenRib / (2 * Math.Sin(halfAngle)));

            var angle1 = tetragridFiberInfillData.OrientationAngle + tetragridFiberInfillData.AngleBetweenMainRibs / 2d;
            angle1 = InfillHelperUtil.RecalculateAngle(angle1);
            var hatches = new List<List<List<IntPoint>>>();

            var angle2 = tetragridFiberInfillData.OrientationAngle - tetragridFiberInfillData.AngleBetweenMainRibs / 2d;
            angle2 = InfillHelperUtil.RecalculateAngle(angle2);

            var hatches2 = new List<List<List<IntPoint>>>();

            var angle3 = tetragridFiberInfillData.OrientationAngle + 90;
            angle3 = InfillHelperUtil.RecalculateAngle(angle3);

            // Always the apex clearance here: with 60 degrees between ribs and EWUM 400, 200 *
            // (1/0.5 + 1) = 600.
            var offsetFromWalls = (int) (tetragridFiberInfillData.FiberInfillData.EWUM / 2d *
                                         (1 / Math.Sin(halfAngle) + 1));

            var firstSquareParameter = tetragridFiberInfillData.SideAngle;
            // Distance left between a rib and the wall clearance; with the numbers above, 6000 -
            // 600 = 5400.
            var ribDistance = offsetBetweenRibsAtAngle - offsetFromWalls;
            // Shift for this height, in layer-plane units, computed once and shared by all three
            // passes so their lines stay consistent with each other.
            var firstTetragridOffset = GetTetragridOffset(firstSquareParameter, ribDistance,
                halfAngle, currentHeight,
                (int) (tetragridFiberInfillData.FiberInfillData.EWUM / 2));

            foreach (var perimeter in perimeters)
            {
                // The first family is shifted by -firstTetragridOffset and the second by
                // +firstTetragridOffset, so their crossing points move as the height changes.
                var firstHatches =
                    CreateHatches(angle1, perimeter,
                        tetragridFiberInfillData.FiberInfillData, offsetBetweenRib, -firstTetragridOffset);

                if (firstHatches.polygonFibers != null && firstHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(firstHatches.polygonFibers);
                }

                if (firstHatches.segmentFibers != null && firstHatches.segmentFibers.Any())
                {
                    lines.AddRange(firstHatches.segmentFibers);
                }

                if (firstHatches.newPerimeters != null && firstHatches.newPerimeters.Any())
                {
                    hatches.AddRange(firstHatches.newPerimeters);
                }
            }

            foreach (var hatch in hatches)
            {
                var secondHatches =
                    CreateHatches(angle2, hatch,
                        tetragridFiberInfillData.FiberInfillData, offsetBetweenRib, firstTetragridOffset);

                if (secondHatches.polygonFibers != null && secondHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(secondHatches.polygonFibers);
                }

                if (secondHatches.segmentFibers != null && secondHatches.segmentFibers.Any())
                {
                    lines.AddRange(secondHatches.segmentFibers);
                }

                if (secondHatches.newPerimeters != null && secondHatches.newPerimeters.Any())
                {
                    hatches2.AddRange(secondHatches.newPerimeters);
                }
            }

            foreach (var hatch in hatches2)
            {
                // The third pass receives the wall clearance as offset and the tetragrid shift as
                // ofsz; both are passed on to GetInfillPaths.
                var thirdHatches =
                    CreateHatches(angle3, hatch,
                        tetragridFiberInfillData.FiberInfillData, offsetBetweenRibsAtAngle, offsetFromWalls,
                        firstTetragridOffset);

                if (thirdHatches.polygonFibers != null && thirdHatches.polygonFibers.Any())
                {
                    linesFibers.AddRange(thirdHatches.polygonFibers);
                }

                if (thirdHatches.segmentFibers != null && thirdHatches.segmentFibers.Any())
                {
                    lines.AddRange(thirdHatches.segmentFibers);
                }
            }

            return ( linesFibers, lines );
        }

        /// <summary>
        /// Converts the height into a lateral shift that follows a triangle wave: the shift rises
        /// over one period of height and falls over the next. Example with ribDistance 5400,
        /// halfAngle 30 degrees, halfLineWidth 200 and sideAngle 45: hypotenuse 6235.4, times cos
        /// 60 = 3117.7, times tan 30 = 1800, minus 200 = 1600, times tan 45 = period 1600. Height
        /// 2000 gives count 1 (odd), remainder 1600 - 400 = 1200, shift 1200; height 3500 gives
        /// count 2, remainder 300, shift 300.
        /// </summary>
        private int GetTetragridOffset(int sideAngle, int ribDistance, double halfAngle, long height, int halfLineWidth)
        {
            var hypotenuse = ribDistance / Math.Cos(halfAngle);
            var complementAngle = Math.PI / 2 - halfAngle;
            var period = (hypotenuse * Math.Cos(complementAngle) * Math.Tan(complementAngle / 2) - halfLineWidth) *
                         Math.Tan(sideAngle * Math.PI / 180);
            // The cast truncates toward zero, so the count is the number of complete periods below
            // this height.
            var periodCount = (int) (height / period);
            double remainder;
            // Even periods count upward from 0 and odd periods count back down from period, so the
            // shift is continuous between periods.
            if (periodCount % 2 == 0)
            {
                remainder = height - periodCount * period;
            }
            else
            {
                remainder = period - (height - periodCount * period);
            }

            // Dividing by tan(sideAngle) turns the vertical remainder into a horizontal distance;
            // with 45 degrees the two are equal.
            return (int) (remainder / Math.Tan(sideAngle * Math.PI / 180));
        }

        /// <summary>
        /// One hatch pass over an area: returns the fibres it builds, substitution segments for the
        /// lines it could not use, and the areas left free for the next pass. When no line is long
        /// enough for a level, the area is returned unchanged as the only leftover area.
        /// </summary>
        private (List<PolygonFiber> polygonFibers, List<Segment> segmentFibers,
            List<List<List<IntPoint>>> newPerimeters) CreateHatches(
                double angle, List<List<IntPoint>> island, in FiberInfillData fiberInfillData2, int offsetBetweenRibs,
                int offset = 0, long ofsz = 0L)
        {
            // offsetBetweenRibs is the line spacing; offset and ofsz are passed through unchanged,
            // shifting the lines for the wall clearance and the tetragrid pattern.
            var segmentLevels = infillHelperUtil
                .GetInfillPaths(island, offsetBetweenRibs, angle,
                    0, fiberInfillData2.EWUM, offset, ofsz);

            infillHelperUtil.OrientLines(segmentLevels);

            var perimeterSegments = island.Select(x => PolygonHelper.PointsToSegments(x)).ToList();

            // Same split as in the solid variant: lines up to MinSegmentLengthUM are prolonged to
            // the contour and kept out of the nodes.
            var minSegmentLengthUM = fiberInfillData2.MinSegmentLengthUM;
            var shortSegments = segmentLevels.Where(segment =>
                segment.LengthUM <= minSegmentLengthUM).ToList();

            infillHelperUtil.ProlongSegments(ref shortSegments, perimeterSegments);

            var longSegments = segmentLevels
                .Where(segment =>
                    segment.LengthUM > minSegmentLengthUM).ToList();
            // Levels are sorted with the rib spacing, which is much wider than in solid infill.
            var intersectionSegmentsLevels = infillHelperUtil.SortLines(longSegments, offsetBetweenRibs);
            if (!intersectionSegmentsLevels.Any())
            {
                var substitutions = new List<Segment>();
                // Only lines at least 1000 long get substitutions, and each substitute must itself
                // be longer than 1000 after prolonging; this also keeps GetSubstitutionPair away
                // from zero-length lines.
                foreach (var shortSegment in shortSegments)
                {
                    if (shortSegment.LengthUM >= 1000)
                    {
                        var substOutsideOfIsland = GetSubstitutionPair(shortSegment, perimeterSegments,
                            fiberInfillData2.PlasticEWUM);

                        if (substOutsideOfIsland.Item1 != null)
                        {
                            if (substOutsideOfIsland.Item1.LengthUM > 1000)
                            {
                                substitutions.Add(substOutsideOfIsland.Item1);
                            }
                        }

                        if (substOutsideOfIsland.Item2 != null)
                        {
                            if (substOutsideOfIsland.Item2.LengthUM > 1000)
                            {
                                substitutions.Add(substOutsideOfIsland.Item2);
                            }
                        }
                    }
                }

                // No fibre was laid, so the whole area stays free for the next pass.
                return ( null, substitutions, new List<List<List<IntPoint>>>{ island } );
            }

            // Transitions may span up to 4.5 rib spacings; with a 4000 spacing that is 18000, cast
            // to int after the multiplication.
            var maxTransitionLength = (int) (offsetBetweenRibs * 4.5);

            var nodes = GetInfillNodes(intersectionSegmentsLevels, perimeterSegments, maxTransitionLength);

            var (paths, segmentsForAllPaths) =
                GetPathsAndSubstitutions(nodes, fiberInfillData2.MinPathLengthUM, offsetBetweenRibs);


            var fibers = new List<PolygonFiber>();

            // Collects only the TRAVEL parts of the chosen fibres; these are the parts that cross
            // the area between ribs and therefore block it for later passes.
            var segmentsForFill = new List<Segment>();

            foreach (var path in paths)
            {
                var polygonFromPath = GetPolygonForPath(path);
                if (polygonFromPath.Any())
                {
                    var segments = polygonFromPath
                        .Where(tuple => tuple.Item2 == SegmentType.TRAVEL).Select(tuple => tuple.Item1).ToList();
                    
                    segmentsForFill.AddRange(segments);


                    var path1 = polygonFromPath.Select(tuple => tuple.Item1).ToList();
                    var lastSegmentOfPolygon = path1.Last();
                    var tail = GetTail(island, lastSegmentOfPolygon);
                    //это критично, т.к. ластовый сегмент в пути должен быть обязательно сохранен, 
                    //а если какой-то из сегментов был разбит, то это может быть не он
                    fibers.Add(new PolygonFiber(path1, tail));
                }
            }

            // Each travel move is widened by a full line width plus 20 per side, and the area
            // minus these bands is what the next pass may hatch.
            var offsetPerimeters = PolygonHelper
                .OffsetOpenSegments(segmentsForFill, fiberInfillData2.EWUM + 20);
            var diff = PolygonHelper.Difference(island, offsetPerimeters);

            // Lines not used by any fibre are prolonged and merged with the short ones, then each
            // of them at least 1000 long is replaced by two parallel lines half a plastic line
            // width to either side.
            infillHelperUtil.ProlongSegments(ref segmentsForAllPaths, perimeterSegments);
            segmentsForAllPaths.AddRange(shortSegments);

            var plasticSegments = new List<Segment>();

            foreach (var shortSegment in segmentsForAllPaths)
            {
                if (shortSegment.LengthUM >= 1000)
                {
                    var substOutsideOfIsland = GetSubstitutionPair(shortSegment, perimeterSegments,
                        fiberInfillData2.PlasticEWUM);

                    if (substOutsideOfIsland.Item1 != null)
                    {
                        if (substOutsideOfIsland.Item1.LengthUM > 1000)
                        {
                            plasticSegments.Add(substOutsideOfIsland.Item1);
                        }
                    }

                    if (substOutsideOfIsland.Item2 != null)
                    {
                        if (substOutsideOfIsland.Item2.LengthUM > 1000)
                        {
                            plasticSegments.Add(substOutsideOfIsland.Item2);
                        }
                    }
                }
            }

           return ( fibers, plasticSegments, diff);
        }


        /// <summary>
        /// Starts a node with a single line and no connections.
        /// </summary>
        public InfillNode CreateNewNode(Segment segment)
        {
            var newNode = new InfillNode();
            newNode.AddLine(segment);
            return newNode;
        }

        /// <summary>
        /// True when any endpoint of any connection segment coincides exactly with any endpoint of
        /// a check line; GetInfillNodes uses it to reject a transition that runs into a third line.
        /// Empty lists give false.
        /// </summary>
        public bool HasAnotherLineIntersection(List<Segment> linesConnections, List<Segment> linesForCheck)
        {
            foreach (var line in linesForCheck)
            {
                foreach (var connectionLine in linesConnections)
                {
                    if (connectionLine.EndPoint.Equals(line.StartPoint) ||
                        connectionLine.StartPoint.Equals(line.StartPoint) ||
                        connectionLine.EndPoint.Equals(line.EndPoint) ||
                        connectionLine.StartPoint.Equals(line.EndPoint))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Chains lines level by level: every line of the first level starts its own node, and each
        /// later line is compared with every line of the level before it. A transition that touches
        /// another line is rejected; a line linked cleanly at both ends joins the previous line's
        /// node with inner connections, one linked at a single end gets its own node with a
        /// connection, and a line with no usable link starts a node alone. First() requires
        /// innerLinesLevels to hold at least one level.
        /// </summary>
        public List<InfillNode> GetInfillNodes(List<List<Segment>> segmentLevels, List<List<Segment>> island,
            int maxTransitionLength)
        {
            var currentNodes = new List<InfillNode>();
            var segmentNodeDictionary = new Dictionary<Segment, InfillNode>();

            // Splits the contour segments from the inner lines, which come back grouped into
            // levels; the contour segments are what transitions are routed along.
            var (outerLines, innerLinesLevels) =
                infillHelperUtil.SplitIslandWithInnerInfills(island, segmentLevels);

            foreach (var segment in innerLinesLevels.First())
            {
                var newNode = CreateNewNode(segment);
                currentNodes.Add(newNode);
                segmentNodeDictionary.Add(segment, newNode);
            }

            // Levels are processed in order, so every line of the previous level already has a
            // node in segmentNodeDictionary when it is looked up.
            for (int levelInd = 1; levelInd < innerLinesLevels.Count; ++levelInd)
            {
                var previousLevelLines = innerLinesLevels[levelInd - 1];
                for (var lineInd = 0; lineInd < innerLinesLevels[levelInd].Count; lineInd++)
                {
                    var line = innerLinesLevels[levelInd][lineInd];
                    var haveConnection = false;
                    InfillNode newInfillNode = null;
                    foreach (var previousLine in previousLevelLines)
                    {
                        // The first flag and segment list describe the transition at the START
                        // ends of the two lines, the second flag and list the one at their END
                        // ends.
                        var (areSegmentsIntersects, connectionSegmentsPrevLine, needParityCheck1, connectedSegmentToNode2) =
                            infillHelperUtil.GetTransitionBetweenSegments(previousLine, line, outerLines, maxTransitionLength);

                        if (!areSegmentsIntersects && !needParityCheck1)
                        {
                            continue;
                        }

                        // A transition is discarded if its segments touch an endpoint of any other
                        // line on either level, since it would cross that line.
                        var additional2Checks = false;
                        var additional1Checks = false;

                        if (areSegmentsIntersects)
                        {
                            additional2Checks =
                                HasAnotherLineIntersection(connectionSegmentsPrevLine,
                                    previousLevelLines.Except(new List<Segment> { previousLine }).ToList()) ||
                                HasAnotherLineIntersection(connectionSegmentsPrevLine,
                                    innerLinesLevels[levelInd].Except(new List<Segment> { line }).ToList());
                        }

                        if (needParityCheck1)
                        {
                            additional1Checks =
                                HasAnotherLineIntersection(connectedSegmentToNode2,
                                    previousLevelLines.Except(new List<Segment> { previousLine }).ToList()) ||
                                HasAnotherLineIntersection(connectedSegmentToNode2,
                                    innerLinesLevels[levelInd].Except(new List<Segment> { line }).ToList());
                        }

                        // Both ends link cleanly, so the line is added to the previous line's node
                        // with inner transitions at both ends, and the search for this line stops.
                        // A line that already has a node of its own is not linked to this one: it
                        // cannot join a second node, and a connection at each end would make a loop.
                        if (areSegmentsIntersects && needParityCheck1 && !additional2Checks && !additional1Checks)
                        {
                            if (newInfillNode != null)
                            {
                                continue;
                            }

                            segmentNodeDictionary[previousLine].AddLine(line);
                            segmentNodeDictionary[previousLine].AddInnerConnectionToStart(previousLine, line,
                                connectionSegmentsPrevLine);
                            segmentNodeDictionary[previousLine].AddInnerConnectionToEnd(previousLine, line,
                                connectedSegmentToNode2);
                            segmentNodeDictionary.Add(line, segmentNodeDictionary[previousLine]);
                            haveConnection = true;
                            break;
                        }

                        // From here at least one end failed the checks or has no transition, so
                        // the line can only be attached by an outer connection.
                        var hasStartConnection = areSegmentsIntersects && !additional2Checks;
                        var hasEndConnection = needParityCheck1 && !additional1Checks;

                        if (!hasStartConnection && !hasEndConnection)
                        {
                            continue;
                        }

                        // The line gets its own node on the first usable link only; further links
                        // from other previous lines attach to that same node. Dictionary.Add would
                        // throw if the line were registered twice.
                        if (newInfillNode is null)
                        {
                            newInfillNode = CreateNewNode(line);
                            currentNodes.Add(newInfillNode);
                            segmentNodeDictionary.Add(line, newInfillNode);
                        }

                        haveConnection = true;

                        if (hasStartConnection)
                        {
                            // Connections are stored on both nodes; the copy on the new node holds
                            // the segments flipped so each node reads its transition outward from
                            // its own line.
                            newInfillNode.AddConnection((StartFlag.START, line),
                                (StartFlag.START, previousLine, segmentNodeDictionary[previousLine]),
                                PolygonHelper.GetFlipped(connectionSegmentsPrevLine));

                            segmentNodeDictionary[previousLine].AddConnection((StartFlag.START, previousLine),
                                (StartFlag.START, line, newInfillNode), connectionSegmentsPrevLine);
                        }

                        if (hasEndConnection)
                        {
                            newInfillNode.AddConnection((StartFlag.END, line),
                                (StartFlag.END, previousLine, segmentNodeDictionary[previousLine]),
                                PolygonHelper.GetFlipped(connectedSegmentToNode2));

                            segmentNodeDictionary[previousLine].AddConnection((StartFlag.END, previousLine),
                                (StartFlag.END, line, newInfillNode), connectedSegmentToNode2);
                        }
                    }

                    // A line with no usable transition to the previous level starts a node with no
                    // connections; it can only be used later as a single-node combination.
                    if (!haveConnection)
                    {
                        var newNode = CreateNewNode(line);
                        segmentNodeDictionary.Add(line, newNode);
                        currentNodes.Add(newNode);
                    }
                }
            }

            return currentNodes;
        }

        /// <summary>
        /// Splits node ends, measures each node, enumerates every route from each tail node, keys
        /// the long-enough routes and their parts by the set of node indices they use, and keeps
        /// the disjoint set of sets with the greatest total length. Returns the routes of that set
        /// and the lines of every node outside it.
        /// </summary>
        public (List<List<PathNode>> pathsFirst, List<Segment> substitutions) GetPathsAndSubstitutions(
            List<InfillNode> nodes,
            int sufficientPathLength, int lineSpacing)
        {
            // Must run before numbering, because it inserts nodes into the list and shifts the
            // indices.
            SplitNodeEnds(ref nodes);
            foreach (var node in nodes)
            {
                node.LengthUM = node.Lines.Sum(segment => segment.LengthUM);
            }

            var nodeNumbers = new Dictionary<InfillNode, (int nodeNumber, int number)>();
            for (int i = 0; i < nodes.Count; ++i)
            {
                // Each node is keyed to its list index and the summed length of its lines;
                // combinations store these indices.
                nodeNumbers.Add(nodes[i], (i, nodes[i].Lines.Sum(segment => segment.LengthUM)));
            }

            // Routes start only at tails; a node without connections is reached only through a
            // single-node combination.
            var nodeTails = FindTails(nodes);

            var paths = new List<List<PathNode>>();
            foreach (var tail in nodeTails)
            {
                // PathNode is a struct, so the head is a fresh value whose null Enter segment
                // marks it as a route start in FindPaths.
                PathNode head = default;

                head.InfillNode = tail;

                paths.AddRange(FindPaths(null, head));
            }

            var combinationToPaths = CreateDictCombinationToPath(nodes, sufficientPathLength, lineSpacing, paths, nodeNumbers);

            // Sets with more nodes come first, and GetBestCombinations tries each set as the seed
            // of a greedy disjoint selection in this order.
            var sortedCombination = combinationToPaths.Keys.OrderByDescending(combination => combination.Count).ToList();

            var bestCombinations = GetBestCombinations(sortedCombination);
            var bestLongCombination = GetBestLongCombination(nodes, bestCombinations, nodeNumbers);
            var bestPaths = GetBestPaths(nodes, bestLongCombination, combinationToPaths);

            var linesNotEnoughLength = GetNotEnoughLengthLines(nodes, bestLongCombination);

            return ( bestPaths, linesNotEnoughLength );
        }

        /// <summary>
        /// Scores each candidate by the summed length of its nodes' lines, with no spacing added;
        /// the highest score wins, and on a tie the candidate with fewer combinations, that is
        /// fewer separate fibres, wins. An empty candidate list gives an empty result.
        /// </summary>
        public List<Combination> GetBestLongCombination(List<InfillNode> nodes,
            List<List<Combination>> bestCombinations, Dictionary<InfillNode, (int nodeNumber, int number)> nodeNumbers)
        {
            var longestCombination = new List<Combination>();
            // Starting at Int32.MinValue makes the first candidate always win the first
            // comparison.
            var maxDistance = Int32.MinValue;

            foreach (var combinations in bestCombinations)
            {
                var distance = 0;
                foreach (var combination in combinations)
                {
                    foreach (var nodeNumber in combination)
                    {
                        distance += nodeNumbers[nodes[nodeNumber]].number;
                    }
                }

                if (maxDistance > distance)
                {
                    continue;
                }

                if (maxDistance < distance)
                {
                    maxDistance = distance;
                    longestCombination = combinations;
                }
                else if (combinations.Count < longestCombination.Count)
                {
                    longestCombination = combinations;
                }
            }

            return longestCombination;
        }

        /// <summary>
        /// Maps each chosen combination back to a route. A route stored for a sub-combination
        /// belongs to the larger combination it came from, so only the stretch between the
        /// sub-combination's first and last nodes is copied.
        /// </summary>
        public List<List<PathNode>> GetBestPaths(List<InfillNode> nodes,
            List<Combination> bestLongCombination,
            Dictionary<Combination, (List<PathNode> items, bool)> combinationToPaths)
        {
            var pathsList = new List<List<PathNode>>();
            foreach (var combination in bestLongCombination)
            {
                var (paths, hasAdditionalPath) = combinationToPaths[combination];

                // The flag is false for complete routes and single-node entries, which are used as
                // stored.
                if (!hasAdditionalPath)
                {
                    pathsList.Add(paths);
                    continue;
                }

                // Finds the positions in the parent route of the nodes at the sub-combination's
                // two ends; the scan stops once both are found.
                var corners = new List<int>();
                for (var pathIdx = 0; pathIdx < paths.Count; ++pathIdx)
                {
                    var path = paths[pathIdx];
                    var startNode = nodes[combination.First()];
                    var endNode = nodes[combination.Last()];
                    if (path.InfillNode.Equals(startNode) ||
                        path.InfillNode.Equals(endNode))
                    {
                        corners.Add(pathIdx);
                    }

                    if (corners.Count == 2)
                    {
                        break;
                    }
                }

                corners = corners.OrderBy(corner => corner).ToList();

                var minCorner = corners.First();

                var path1 = new List<PathNode>();

                // Copies node, Enter and Exit only; IsIndifferent keeps its default in the copy.
                for (; minCorner <= corners.Last(); minCorner++)
                {
                    PathNode tempPathNode = default;
                    tempPathNode.InfillNode = paths[minCorner].InfillNode;
                    tempPathNode.Exit = paths[minCorner].Exit;
                    tempPathNode.Enter = paths[minCorner].Enter;

                    path1.Add(tempPathNode);
                }

                pathsList.Add(path1);
            }

            return pathsList;
        }

        /// <summary>
        /// Merges three sources: complete routes that are long enough, parts of those routes that
        /// are long enough and not yet present, and single nodes that are long enough alone. A
        /// single node is marked IsIndifferent so GetPolygonForPathNode can walk it from its first
        /// line without a known entry.
        /// </summary>
        public Dictionary<Combination, (List<PathNode> items, bool)> CreateDictCombinationToPath(

            List<InfillNode> nodes, int sufficientPathLength,
            int lineSpacing, List<List<PathNode>> allPaths,
            Dictionary<InfillNode, (int nodeNumber, int number)> nodeNumbers)
        {
            var dict = CreateDictCombinationToPath(sufficientPathLength, lineSpacing, allPaths, nodeNumbers);
            var additionalCombinations = CreateDictAdditionCombinationToPath(nodes, sufficientPathLength, dict);

            foreach (var kv in additionalCombinations)
            {
                dict.Add(kv.Key, kv.Value);
            }

            foreach (var node in nodes)
            {
                // Compares the line lengths alone; the spacing term used for complete routes is
                // not added here.
                if (nodeNumbers[node].number < sufficientPathLength)
                {
                    continue;
                }

                var combination = new Combination { nodeNumbers[node].nodeNumber };
                var tempList = new List<PathNode>
                {
                    new PathNode { InfillNode = node, IsIndifferent = true }
                };

                dict.Add(combination, (tempList, false));
            }

            return dict;
        }


        /// <summary>
        /// For each keyed combination, adds every part from GetParts that is long enough and not
        /// yet keyed, pointing at the parent's route with the flag set to true; when two parents
        /// share a part, the first one found keeps it.
        /// </summary>
        public Dictionary<Combination, (List<PathNode> items, bool)> CreateDictAdditionCombinationToPath(
            List<InfillNode> nodes, int sufficientPathLength, Dictionary<Combination, (List<PathNode> items, bool)> combinationToPaths)
        {
            var additionalCombinations = new Dictionary<Combination, (List<PathNode> items, bool)>();

            foreach (var combPath in combinationToPaths)
            {
                var subCombinations = combPath.Key.GetParts();
                foreach (var subComb in subCombinations)
                {
                    var subCombLength = 0;
                    foreach (var num in subComb)
                    {
                        // Uses the node's LengthUM, the sum of its line lengths, without any
                        // spacing allowance.
                        subCombLength += nodes[num].LengthUM;
                    }

                    if (subCombLength < sufficientPathLength)
                    {
                        continue;
                    }

                    if (combinationToPaths.ContainsKey(subComb))
                    {
                        continue;
                    }

                    if (additionalCombinations.ContainsKey(subComb))
                    {
                        continue;
                    }

                    additionalCombinations.Add(subComb, (combPath.Value.Item1, true));


                }
            }

            return additionalCombinations;
        }


        /// <summary>
        /// Keys each route by the node indices it visits. Its length counts every line plus one
        /// line spacing per gap between a node's lines: three lines of 5000 with spacing 400 give
        /// 15000 + 2*400 = 15800. Only the first route found for a combination is kept.
        /// </summary>
        public Dictionary<Combination, (List<PathNode> items, bool)> CreateDictCombinationToPath(
            int sufficientPathLength,
            int lineSpacing, List<List<PathNode>> allPaths,
            Dictionary<InfillNode, (int nodeNumber, int number)> nodeNumbers)
        {
            var combinationToPaths = new Dictionary<Combination, (List<PathNode> items, bool)>();
            foreach (var path in allPaths)
            {
                var combination = new Combination();
                var sum = 0;
                foreach (var tempNode in path)
                {
                    combination.Add(nodeNumbers[tempNode.InfillNode].nodeNumber);
                    sum += nodeNumbers[tempNode.InfillNode].number;
                    sum += (tempNode.InfillNode.Lines.Count - 1) * lineSpacing;
                }

                if (sum >= sufficientPathLength)
                {
                    if (!combinationToPaths.ContainsKey(combination))
                    {
                        combinationToPaths.Add(combination, (path, false));
                    }
                }
            }


            return combinationToPaths;
        }

        /// <summary>
        /// A tail has exactly one connection, or two that leave from the same line of the node, so
        /// a route can start there without having to come back.
        /// </summary>
        public List<InfillNode> FindTails(List<InfillNode> nodes)
        {
            var nodeTailsAll = nodes.Where(node => node.Connections.Count > 0).ToList();
            return nodeTailsAll.Where(node => node.Connections.Count == 1 ||
                                              (node.Connections.Count == 2 && node.Connections[0].From.Item2
                                                  .Equals(node.Connections[1].From.Item2)))
                .ToList();
        }

        /// <summary>
        /// Returns every line of each node whose index appears in no chosen combination; these
        /// lines are handled as plain segments by the callers.
        /// </summary>
        public List<Segment> GetNotEnoughLengthLines(List<InfillNode> nodes, List<Combination> bestLongCombination)
        {
            var indexLost = new List<int>();

            for (var nodeIndex = 0; nodeIndex < nodes.Count; nodeIndex++)
            {
                var hasIndex = false;
                foreach (var combinations in bestLongCombination)
                {
                    foreach (var combination in combinations)
                    {
                        if (nodeIndex == combination)
                        {
                            hasIndex = true;
                            break;
                        }

                        if (hasIndex)
                        {
                            break;
                        }
                    }
                }

                if (!hasIndex)
                {
                    indexLost.Add(nodeIndex);
                }
            }

            var notEnoughLengthSegments = new List<Segment>();
            foreach (var index in indexLost)
            {
                notEnoughLengthSegments.AddRange(nodes[index].Lines);
            }

            return notEnoughLengthSegments;
        }

        /// <summary>
        /// For each combination, starts a set with it and adds every later-scanned combination that
        /// does not intersect any member so far, scanning in the given order. Duplicate results are
        /// removed with Combination.ListCombinationComparer.
        /// </summary>
        public List<List<Combination>> GetBestCombinations(List<Combination> combinations)
        {
            var allDisjointSets = new List<List<Combination>>();
            foreach (var set in combinations)
            {
                var setDisjointSets = new List<Combination> { set };
                foreach (var set1 in combinations)
                {
                    if (set.Equals(set1))
                    {
                        continue;
                    }

                    if (setDisjointSets.Count(comb => comb.HasIntersect(set1)) != 0)
                    {
                        continue;
                    }

                    setDisjointSets.Add(set1);
                }

                allDisjointSets.Add(setDisjointSets);
            }

            return allDisjointSets.Distinct(Combination.ListCombinationComparer).ToList();
        }

        /// <summary>
        /// Returns the line at the other end of the node from the given one, or null if the given
        /// line is neither first nor last; for a one-line node it returns that same line.
        /// </summary>
        public Segment GetOppositeEndSegment(InfillNode node, Segment enterSegment)
        {
            if (node.Lines.First().Equals(enterSegment))
            {
                return node.Lines.Last();
            }

            if (node.Lines.Last().Equals(enterSegment))
            {
                return node.Lines.First();
            }

            return null;
        }

        /// <summary>
        /// Lines of a node are walked back and forth, so an odd count leaves at the opposite flag
        /// and an even count at the same flag. Entering at START with three lines: START→END,
        /// END→START, START→END, leaving at END.
        /// </summary>
        public StartFlag GetOppositeEndFlag(bool nodeParity, StartFlag enterFlag)
        {
            if (!nodeParity)
            {
                if (enterFlag != StartFlag.START)
                {
                    return StartFlag.START;
                }
                else
                {
                    return StartFlag.END;
                }
            }
            else
            {
                return enterFlag;
            }
        }

        /// <summary>
        /// Depth-first enumeration of every route from head: each connection out of the node other
        /// than the one it was entered by opens a branch, and a node with no further connection
        /// ends a route. Lists are copied per branch and PathNode is a value, so branches do not
        /// share state.
        /// </summary>
        public List<List<PathNode>> FindPaths(List<PathNode> currentPath, PathNode head)
        {
            var isPathStart = head.Enter.Item2 == null;

            if (currentPath == null)
            {
                currentPath = new List<PathNode>();
            }

            var isEvenNumberLines = head.InfillNode.Lines.Count % 2 == 0;
            // At a route start every connection is a candidate exit; otherwise the connection
            // matching the entry end is excluded so the route does not turn straight back.
            var nextNodeConnections = isPathStart
                ? head.InfillNode.Connections.ToList()
                : head.InfillNode.Connections.Where(connection => !connection.From.Equals(head.Enter)).ToList();

            var pathes = new List<List<PathNode>>();

            // No way onward: the exit is placed at the opposite end of the node, derived from the
            // entry and the line count.
            if (nextNodeConnections.Count == 0)
            {
                head.Exit = ( GetOppositeEndFlag(isEvenNumberLines, head.Enter.Item1),
                    GetOppositeEndSegment(head.InfillNode, head.Enter.Item2) );
                var tempPath = new List<PathNode>(currentPath) { head };
                pathes.Add(tempPath);
                return pathes;
            }

            foreach (var nexNodeConnection in nextNodeConnections)
            {
                // At a route start the entry is derived backwards from the chosen exit, so the
                // node is walked in full before leaving.
                head.Exit = nexNodeConnection.From;
                if (isPathStart)
                {
                    head.Enter = ( GetOppositeEndFlag(isEvenNumberLines, head.Exit.Item1),
                        GetOppositeEndSegment(head.InfillNode, head.Exit.Item2) );
                }

                var path = new List<PathNode>(currentPath) { head };

                PathNode nextPathNode = default;

                // The next node is entered at the line end the connection arrives at.
                nextPathNode.InfillNode = nexNodeConnection.To.Item3;
                nextPathNode.Enter = (nexNodeConnection.To.Item1, nexNodeConnection.To.Item2);
                var newPath = FindPaths(path, nextPathNode);
                pathes.AddRange(newPath);
            }

            return pathes;
        }

        /// <summary>
        /// Detaches the first or last line of a multi-line node into a node of its own when that
        /// line carries more than one connection, and turns the inner connections between it and
        /// the remaining lines into outer connections. The new node is inserted next to its source,
        /// and i is advanced past inserted nodes so they are not examined again.
        /// </summary>
        public void SplitNodeEnds(ref List<InfillNode> nodes)
        {
            for (var i = 0; i < nodes.Count; ++i)
            {
                var node = nodes[i];
                if (node.Lines.Count == 1)
                    continue;

                var edgeIn = node.Lines.First();
                var edgeOut = node.Lines.Last();

                var inConnections = node.Connections.Where(connection =>
                    connection.From.Item2.Equals(edgeIn) || connection.To.Item2.Equals(edgeIn)).ToList();
                var outConnections = node.Connections.Where(connection =>
                        connection.From.Item2.Equals(edgeOut) || connection.To.Item2.Equals(edgeOut))
                    .ToList();

                // The in-split runs first; it removes a line, so the out check below tests the
                // line count again before splitting the other end.
                if (inConnections.Count > 1)
                {
                    var inNewNode = CreateNewEdgeInfillNode(edgeIn, inConnections, node);
                    var sourceEdgeIn = node.Lines.First();
                    ConnectNodesFromNewToSource(sourceEdgeIn, node, edgeIn, inNewNode);
                    nodes.Insert(i, inNewNode);
                    i++;
                }

                if (outConnections.Count <= 1 || node.Lines.Count == 1)
                    continue;

                var outNewNode = CreateNewEdgeInfillNode(edgeOut, outConnections, node);
                var sourceEdgeOut = node.Lines.Last();
                ConnectNodesFromSourceToNew(sourceEdgeOut, node, edgeOut, outNewNode);
                // Inserted after the source node, and the extra i++ skips it.
                nodes.Insert(i + 1, outNewNode);
                i++;
            }
        }

        /// <summary>
        /// Moves one line and the given connections from oldNode to a new node, and rewrites every
        /// connection of each neighbouring node that points at oldNode so it points at the new
        /// node.
        /// </summary>
        public InfillNode CreateNewEdgeInfillNode(Segment line, List<Connection> connections, InfillNode oldNode)
        {
            var newInfillNode = new InfillNode();

            newInfillNode.AddLine(line);

            oldNode.RemoveLine(line);

            foreach (var connection in connections)
            {
                newInfillNode.AddConnection(connection.From,
                    connection.To,
                    connection.Segments);

                // Connection must be a reference type, since To is reassigned on the foreach
                // variable.
                foreach (var nodeConnection in connection.To.Item3.Connections)
                {
                    if (nodeConnection.To.Item3.Equals(oldNode))
                    {
                        nodeConnection.To = (nodeConnection.To.Item1, nodeConnection.To.Item2, newInfillNode);
                    }
                }

                oldNode.RemoveConnection(connection);
            }

            return newInfillNode;
        }

        /// <summary>
        /// Replaces the two inner connections between the detached first line and the new first
        /// line of the source with outer connections on both nodes. The new node gets a copy of
        /// each inner segment list, the source the flipped list. The indexer lookups require both
        /// inner connections to exist.
        /// </summary>
        public void ConnectNodesFromNewToSource(Segment sourceEdge, InfillNode sourceNode, Segment edgeInNewNode,
            InfillNode newNode)
        {
            var startConnection = default(SegmentPairConnection);
            startConnection.From = (edgeInNewNode, StartFlag.START);
            startConnection.To = (sourceEdge, StartFlag.START);

            var startInnerConnection = sourceNode.InnerConnection[startConnection];
            sourceNode.RemoveInnerConnection(startConnection);
            newNode.AddConnectionForStart(edgeInNewNode, sourceEdge, sourceNode,
                new List<Segment>(startInnerConnection));
            sourceNode.AddConnectionForStart(sourceEdge, edgeInNewNode, newNode,
                PolygonHelper.GetFlipped(startInnerConnection));

            var endConnection = default(SegmentPairConnection);
            endConnection.From = (edgeInNewNode, StartFlag.END);
            endConnection.To = (sourceEdge, StartFlag.END);

            var endInnerConnection = sourceNode.InnerConnection[endConnection];
            sourceNode.RemoveInnerConnection(endConnection);
            newNode.AddConnectionForEnd(edgeInNewNode, sourceEdge, sourceNode,
                new List<Segment>(endInnerConnection));
            sourceNode.AddConnectionForEnd(sourceEdge, edgeInNewNode, newNode,
                PolygonHelper.GetFlipped(endInnerConnection));
        }

        /// <summary>
        /// Mirror of ConnectNodesFromNewToSource for a detached last line: the inner connections
        /// are keyed from the source line to the detached one, so the source keeps the original
        /// segment order and the new node gets the flipped list.
        /// </summary>
        public void ConnectNodesFromSourceToNew(Segment sourceEdge, InfillNode sourceNode, Segment edgeInNewNode,
            InfillNode newNode)
        {
            var startConnection = default(SegmentPairConnection);
            startConnection.From = (sourceEdge, StartFlag.START);
            startConnection.To = (edgeInNewNode, StartFlag.START);

            var startInnerConnection = sourceNode.InnerConnection[startConnection];
            sourceNode.RemoveInnerConnection(startConnection);
            newNode.AddConnectionForStart(edgeInNewNode, sourceEdge, sourceNode,
                PolygonHelper.GetFlipped(startInnerConnection));
            sourceNode.AddConnectionForStart(sourceEdge, edgeInNewNode, newNode,
                new List<Segment>(startInnerConnection));

            var endConnection = default(SegmentPairConnection);
            endConnection.From = (sourceEdge, StartFlag.END);
            endConnection.To = (edgeInNewNode, StartFlag.END);

            var endInnerConnection = sourceNode.InnerConnection[endConnection];
            sourceNode.RemoveInnerConnection(endConnection);
            newNode.AddConnectionForEnd(edgeInNewNode, sourceEdge, sourceNode,
                PolygonHelper.GetFlipped(endInnerConnection));
            sourceNode.AddConnectionForEnd(sourceEdge, edgeInNewNode, newNode,
                new List<Segment>(endInnerConnection));
        }

        /// <summary>
        /// Builds the contour path that follows a fibre's last line: finds the contour point
        /// nearest to the line through GetLstPolys, rotates that contour so it starts there, and
        /// reverses it when its direction would turn back sharply from the line. The island itself
        /// is not changed; only local segment lists are split and reordered.
        /// </summary>
        public List<Segment> GetTail(List<List<IntPoint>> island, Segment line)
        {
            var islandSegments = new List<List<Segment>>();
            foreach (var innerPerimeter in island)
            {
                islandSegments.Add(PolygonHelper.PointsToSegments(innerPerimeter));
            }

            // The entry with the smallest second item is chosen; its third and fourth items give
            // the contour index and the segment index on that contour.
            var lst3 = infillHelperUtil.GetLstPolys(islandSegments, line).Item2;

            var minLst = lst3.Min(tuple => tuple.Item2);

            var segmentTuple = lst3.FirstOrDefault(tuple => tuple.Item2 == minLst);

            var res = new List<Segment>();

            var segments = islandSegments[segmentTuple.Item3];

            var flgNeedReverse = false;

            var firstPoint = segmentTuple.Item1.EndPoint;

            var segmentIndex = segmentTuple.Item4;

            // When the hit is the segment's end point, the walk starts with the next segment,
            // wrapping to index 0 past the last one, and is reversed if the turn back toward this
            // segment's start is under 90 degrees.
            if (segments[segmentIndex].EndPoint.Equals(firstPoint))
            {
                if (Math.Abs(IntPointHelper.GetTurnAmount(line.StartPoint, firstPoint,
                        segments[segmentIndex].StartPoint)) < Math.PI / 2)
                {
                    flgNeedReverse = true;
                }

                segmentIndex++;
                if (segmentIndex >= segments.Count)
                {
                    segmentIndex = 0;
                }
            }
            else
            {
                // Otherwise the walk starts in this segment, and is reversed if the turn toward
                // its end point exceeds 90 degrees.
                if (Math.Abs(IntPointHelper.GetTurnAmount(line.StartPoint, firstPoint,
                        segments[segmentIndex].EndPoint)) > Math.PI / 2)
                {
                    flgNeedReverse = true;
                }

                var firstSegmentPoint = segments[segmentIndex].StartPoint;

                // A hit inside the segment splits it in two and starts the walk at the second
                // half, so the tail begins exactly at the hit point.
                if (!firstSegmentPoint.Equals(firstPoint))
                {
                    var (firstSegmentHalf, secondSegmentHalf) = segments[segmentIndex].Split(firstPoint);

                    segments.Replace(segmentIndex,
                        new List<Segment> { firstSegmentHalf, secondSegmentHalf });

                    segmentIndex++;
                }
            }

            // Rotates the contour so segmentIndex becomes the first segment; the order around the
            // contour is kept.
            segments = PolygonOptimizerExtension.ReorderList(segments, segmentIndex);

            if (flgNeedReverse)
            {
                segments = PolygonHelper.GetFlipped(segments);
            }

            if (segments.Any())
            {
                res.AddRange(segments);
            }

            return res;
        }

        /// <summary>
        /// Walks one node's lines in zigzag order, inserting the node's inner connections as TRAVEL
        /// segments between consecutive lines. Lines are cloned first so flipping them for output
        /// leaves the node unchanged.
        /// </summary>
        public List<(Segment segment, SegmentType segmentType)> GetPolygonForPathNode(PathNode pathNode)
        {
            StartFlag lastSegmentFlag;
            var pathParts = new List<(Segment, SegmentType)>();

            var allSegments = pathNode.InfillNode.Lines.Select(segment => segment.Clone() as Segment).ToList();

            // Lines are walked from the entry line; when the route enters at the last line, the
            // order is reversed.
            if (!allSegments.First().Equals(pathNode.Enter.Item2))
            {
                allSegments.Reverse();
            }

            var firstSegment = allSegments.First();

            // A single-node entry has no real entry end, so its first line is used as stored.
            if (pathNode.IsIndifferent)
            {
                pathParts.Add((firstSegment, SegmentType.LINE));
                lastSegmentFlag = StartFlag.END;
            }
            else if (pathNode.Enter.Item1 != StartFlag.START)
            {
                pathParts.Add((firstSegment.Flip(), SegmentType.LINE));
                lastSegmentFlag = StartFlag.START;
            }
            else
            {
                pathParts.Add((firstSegment, SegmentType.LINE));
                lastSegmentFlag = StartFlag.END;
            }

            // lastSegmentFlag records at which end of the previous line the walk stopped; the
            // inner connection at that end leads to the next line.
            for (var segmentIdx = 1; segmentIdx < allSegments.Count; ++segmentIdx)
            {
                var segment = allSegments[segmentIdx];
                var level = default(SegmentPairConnection);
                level.From = (allSegments[segmentIdx - 1], lastSegmentFlag);
                level.To = (segment, lastSegmentFlag);

                // Inner connections are stored in one direction only; when the key is missing, the
                // reversed key is looked up and its segments flipped.
                if (pathNode.InfillNode.InnerConnection.ContainsKey(level))
                {
                    foreach (var circleSegment in pathNode.InfillNode.InnerConnection[level])
                    {
                        pathParts.Add((circleSegment, SegmentType.TRAVEL));
                    }
                }
                else
                {
                    var tempLevel = level.From;
                    level.From = level.To;
                    level.To = tempLevel;
                    foreach (var circleSegment in PolygonHelper
                                 .GetFlipped(pathNode.InfillNode.InnerConnection[level]))
                    {
                        pathParts.Add((circleSegment, SegmentType.TRAVEL));
                    }
                }

                // Stopping at START means the next line is walked forward, from START to END;
                // otherwise it is flipped, so consecutive lines alternate direction.
                if (lastSegmentFlag == StartFlag.START)
                {
                    pathParts.Add((segment, SegmentType.LINE));
                    lastSegmentFlag = StartFlag.END;
                    continue;
                }

                pathParts.Add((segment.Flip(), SegmentType.LINE));
                lastSegmentFlag = StartFlag.START;
            }

            return pathParts;
        }

        /// <summary>
        /// Joins the polygons of the route's nodes, inserting the connection segments between each
        /// pair as TRAVEL.
        /// </summary>
        public List<(Segment segment, SegmentType segmentType)> GetPolygonForPath(List<PathNode> path)
        {
            var polygon = new List<(Segment segment, SegmentType segmentType)>();

            List<(Segment segment, SegmentType segmentType)> tempPart;

            tempPart = GetPolygonForPathNode(path.First());
            polygon.AddRange(tempPart);


            for (var pathIdx = 1; pathIdx < path.Count; ++pathIdx)
            {
                var currentPathNode = path[pathIdx];
                var previousPathNode = path[pathIdx - 1];
                // Prefers the connection leaving from the exact exit recorded for the previous
                // node; when none matches, any connection to the next node is used.
                var connection = previousPathNode.InfillNode.Connections
                    .FirstOrDefault(x => x.To.Item3.Equals(currentPathNode.InfillNode) &&
                                         x.From.Equals(previousPathNode.Exit));
                if (connection is null)
                {
                    connection = previousPathNode.InfillNode.Connections
                        .FirstOrDefault(x => x.To.Item3.Equals(currentPathNode.InfillNode));
                    if (connection != null)
                    {
                        foreach (var segment in connection.Segments)
                        {
                            polygon.Add((segment, SegmentType.TRAVEL));
                        }
                    }
                    else
                    {
                        // Two route nodes with no connection at all cannot be joined, so building
                        // the fibre stops with an exception.
                        throw new Exception("Connection between path nodes not founded!");
                    }
                }
                else
                {
                    foreach (var segment in connection.Segments)
                    {
                        polygon.Add((segment, SegmentType.TRAVEL));
                    }
                }


                tempPart = GetPolygonForPathNode(currentPathNode);
                polygon.AddRange(tempPart);
            }

            return polygon;
        }


        /// <summary>
        /// Builds two copies of the segment, moved half the target line width to either side, and
        /// prolongs both to the island contour. Example: (0,0)→(10000,0) with width 400 gives two
        /// copies 200 above and 200 below. A zero-length segment would divide by zero; the callers
        /// only pass segments at least 1000 long.
        /// </summary>
        public (Segment, Segment) GetSubstitutionPair(Segment segment, List<List<Segment>> island,
            int targetLineWidth)
        {
            long length;

            IntPoint deltaLeft;
            IntPoint deltaRight;
            IntPoint newSegmentStartPoint;
            IntPoint newSegmentEndPoint;
            var HalfLineWidth = targetLineWidth / 2;
            Segment firstSegment;
            Segment secondSegment;

            var delta = segment.EndPoint - segment.StartPoint;

            deltaLeft = IntPointHelper.GetPerpendicularLeft(delta);
            length = IntPointHelper.Length(deltaLeft);

            // Multiplies before dividing so the integer scaling keeps its precision: (0,10000) *
            // 200 / 10000 = (0,200).
            deltaLeft *= HalfLineWidth;
            deltaLeft /= length;

            newSegmentStartPoint = segment.StartPoint + deltaLeft;
            newSegmentEndPoint = segment.EndPoint + deltaLeft;

            deltaRight = IntPointHelper.GetPerpendicularRight(delta);
            length = IntPointHelper.Length(deltaRight);

            deltaRight *= HalfLineWidth;
            deltaRight /= length;

            var newSegmentStartPointRight = segment.StartPoint + deltaRight;
            var newSegmentEndPointRight = segment.EndPoint + deltaRight;

            firstSegment = new Segment(newSegmentStartPoint, newSegmentEndPoint);
            secondSegment = new Segment(newSegmentStartPointRight, newSegmentEndPointRight);

            var temp = new List<Segment> { firstSegment, secondSegment };
            // Prolongs both copies in place, so the returned pair reflects any change made to them
            // there.
            infillHelperUtil.ProlongSegments(ref temp, island);

            return ( temp[0], temp[1] );
        }
    }
}
