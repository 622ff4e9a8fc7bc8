/*
 * Builds the fibre and plastic insets of a macro layer and shrinks its working area, AreaRes, as
 * each set of insets takes up room. Each public Generate pass follows the same steps. It splits
 * AreaRes into the layer's own part and the parts owned by its internal masks. It sends the parts
 * whose flags match to a per-SessionSet generator and keeps the others unchanged. Then it replaces
 * AreaRes with everything that is left. The inset objects that are produced are added to
 * _insetsXFiber and _insetsXPlastic, and each list is created on first use. Inner leftovers build
 * up in SIA and plastic gaps in AreaInsetGaps, which AddGapsToSIA reads, so plastic gaps reach SIA
 * only if that method runs after the XP passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using LayersStruct;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using EntityFiller.Mask;
using MSClipperLib;
using Slicer;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;

namespace EntityFiller.MicroLayer
{
    public class MicroLayerMacro : MicroLayerBase
    {
        public MicroLayerMacro(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, UtilHelpers helpers, IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff) : base(absoluteZUM, layerIndex, macroLayerIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff) { }

        /// <summary>
        /// Moves strips of AreaRes that are too thin to fill, plus the plastic inset gaps, into
        /// SIA, then removes SIA from AreaRes.
        /// </summary>
        public void AddGapsToSIA()
        {
            var gaps = new List<List<List<IntPoint>>>();
            var nozzleWidth = SessionSet.InfillPlasticCellularSlot.ExtruderP.NozzleDiameterUM;

            if (AreaRes != null)
            {
                foreach (var group in AreaRes.Clone())
                {
                    // This is a morphological opening: shrink by half the maximum gap width, then
                    // grow back by the same amount. If nozzleWidth * MAX_GAP_WIDTH_COEFF were 800,
                    // the shrink and the grow would each be 400. A 600-wide strip vanishes on the
                    // shrink and does not return, so the Difference below yields it. The product
                    // is cast to long before the integer division by 2.
                    var gaps0 = PolygonHelper.Offset(PolygonHelper.Offset(group, (long)(-nozzleWidth * MAX_GAP_WIDTH_COEFF) / 2, 10d, 10, true),
                                                     (long)(nozzleWidth * MAX_GAP_WIDTH_COEFF) / 2, 10d, 10, true);
                    // The strips the opening lost are each grown by 10 so that they overlap their
                    // neighbours and merge in the union below.
                    var gaps1 = PolygonHelper.Difference(group, gaps0, 10, false, false)
                        .Select(i => PolygonHelper.Offset(i, 10L, 10, false)).ToList();

                    gaps.AddRange(gaps1);
                }
            }

            SIA = PolygonHelper.UnionPoly(SIA, gaps, false);

            // Inset gaps are appended as clones without a union, and CleanPolygons then processes
            // the combined list.
            SIA.AddRange(PolygonHelper.Clone(AreaInsetGaps));

            SIA = PolygonHelper.CleanPolygons(SIA, 50, false, 8000, 150000);

            // Subtract only when SIA has content, so that AreaRes always ends up without anything
            // that now belongs to SIA.
            if (SIA.TrueAny())
            {
                ChangeAreaRes(PolygonHelper.Difference(AreaRes, SIA, 10, true, false));
            }
        }

        /// <summary>
        /// Works out this macro layer's area from the layers of its group: the area that every
        /// inset-0 layer of the group keeps inside its inset 0, so that the macro-height insets and
        /// infill fit in each of them. The macro layer starts its AreaRes from it and every layer
        /// of the group takes it as its macro layer area. Without inset-0 layers the macro layer's
        /// own area is used.
        /// </summary>
        public void CalculateTime(List<MicroLayerBase> microLayers)
        {
            // Only layers flagged INSET0 restrict the macro area. Layers without that flag add
            // nothing here.
            var areasAfterInset0 = microLayers
                .Where(i => i.LayerEntity.HasFlag(LayerEntity.INSET0))
                .Select(i => i.AreaAfterInsetP0)
                .ToList();

            var areaMacroLayer = areasAfterInset0.Any()
                ? _entityFillerHelper.GenerateAreaRes(areasAfterInset0)
                : PolygonHelper.Clone(AllArea);

            // AreaRes gets its own clone, while the same areaMacroLayer list is handed to every
            // layer of the group below.
            ChangeAreaRes(PolygonHelper.Clone(areaMacroLayer));

            foreach (var microLayer in microLayers)
            {
                microLayer.SetAreaMacroLayer(areaMacroLayer);
            }
        }

        /// <summary>
        /// Fibre inset pass. Only areas whose owner, the layer itself or a mask, has the FIBER flag
        /// get fibre insets, each using its owner's SessionSet. The other areas go back into
        /// AreaRes as they are.
        /// </summary>
        public void GenerateInsetXF()
        {
            List<List<List<IntPoint>>> island;

            // Runs before the masks' AreaRes is read in the loop below.
            UpdateInternalMasksAreaRes();

            island = GetAreaResWithoutMasks();

            var allIslands = new List<(List<List<List<IntPoint>>>, SessionSet)>();

            var changedIsland = new List<List<List<IntPoint>>>();

            if (LayerEntity.HasFlag(LayerEntity.FIBER))
            {
                allIslands.Add((island, SessionSet));
            }
            else if (island.TrueAny())
            {
                changedIsland.AddRange(island);
            }

            foreach (var mask in InternalMasks)
            {
                if (mask.LayerEntity.HasFlag(LayerEntity.FIBER))
                {
                    allIslands.Add((mask.AreaRes, mask.SessionSet));
                }
                else
                {
                    if (mask.AreaRes.TrueAny())
                    {
                        changedIsland.AddRange(PolygonHelper.Clone(mask.AreaRes));
                    }
                }
            }

            // Fibre results without content are dropped before the per-island lists are flattened,
            // and they are appended after the parts that were passed through.
            changedIsland.AddRange(allIslands.Select(ExecGenerateInsetXFiber).Where(i => i.TrueAny()).SelectMany(i => i));

            ChangeAreaRes(changedIsland);
        }

        /// <summary>
        /// Runs the single-island fibre generator on each island and joins the areas left inside
        /// them. Returns null for input without content, which callers filter out.
        /// </summary>
        protected List<List<List<IntPoint>>> GenerateInsetXFiber(SessionSet sessionSet, List<List<List<IntPoint>>> areaRes)
        {
            if (!areaRes.TrueAny())
            {
                return null;
            }

            var changedIsland = new List<List<List<IntPoint>>>();

            foreach (var localIland in areaRes)
            {
                var temp = GenerateInsetXF(localIland, sessionSet);

                if (temp.TrueAny())
                {
                    changedIsland.AddRange(temp);
                }
            }

            return changedIsland;
        }

        /// <summary>
        /// Returns the area left inside the fibre insets of one island. The island is passed back
        /// as a clone when the profile asks for no fibre insets.
        /// </summary>
        protected List<List<List<IntPoint>>> GenerateInsetXF(List<List<IntPoint>> island, SessionSet sessionSet)
        {
            if (!island.TrueAny())
            {
                return new List<List<List<IntPoint>>>();
            }

            // Precedence makes this (both counts zero) || perimeters disabled. Either condition
            // alone skips generation.
            if (sessionSet.Profile.InsetFOuterCount == 0 && sessionSet.Profile.InsetFInnerCount == 0 || !sessionSet.Profile.GenerateFiberPerimeters)
            {
                return new List<List<List<IntPoint>>>() { PolygonHelper.Clone(island) };
            }

            var ewum = sessionSet.Profile.InsetXFEWUM;

            // Read from the layer's own SessionSet, not from the sessionSet argument, so mask
            // islands use the layer's minimum length.
            var minimumPerimeterLength = SessionSet.Profile.MinimumPerimeterLength.ToUM();
            var changedIsland = new List<List<List<IntPoint>>>() { PolygonHelper.Clone(island) };

            var extruder = (ExtruderCSettings)sessionSet.InsetFiberSlot.Extruder;

            var cutDistance = extruder.CutDistanceUM;

            var offsetXfCount = sessionSet.Profile.InsetFInnerCount;

            // Scaled by 1000 and truncated to int, so 2.5 becomes 2500.
            var maxArcSegmentLength = (int)(sessionSet.Profile.FiberMaxArcSegmentLength * 1000);

            var offsetXfOuterCount = sessionSet.Profile.InsetFOuterCount;

            // The outer fibre loops are computed first. Their insetsXFInnersForNormals output is
            // the area the inner pass below starts from.
            var (insetsXFOuters, allOuters, insetsXFInners, insetsXFInnersForNormals) = _helpers.InsetFiberHelper.CalcInsetOuters(changedIsland, ewum, offsetXfOuterCount, minimumPerimeterLength, cutDistance + 15000,
                MacroLayerIndex, maxArcSegmentLength);
            // GetAllOuter supplies the enclosing contour of the island to the inner pass. sparseZf
            // is the area that remains after both passes.
            var (sparseXf, sparseO, sparseI, sparseZf) = _helpers.InsetFiberHelper.CalcInsetInners(insetsXFInnersForNormals, ewum, offsetXfCount, GetAllOuter(island),
                minimumPerimeterLength, cutDistance + 15000, MacroLayerIndex, maxArcSegmentLength);

            var loops = new List<PolygonFiber>();
            var gaps = new List<List<List<IntPoint>>>();

            if (insetsXFOuters.TrueAny())
            {
                loops.AddRange(insetsXFOuters);
            }

            if (sparseXf.TrueAny())
            {
                loops.AddRange(sparseXf);
            }

            // The outer areas of both passes are unioned into gaps, which becomes the occupied
            // area of the fibre inset object.
            if (allOuters.TrueAny())
            {
                gaps = PolygonHelper.UnionPoly(gaps, allOuters, false);
            }

            if (sparseO.TrueAny())
            {
                gaps = PolygonHelper.UnionPoly(gaps, sparseO, false);
            }

            // SIA is created only when there is inner area to add to it.
            if (SIA == null && (insetsXFInners.TrueAny() || sparseI.TrueAny()))
            {
                SIA = new List<List<List<IntPoint>>>();
            }

            if (insetsXFInners.TrueAny())
            {
                SIA.AddRange(insetsXFInners);
            }

            if (sparseI.TrueAny())
            {
                SIA.AddRange(sparseI);
            }

            // An inset object is recorded only when loops exist. Without loops, the gaps collected
            // above are not kept anywhere.
            if (loops.TrueAny())
            {
                var insetXFiber = _layerStructFactory.CreateInsetXFiber(sessionSet, _helpers.PolygonOptimizer, AbsoluteZUM, LayerIndex);
                insetXFiber.Polygons.AddRange(loops);

                insetXFiber.AreaOccupied = PolygonHelper.UnionPoly(insetXFiber.AreaOccupied, gaps, false);


                if (_insetsXFiber == null)
                {
                    _insetsXFiber = new List<IInsetXFiber>();
                }


                _insetsXFiber.Add(insetXFiber);
            }

            // The cleaned sparseZf is what the caller puts back into AreaRes.
            return PolygonHelper.CleanPolygons(sparseZf, 10, false, 8000, 3000000);
        }

        /// <summary>
        /// First plastic inset pass: the same split as the fibre pass, selecting owners flagged
        /// INSET_XP.
        /// </summary>
        public void GenerateInsetXPFirstPart()
        {
            UpdateInternalMasksAreaRes();

            var island = GetAreaResWithoutMasks();

            var allIslands = new List<(List<List<List<IntPoint>>>, SessionSet)>();

            var changedIsland = new List<List<List<IntPoint>>>();

            if (LayerEntity.HasFlag(LayerEntity.INSET_XP))
            {
                allIslands.Add((island, SessionSet));
            }
            else if (island.TrueAny())
            {
                changedIsland.AddRange(island);
            }

            foreach (var mask in InternalMasks)
            {
                if (mask.LayerEntity.HasFlag(LayerEntity.INSET_XP))
                {
                    allIslands.Add((mask.AreaRes, mask.SessionSet));
                }
                else
                {
                    if (mask.AreaRes.TrueAny())
                    {
                        changedIsland.AddRange(PolygonHelper.Clone(mask.AreaRes));
                    }
                }
            }

            changedIsland.AddRange(allIslands.Select(ExecGenerateInsetXPFirstPart).Where(i => i.TrueAny()).SelectMany(i => i));

            ChangeAreaRes(changedIsland);
        }

        /// <summary>
        /// Second plastic inset pass: an owner is selected only when it has both INSET_XP and
        /// FIBER.
        /// </summary>
        public void GenerateInsetXPSecondPart()
        {
            UpdateInternalMasksAreaRes();

            var island = GetAreaResWithoutMasks();

            var allIslands = new List<(List<List<List<IntPoint>>>, SessionSet)>();

            var changedIsland = new List<List<List<IntPoint>>>();

            if (LayerEntity.HasFlag(LayerEntity.INSET_XP) && LayerEntity.HasFlag(LayerEntity.FIBER))
            {
                allIslands.Add((island, SessionSet));
            }
            else if (island.TrueAny())
            {
                changedIsland.AddRange(PolygonHelper.Clone(island));
            }

            foreach (var mask in InternalMasks)
            {
                if (mask.LayerEntity.HasFlag(LayerEntity.INSET_XP) && mask.LayerEntity.HasFlag(LayerEntity.FIBER))
                {
                    allIslands.Add((mask.AreaRes, mask.SessionSet));
                }
                else
                {
                    if (mask.AreaRes.TrueAny())
                    {
                        changedIsland.AddRange(PolygonHelper.Clone(mask.AreaRes));
                    }
                }
            }

            changedIsland.AddRange(allIslands.Select(ExecGenerateInsetXPSecondPart).Where(i => i.TrueAny()).SelectMany(i => i));
            ChangeAreaRes(changedIsland);
        }

        /// <summary>
        /// Generates LoopsCountForInsetXP plastic loops around each island. It flattens and clones
        /// the remaining areas and returns null for input without content.
        /// </summary>
        public List<List<List<IntPoint>>> GenerateInsetXPFirstPart(SessionSet sessionSet, List<List<List<IntPoint>>> areaRes)
        {
            if (!areaRes.TrueAny())
            {
                return null;
            }

            var insetXPCount = sessionSet.Profile.LoopsCountForInsetXP;
            var result = PolygonHelper.Clone(PolygonHelper.Flatten(areaRes.Select(i => GenerateInsetXP(sessionSet, insetXPCount, i))));

            return result;
        }

        /// <summary>
        /// Adds InsetXPInnerWithFiberCount more plastic loops. When that count is zero or fibre
        /// perimeters are off, it returns the input list itself, uncopied.
        /// </summary>
        public List<List<List<IntPoint>>> GenerateInsetXPSecondPart(SessionSet sessionSet, List<List<List<IntPoint>>> areaRes)
        {
            if (!areaRes.TrueAny())
            {
                return null;
            }

            if (!sessionSet.Profile.GenerateFiberPerimeters || sessionSet.Profile.InsetXPInnerWithFiberCount == 0)
            {
                return areaRes;
            }

            var count = sessionSet.Profile.InsetXPInnerWithFiberCount;
            var result = PolygonHelper.Clone(PolygonHelper.Flatten(areaRes.Select(i => GenerateInsetXP(sessionSet, count, i))));

            return result;
        }

        /// <summary>
        /// Builds one plastic inset object for an island. Only the sparse outer and inner loops are
        /// stored in it. The object is recorded only if it received loops. The gaps go to
        /// AreaInsetGaps. The first tuple element is returned as the area that remains.
        /// </summary>
        protected IEnumerable<List<List<IntPoint>>> GenerateInsetXP(SessionSet sessionSet, int insetLoopsCount, List<List<IntPoint>> islands)
        {
            IInsetXPlastic insetXPlastic;

            if (!islands.TrueAny())
            {
                return new List<List<List<IntPoint>>>();
            }

            var xPlasticEWUM = sessionSet.Profile.GetInsetXPlasticEWUM(LayerIndex);
            insetXPlastic = _layerStructFactory.CreateInsetXPlastic(sessionSet, _helpers.PolygonOptimizer, AbsoluteZUM, -1);

            var (insetXpOuters, sparseXpOuters, sparseXpInners, xPlasticGaps) = _helpers.InsetPlasticHelper.GenerateInsets(xPlasticEWUM, insetLoopsCount, islands, true, true, true);

            if (sparseXpOuters.TrueAny())
            {
                insetXPlastic.Outers.AddRange(sparseXpOuters);
            }

            if (sparseXpInners.TrueAny())
            {
                insetXPlastic.Inners.AddRange(sparseXpInners);
            }

            if (insetXPlastic.Outers.TrueAny() || insetXPlastic.Inners.TrueAny())
            {
                if (_insetsXPlastic == null)
                {
                    _insetsXPlastic = new List<IInsetXPlastic>();
                }

                _insetsXPlastic.Add(insetXPlastic);
            }

            // Set gaps for current

            if (xPlasticGaps.TrueAny())
            {
                AreaInsetGaps.AddRange(xPlasticGaps);
            }

            return insetXpOuters;
        }

        /// <summary>
        /// Runs the outer/inner merge on every recorded plastic inset object.
        /// </summary>
        public void MergeCloseInsets(SessionSet sessionSet)
        {
            if (_insetsXPlastic.TrueAny())
            {
                foreach (var i in _insetsXPlastic)
                {
                    MergeCloseInsets(i, sessionSet);
                }
            }
        }

        /// <summary>
        /// Pairs Outers[idx] with Inners[idx] and replaces each with TryMergeInsets' result, or
        /// removes it when the result is empty.
        /// </summary>
        private void MergeCloseInsets(IInsetXPlastic i, SessionSet x)
        {
            if (i == null)
            {
                return;
            }

            var xPlasticEWUM = x.Profile.GetInsetXPlasticEWUM(LayerIndex);
            // If the nozzle were 400 and xPlasticEWUM 450, this gives 680 - 450 = 230, which is
            // truncated to long at the call.
            var criticalDiff = x.InsetPlasticSlot.ExtruderP.NozzleDiameterUM * 1.7 - xPlasticEWUM;
            // The walk goes from the highest index down, so a RemoveAt only shifts entries already
            // visited. With 3 outers and 1 inner, indexes 2 and 1 pair an outer with null.
            var idx = Math.Max(i.Outers.Count, i.Inners.Count) - 1;

            for (; idx >= 0; idx--)
            {
                var outer = idx < i.Outers.Count ? i.Outers[idx] : null;
                var inner = idx < i.Inners.Count ? i.Inners[idx] : null;

                var (outerNext, innerNext) = PolygonHelper.TryMergeInsets(outer, inner, (long)criticalDiff, xPlasticEWUM);

                if (outerNext.TrueAny())
                {
                    i.Outers[idx] = outerNext;
                }
                else
                {
                    if (idx < i.Outers.Count)
                    {
                        i.Outers.RemoveAt(idx);
                    }
                }

                if (innerNext.TrueAny())
                {
                    i.Inners[idx] = innerNext;
                }
                else
                {
                    if (idx < i.Inners.Count)
                    {
                        i.Inners.RemoveAt(idx);
                    }
                }
            }
        }
        /// <summary>
        /// When the profile has Inset0 or XP-outer-with-fibre loops, this returns the AllArea
        /// polygon that contains the island's first point, and throws if none does. Otherwise it
        /// returns the island itself. The island must not be empty, or First() throws.
        /// </summary>
        private List<List<IntPoint>> GetAllOuter(List<List<IntPoint>> i)
        {
            if (SessionSet.Profile.Inset0Count != 0 || SessionSet.Profile.InsetXPOuterWithFiberCount != 0)
            {
                var pt = i.First().First();

                foreach (var a in AllArea)
                {
                    if (PolygonHelper.IsInside(pt, a))
                    {
                        return a;
                    }
                }

                throw new Exception();
            }

            return i;
        }

        /// <summary>
        /// Unpack the (area, SessionSet) tuples so they can be used as Select method groups.
        /// </summary>
        private List<List<List<IntPoint>>> ExecGenerateInsetXFiber((List<List<List<IntPoint>>>, SessionSet) i)
        {
            return GenerateInsetXFiber(i.Item2, i.Item1);
        }

        private List<List<List<IntPoint>>> ExecGenerateInsetXPFirstPart((List<List<List<IntPoint>>>, SessionSet) i)
        {
            return GenerateInsetXPFirstPart(i.Item2, i.Item1);
        }

        private List<List<List<IntPoint>>> ExecGenerateInsetXPSecondPart((List<List<List<IntPoint>>>, SessionSet) i)
        {
            return GenerateInsetXPSecondPart(i.Item2, i.Item1);
        }
    }
}
