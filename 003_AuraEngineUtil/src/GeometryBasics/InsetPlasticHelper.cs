/*
 * Builds successive inset loops inside a polygon area for a given width. GenerateInsets repeatedly
 * calls the ref overload of GetInsetIslands, which runs the list overload once per island and
 * replaces the caller's island list with the area still left inside. Each pass offsets inward by
 * half the width to get loop centrelines, turns each loop polygon into segments held in InsetP
 * values, and offsets back out to find the area the loop covers. The part of the outline it misses
 * is returned as gaps. The first polygon of each island becomes skin and the rest become thin
 * lines, both grouped per loop.
 */
using MSClipperLib;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Aura.Engine.Util.GeometryBasics
{
    // Inset class with added (changed) properties 
    public struct InsetP
    {
        /// <summary>
        /// Copying an InsetP copies only this list reference, so copies share the same segment
        /// list.
        /// </summary>
        private List<Segment> middleSegments;

        public List<Segment> MiddleSegments
        {

            get => middleSegments;
            set => middleSegments = value;
        }
    }

    public class InsetPlasticHelper
    {

        /// <summary>
        /// Returns, in order: the area left after the last loop, per-loop lists of first-polygon
        /// segments, per-loop lists of the other polygons' segments, and all gap polygons in one
        /// flat list.
        /// </summary>
        public virtual (List<List<List<IntPoint>>>, List<List<List<Segment>>>, List<List<List<Segment>>>,
            List<List<List<IntPoint>>>) GenerateInsets(
            int ewUM, int loops, List<List<IntPoint>> area, bool doOffsetRound, bool doClean,
            bool firstLoopGap = true)
        {
            var newInset = new List<List<List<IntPoint>>>();
            var newSkins = new List<List<List<Segment>>>();
            var newThinLines = new List<List<List<Segment>>>();
            var newGaps = new List<List<List<IntPoint>>>();

            // An empty area returns four new empty lists rather than nulls.
            if (!area.TrueAny())
            {
                return new ValueTuple<List<List<List<IntPoint>>>, List<List<List<Segment>>>,
                        List<List<List<Segment>>>,
                        List<List<List<IntPoint>>>>(new List<List<List<IntPoint>>>(), new List<List<List<Segment>>>(),
                    new List<List<List<Segment>>>(), new List<List<List<IntPoint>>>());
            }

            // With loops at zero this clone is returned as the first item, so the caller never
            // gets its own area list back.
            var newArea = PolygonHelper.Clone(area);
            newInset.Add(newArea);

            // Generate for each loop
            for (var loopNum = 0; loopNum < loops; loopNum++)
            {
                var newSkin = new List<List<Segment>>();
                var newThinLine = new List<List<Segment>>();
                var nextInset = new List<List<List<IntPoint>>>();

                // Now make the next inset for each gcp
                foreach (var gcp in newInset)
                {

                    // The ref overload takes a list of islands and overwrites getpath with the
                    // inner area for the next loop.
                    var getpath = new List<List<List<IntPoint>>>() {gcp};

                    var (insetIslands, insetGaps) =
                        this.GetInsetIslands(ref getpath, ewUM, doClean ? 10 : 0, doOffsetRound);

                    if (getpath.TrueAny())
                    {
                        nextInset.AddRange(getpath);
                    }

                    // When firstLoopGap is false, gaps from the outermost loop are dropped and
                    // later loops' gaps are still kept.
                    if (firstLoopGap || loopNum > 0)
                    {
                        newGaps.AddRange(insetGaps);
                    }

                    if (insetIslands.TrueAny())
                    {
                        // Only polygon 0 of each island counts as skin here.
                        var skin = insetIslands.Select(x => x[0].MiddleSegments).Where(x => x.TrueAny()).ToList();
                        var tiny = new List<List<Segment>>();

                        foreach (var item in insetIslands)
                        {
                            // Islands holding a single polygon add nothing to the thin lines.
                            if (item.Count > 1)
                            {
                                var innerskin = item.Skip(1).Select(x => x.MiddleSegments).Where(x => x.TrueAny())
                                    .ToList();
                                tiny.AddRange(innerskin);
                            }
                        }

                        if (skin.Any())
                        {
                            newSkin.AddRange(skin);
                        }

                        if (tiny.Any())
                        {
                            newThinLine.AddRange(tiny);
                        }
                    }
                }

                // The next loop insets only the inner area; once that is empty, later loops add
                // nothing and the returned area is empty.
                newInset = nextInset;

                if (newSkin.Any())
                {
                    // Empty loops are skipped, so an index into newSkins or newThinLines need not
                    // match the loop number.
                    newSkins.Add(newSkin);
                }

                if (newThinLine.Any())
                {
                    newThinLines.Add(newThinLine);
                }
            }

            return new ValueTuple<List<List<List<IntPoint>>>, List<List<List<Segment>>>, List<List<List<Segment>>>,
                List<List<List<IntPoint>>>>(newInset, newSkins, newThinLines, newGaps);
        }


        /// <summary>
        /// Returns the loop islands, the inner area left for the next loop, and the gap polygons.
        /// </summary>
        public ValueTuple<List<List<InsetP>>, List<List<List<IntPoint>>>,
            List<List<List<IntPoint>>>> GetInsetIslands(

            List<List<IntPoint>> areaOutline, int ewum, int cleanDistance, bool doOffsetRound)
        {
            // A null or empty outline yields three nulls rather than empty lists.
            if (areaOutline == null || !areaOutline.Any())
            {
                return new ValueTuple<List<List<InsetP>>, List<List<List<IntPoint>>>,
                    List<List<List<IntPoint>>>>(null, null, null);
            }

            // Final results
            var newInset = new List<List<InsetP>>();

            // Inset will remove outer ewum/2 added to it for the wavelength
            List<List<IntPoint>> insetCleaned = doOffsetRound
                ? PolygonHelper.OffsetRound(areaOutline, -ewum / 2, cleanDistance, false)
                : PolygonHelper.Offset(areaOutline, -ewum / 2, cleanDistance, false);

            // Split the inset into separate islands
            List<List<List<IntPoint>>> insetCleanedIslands =
                PolygonHelper.ProcessIntoSeparateIsland(insetCleaned);

            // Get the inset islands
            var insetIslands = this.GetInsetPsFromIslands(insetCleanedIslands);
            // One InsetP per polygon of the half-width centreline, grouped by island.
            newInset.AddRange(insetIslands);

            // Offset to get the actual areac
            var areaOffset = doOffsetRound
                ? PolygonHelper.OffsetRound(insetCleaned, ewum / 2, cleanDistance, false)
                : PolygonHelper.Offset(insetCleaned, ewum / 2, cleanDistance, false);

            // get the remaining inner area for the next inset
            var areaOffsetInsetCleaned = PolygonHelper.ProcessIntoSeparateIsland(PolygonHelper.CleanPolygons(
                doOffsetRound
                    ? PolygonHelper.OffsetRound(insetCleaned, -ewum / 2, cleanDistance, false)
                    : PolygonHelper.Offset(insetCleaned, -ewum / 2, cleanDistance, false),
                cleanDistance, false, 8000, 150000));

            // Get the outer path
            List<List<List<IntPoint>>> newAreaIslands = PolygonHelper
                .ProcessIntoSeparateIsland(areaOffset);

            // The part of the outline not covered by the inset
            var skin = PolygonHelper.Difference(areaOutline, newAreaIslands, 10, true);

            // Example with ewum 400 on a 10000-wide square: the centreline sits 200 inside, the
            // covered area grows back out to about the outline, and the next area starts 400
            // inside. Because -ewum / 2 truncates toward zero, an ewum of 401 also moves each step
            // by 200.
            return (newInset, areaOffsetInsetCleaned, skin);
        }

        [ExcludeFromCodeCoverage]
        public ValueTuple<List<List<InsetP>>, List<List<List<IntPoint>>>>
            GetInsetIslands(ref List<List<List<IntPoint>>> areaIslands, int ewum, int cleanDistance,
                bool doOffsetRound)
        {
            var newInset = new List<List<InsetP>>();
            var newGap = new List<List<List<IntPoint>>>();
            var newIslands = new List<List<List<IntPoint>>>();
            foreach (var island in areaIslands)
            {
                var (islandInset, islandsChanged, islandGaps) = this.GetInsetIslands(island, ewum, cleanDistance, doOffsetRound);
                newInset.AddRange(islandInset);

                // Islands with no inner area left contribute nothing, so the rewritten list can
                // hold fewer islands than the input.
                if (islandsChanged.TrueAny())
                    newIslands.AddRange(islandsChanged);

                if (islandGaps.TrueAny())
                {
                    newGap.AddRange(islandGaps);
                }
            }
            // Assigned only after the loop, since areaIslands is still being enumerated until
            // then.
            areaIslands = newIslands;
            return new ValueTuple<List<List<InsetP>>, List<List<List<IntPoint>>>>(newInset, newGap);
        }


        /// <summary>
        /// Materialized with ToList, so the result can be enumerated more than once without
        /// converting the polygons again.
        /// </summary>
        private IEnumerable<List<InsetP>> GetInsetPsFromIslands(IEnumerable<List<List<IntPoint>>> islands) =>
            islands.Select(island => island
                .Select(polygon => new InsetP { MiddleSegments = PolygonHelper.PointsToSegments(polygon, true, 1d) })
                .ToList()).ToList();

    }
}
