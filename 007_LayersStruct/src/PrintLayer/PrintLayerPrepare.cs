/*
 * Plans one layer before output by ordering and timing each printable group, then storing the
 * summed time as PrintTime. Fibre preparation, skirt, brim and the three support kinds are
 * prepared in the order GenerateBlocksToCollection prints them. A single last-point reference is
 * handed from each group to the next. The support fields are replaced by the lists the helper
 * returns. It then clones the wipe tower loops at this layer's Z and rebuilds ExtrudersEntities.
 * Where the fibre pass sits relative to the plastic shells depends on the profile's
 * FiberPrintOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura.Engine.Util.GeometryBasics;
using LayersStruct.PPBlocksCollection;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using MSClipperLib;
using SettingsDB.Enums;
using Aura.Models.Enums;
using SettingsDB.Settings.PrintSettings;
using Aura.Engine.Util;

namespace LayersStruct.PrintLayer
{
    public partial class PrintLayer
    {
        /// <summary>
        /// lastPointRef is passed by reference through every preparation call in turn, so each
        /// group is planned from the point the previous one left. Every call returns a time that is
        /// added to totalTimeSlowdown.
        /// </summary>
        public void Prepare
        (
            IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef
            , CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            _collectionBuilder = collectionBuilder;
            bool isReinforced = collectionBuilder.HasReinforcedInfills || collectionBuilder.HasReinforcedInsets;
            double totalTimeSlowdown = 0;
            // Islands from all models that have any are flattened into one list, which the
            // entity-filling passes below share.
            List<IPrintIsland> islands = Models.Where(p => p.Islands != null && p.Islands.Any())
                .Select(p => p.Islands).ToList().Flatten();

            if (_fiberPreparation != null)
                totalTimeSlowdown +=
                    _fiberPreparation.Prepare(collectionBuilder, ref lastPointRef);

            if (ModelSkirt != null)
                totalTimeSlowdown +=
                    ModelSkirt.Prepare(collectionBuilder, ref lastPointRef);

            if (ModelBrim != null)
                totalTimeSlowdown += ModelBrim.Prepare(collectionBuilder, ref lastPointRef);

            if (_supportThick.TrueAny())
            {
                // The helper works on IGenerateBlocks, so each support list is copied into that
                // type and the result is cast back. Item1 is the prepared list that replaces the
                // field, and Item2 is its time.
                List<IGenerateBlocks> tmpItem1 = new List<IGenerateBlocks>();
                tmpItem1.AddRange(_supportThick);
                var retFromFunc = _blocksBuilderHelper.PrepareEntities
                    (collectionBuilder, tmpItem1, ref lastPointRef, cancellationToken);
                _supportThick = retFromFunc.Item1.Cast<ISupportIsland>().ToList();
                totalTimeSlowdown += retFromFunc.Item2;
            }

            if (_supportThin.TrueAny())
            {
                List<IGenerateBlocks> tmpItem1 = new List<IGenerateBlocks>();
                tmpItem1.AddRange(_supportThin);
                var retFromFunc = _blocksBuilderHelper.PrepareEntities
                    (collectionBuilder, tmpItem1, ref lastPointRef, cancellationToken);
                _supportThin = retFromFunc.Item1.Cast<ISupportIsland>().ToList();
                totalTimeSlowdown += retFromFunc.Item2;
            }

            if (_supportInterfaces.TrueAny())
            {
                List<IGenerateBlocks> tmpItem1 = new List<IGenerateBlocks>();
                tmpItem1.AddRange(_supportInterfaces);
                var retFromFunc = _blocksBuilderHelper.PrepareEntities
                    (collectionBuilder, tmpItem1, ref lastPointRef, cancellationToken);
                _supportInterfaces = retFromFunc.Item1.Cast<ISupportIsland>().ToList();
                totalTimeSlowdown += retFromFunc.Item2;
            }

            // HasInset0 is reset on each call. It is set only when a wipe tower exists and some
            // model has an island whose Inset0 plastic has outer or inner loops; without a tower
            // it stays false.
            HasInset0 = false;

            if (_wipeTower != null)
            {
                foreach (IModelPrintLayer layer in Models)
                    if (layer.Islands.TrueAny() && layer.Islands.Count(p =>
                            p.Insets0Plastic != null && p.Insets0Plastic.Count(i =>
                                                         i.Outers.TrueAny() || i.Inners.TrueAny()) > 0) > 0)
                    {
                        HasInset0 = true;
                        break;
                    }

                if (LayerIndex == 0)
                {
                    // The tower loops are built once at Z 0; each layer prints a copy raised to its
                    // own Z. On layer 0 they are timed at first-layer speed and the brim is added.
                    WTPrintPolygons = _wipeTower.PrintPolygons.Clone();
                    WTPrintPolygons.ForEach(l => l.SetZ(AbsoluteZUM));
                    WTPrintPolygonsBrim = _wipeTower.Brim.Clone();
                    WTPrintPolygonsBrim.ForEach(l => l.SetZ(AbsoluteZUM));
                    totalTimeSlowdown += collectionBuilder.GetTimeForSegments(WTPrintPolygons, _sessionSet.Profile.FLSpeed);
                    totalTimeSlowdown += collectionBuilder.GetTimeForSegments(WTPrintPolygonsBrim, _sessionSet.Profile.FLSpeed);
                }
                else
                {
                    WTPrintPolygons = _wipeTower.PrintPolygons.Clone();
                    WTPrintPolygons.ForEach(l => l.SetZ(AbsoluteZUM));
                    totalTimeSlowdown += collectionBuilder.GetTimeForSegments(WTPrintPolygons, _sessionSet.Profile.Inset0Speed);
                }
            }

            // ExtrudersEntities is rebuilt on every call. With FiberPrintOrder FiberFirst, fibre
            // entities go in before the plastic shells.
            ExtrudersEntities = new List<ExtruderEntities>();
            if (isReinforced)
                if (_sessionSet.Profile.FiberPrintOrder == FiberPrintOrder.FiberFirst)
                    totalTimeSlowdown += FillExtrudersEntity(islands, ref lastPointRef);

            List<ISEMPPPlastic> generalExtruders;
            // Creation of generalExtruders
            if (LayerIndex == 0)
            {
                // Layer 0 puts the Inset0 slot first and adds every slot flagged INSET0. Later
                // layers use the inset plastic slot plus every slot flagged INSET_XP.
                ISEMPPPlastic inset0Slot = _sessionSet.Inset0Slot;
                generalExtruders = _sessionSet.CurrentSessionPSEMs
                    .Where(slot => slot.EntityType.HasFlag(EntityType.INSET0)).ToList();
                generalExtruders.Insert(0, inset0Slot);
            }
            else
            {
                ISEMPPPlastic insetPlasticSlot = _sessionSet.InsetPlasticSlot;
                generalExtruders = _sessionSet.CurrentSessionPSEMs
                    .Where(slot => slot.EntityType.HasFlag(EntityType.INSET_XP)).ToList();
                generalExtruders.Insert(0, insetPlasticSlot);
            }

            // Distinct keeps first occurrences, so the designated slot stays at index 0. With A
            // and B both flagged and B designated, B, A, B becomes B, A.
            generalExtruders = generalExtruders.Distinct().ToList();

            EntityType insetForExtruders = EntityType.MICRO_INFILL_P | EntityType.INSET_XP | EntityType.INFILL_SOLID_P
                                           | EntityType.INFILL_CELLULAR_P | EntityType.OVERHANG_MICRO_INFILL
                                           | EntityType.OVERHANG_SOLID_INFILL;
            // The order per FiberPrintOrder is as follows. FiberFirst gives fibre, then all
            // plastic. FiberLast gives all plastic, then fibre. FiberBeforeInset0 gives plastic
            // without Inset0, then fibre, then a separate Inset0 pass. Any other value adds no
            // fibre pass.
            if (isReinforced)
            {
                // With FiberBeforeInset0, Inset0 is left out of this pass and printed in a
                // separate pass after the fibre.
                if (_sessionSet.Profile.FiberPrintOrder != FiberPrintOrder.FiberBeforeInset0)
                    insetForExtruders |= EntityType.INSET0;
            }
            else
                insetForExtruders |= EntityType.INSET0;

            // Fill shell extruder block
            // generalExtruders[0] - that extruder uses then we print inset0
            // generalExtruders[1-...] - that extruders make layers
            totalTimeSlowdown += FillGeneralExtrudersBlock(generalExtruders, insetForExtruders,
                islands, ref lastPointRef);

            // With FiberLast or FiberBeforeInset0, fibre entities are added after
            // the plastic shells.
            if (isReinforced)
                if ((_sessionSet.Profile.FiberPrintOrder == FiberPrintOrder.FiberBeforeInset0)
                    || (_sessionSet.Profile.FiberPrintOrder == FiberPrintOrder.FiberLast))
                    totalTimeSlowdown += FillExtrudersEntity(islands, ref lastPointRef);

            // This repeats the reinforced test against the builder and adds only the Inset0 pass
            // that was left out above.
            if (collectionBuilder.HasReinforcedInfills || collectionBuilder.HasReinforcedInsets)
                if (_sessionSet.Profile.FiberPrintOrder == FiberPrintOrder.FiberBeforeInset0)
                    totalTimeSlowdown += FillGeneralExtrudersBlock(generalExtruders, 
                        EntityType.INSET0, islands, ref lastPointRef);

            // PrintTime is overwritten rather than added to, so each Prepare replaces the previous
            // estimate before GenerateBlocksToCollection scales it.
            PrintTime = totalTimeSlowdown;
        }
    }
}
