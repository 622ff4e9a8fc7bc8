/*
 * Writes one layer's print commands into the blocks builder in a fixed order: layer markers and
 * heat-up, then on the first layer fibre preparation, skirt and brim, then the wipe tower, then
 * thick, thin and interface support, and last the per-extruder model entities. It reads PrintTime,
 * ExtrudersEntities and the wipe tower loops, all of which Prepare sets, so Prepare must run for
 * the same layer first. Before each group it switches extruder and fan through the builder helper.
 * Each entity then writes its own blocks into the same builder. When isEmptyLayer is set, the
 * layer stops after the wipe tower with one travel move.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.Services;
using LayersStruct.PrintLayer.ModelPrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using LayersStruct.PPBlocksCollection;
using LayersStruct.PrintLayerFirst;
using MSClipperLib;
using SettingsDB.Enums;
using Aura.Models.Enums;
using Aura.Engine.Util;

namespace LayersStruct.PrintLayer
{
    public partial class PrintLayer
    {
        /// <summary>
        /// The builder is passed by reference, so every nested GenerateBlocksToCollection call
        /// writes into the same instance. isEmptyLayer cuts the layer short after the wipe tower.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void GenerateBlocksToCollection
        (
            ref IPPBlocksCollectionBuilder collectionBuilder, bool isEmptyLayer = false,
            GenerationService generationData = null, CancellationToken token = default(CancellationToken)
        )
        {
            // The builder's current Z and layer are set before any block is added. The marker
            // calls add one to both indices, so the emitted numbering starts at 1 while LayerIndex
            // and MacroLayerIndex start at 0.
            collectionBuilder.CurrentZUM = AbsoluteZUM;
            collectionBuilder.CurrentLayer = LayerIndex;
            collectionBuilder.AddCurrentMacroLayer(MacroLayerIndex + 1);
            collectionBuilder.AddCurrentLayer(LayerIndex + 1);
            // Heat-up commands for the active extruder, bed and chamber are added at the start of
            // every layer, empty ones included.
            collectionBuilder.AddActiveExtruderHeatupFast();
            collectionBuilder.AddBedHeatupFast();
            collectionBuilder.AddChamberHeatupFast();

            // The helper derives a coefficient from the profile's minimum layer time and the time
            // Prepare estimated. PrintTime is then divided by it in place: a coefficient of 0.5
            // turns a 10 s estimate into 20 s. Later fan-speed checks see the adjusted value, and
            // a second call on the same layer would divide again.
            double slowCoefficient = _blocksBuilderHelper.GetSlowCoefficient
                (_sessionSet.Profile.MinLayerTimeForSlowing, PrintTime);
            PrintTime /= slowCoefficient;

            // Only the first layer prints fibre preparation, skirt and brim, in that order.
            if (LayerIndex == 0)
            {
                if (_fiberPreparation != null)
                {
                    // Fibre preparation is emitted only when the builder reports reinforced insets
                    // or infills. It gets coefficient 1.0 and no generation service, so the layer
                    // slowdown does not apply to it.
                    if (collectionBuilder.HasReinforcedInfills || collectionBuilder.HasReinforcedInsets)
                    {
                        collectionBuilder.AddCurrentEntityType(EntityType.FIBER_PREPARATION);
                        _blocksBuilderHelper.ChangeExtruderIfNeed(_sessionSet.InsetFiberSlot, null, collectionBuilder);
                        _blocksBuilderHelper.ChangeFanSpeedIfNeed
                            (_sessionSet.InsetFiberSlot, collectionBuilder, _fiberPreparation, AbsoluteZUM, PrintTime);
                        _fiberPreparation.GenerateBlocksToCollection(ref collectionBuilder, 1.0d, null);
                    }
                }
                if (ModelSkirt != null)
                {
                    collectionBuilder.AddCurrentEntityType(EntityType.SKIRT);
                    _blocksBuilderHelper.ChangeExtruderIfNeed(_sessionSet.SkirtSlot, null, collectionBuilder);
                    _blocksBuilderHelper.ChangeFanSpeedIfNeed
                        (_sessionSet.SkirtSlot, collectionBuilder, ModelSkirt, AbsoluteZUM, PrintTime);
                    ModelSkirt.GenerateBlocksToCollection(ref collectionBuilder, slowCoefficient, generationData);
                }
                if (ModelBrim != null)
                {
                    collectionBuilder.AddCurrentEntityType(EntityType.BRIM);
                    _blocksBuilderHelper.ChangeExtruderIfNeed(_sessionSet.BrimSlot, null, collectionBuilder);
                    _blocksBuilderHelper.ChangeFanSpeedIfNeed
                        (_sessionSet.BrimSlot, collectionBuilder, ModelBrim, AbsoluteZUM, PrintTime);
                    ModelBrim?.GenerateBlocksToCollection(ref collectionBuilder, slowCoefficient, generationData);
                }

                // After the first-layer extras, the builder lifts whichever slot was used last.
                collectionBuilder.ExtruderUp(collectionBuilder.GetLastSlot());
            }

            // The wipe tower runs on every layer that has one, empty layers included, but only
            // when an Inset0 slot is configured. The extruder change receives _wipeTower, while
            // the fan check receives no entity.
            if (_wipeTower != null && _sessionSet.Inset0Slot != null)
            {
                collectionBuilder.AddComment($";Only last extruder need WT material.");
                _blocksBuilderHelper.ChangeExtruderIfNeed(_sessionSet.Inset0Slot, _wipeTower, collectionBuilder);
                _blocksBuilderHelper.ChangeFanSpeedIfNeed
                    (_sessionSet.Inset0Slot, collectionBuilder, null, AbsoluteZUM, PrintTime);
                // Brim loops use first-layer extrusion and speed. Prepare fills
                // WTPrintPolygonsBrim only on layer 0, so on other layers this is the empty list
                // set by the constructor.
                collectionBuilder.AddMovePolygons
                (
                    _sessionSet.Inset0Slot, WTPrintPolygonsBrim
                    , _sessionSet.Profile.Inset0ExtrusionFilamentPerMMFL
                    , _sessionSet.Profile.FLSpeed
                );
                // Tower loops already carry this layer's Z from Prepare and print with Inset0
                // extrusion and speed.
                collectionBuilder.AddMovePolygonsForWT
                (
                    _sessionSet.Inset0Slot, WTPrintPolygons
                    , _sessionSet.Profile.Inset0ExtrusionFilamentPerMM
                    , _sessionSet.Profile.Inset0Speed
                );
                collectionBuilder.AddComment(";End of the modifying extruder.");
            }

            if (isEmptyLayer)
            {
                // An empty layer emits only a travel to the last X and Y at this layer's Z. It
                // then returns before any support or model entity.
                long lastPointX = collectionBuilder.LastPoint.X, lastPointY = collectionBuilder.LastPoint.Y;
                IntPoint travelPoint = new IntPoint(lastPointX, lastPointY, AbsoluteZUM);
                collectionBuilder.AddTravel
                    (collectionBuilder.GetLastSlot(), travelPoint, _sessionSet.Profile.DoZHop);
                return;
            }

            // Support groups go thick, then thin, then interface. Each group changes extruder
            // once, while the fan check runs per island with that island passed in.
            if (SupportThick != null && SupportThick.Any())
            {
                collectionBuilder.AddCurrentEntityType(EntityType.SUPPORT_THICK);
                _blocksBuilderHelper.ChangeExtruderIfNeed(_sessionSet.SupportSlot, _wipeTower, collectionBuilder);
                foreach (ISupportIsland thick in SupportThick)
                {
                    _blocksBuilderHelper.ChangeFanSpeedIfNeed
                        (_sessionSet.SupportSlot, collectionBuilder, thick, AbsoluteZUM, PrintTime);
                    thick.GenerateBlocksToCollection(ref collectionBuilder, slowCoefficient, generationData);
                }
            }

            if (SupportThin != null && SupportThin.Any())
            {
                collectionBuilder.AddCurrentEntityType(EntityType.SUPPORT_THIN);
                _blocksBuilderHelper.ChangeExtruderIfNeed(_sessionSet.SupportSlot, _wipeTower, collectionBuilder);
                foreach (ISupportIsland thin in SupportThin)
                {
                    _blocksBuilderHelper.ChangeFanSpeedIfNeed
                        (_sessionSet.SupportSlot, collectionBuilder, thin, AbsoluteZUM, PrintTime);
                    thin.GenerateBlocksToCollection(ref collectionBuilder, slowCoefficient, generationData);
                }
            }

            if (SupportInterface != null && SupportInterface.Any())
            {
                collectionBuilder.AddCurrentEntityType(EntityType.SUPPORT_INTERFACE);
                _blocksBuilderHelper.ChangeExtruderIfNeed(_sessionSet.InterfaceSupportSlot, _wipeTower, collectionBuilder);
                foreach (ISupportIsland interf in SupportInterface)
                {
                    _blocksBuilderHelper.ChangeFanSpeedIfNeed
                        (_sessionSet.InterfaceSupportSlot, collectionBuilder, interf, AbsoluteZUM, PrintTime);
                    interf.GenerateBlocksToCollection(ref collectionBuilder, slowCoefficient, generationData);
                }
            }

            // Entries are taken in the order Prepare built them. The extruder is switched once per
            // entry, and every entity in that entry prints with it.
            if (ExtrudersEntities != null && ExtrudersEntities.Any())
                foreach (ExtruderEntities extruderEntities in ExtrudersEntities)
                {
                    _blocksBuilderHelper.ChangeExtruderIfNeed(extruderEntities.Extruder, _wipeTower, collectionBuilder);
                    foreach (IGenerateBlocks entity in extruderEntities.Entities)
                    {
                        // These type checks are not exclusive: an entity implementing several of
                        // these interfaces gets one marker per match, in the order listed.
                        if (entity is IInset0Plastic)
                            collectionBuilder.AddCurrentEntityType(EntityType.INSET0);
                        if (entity is IMicroInfill)
                            collectionBuilder.AddCurrentEntityType(EntityType.MICRO_INFILL_P);
                        if (entity is IOverhangMicroInfill)
                            collectionBuilder.AddCurrentEntityType(EntityType.OVERHANG_MICRO_INFILL);
                        if (entity is IOverhangSolidInfill)
                            collectionBuilder.AddCurrentEntityType(EntityType.OVERHANG_SOLID_INFILL);
                        if (entity is IInsetXPlastic)
                            collectionBuilder.AddCurrentEntityType(EntityType.INSET_XP);
                        if (entity is ISolidInfill)
                            collectionBuilder.AddCurrentEntityType(EntityType.INFILL_SOLID_P);
                        if (entity is ICellularInfill)
                            collectionBuilder.AddCurrentEntityType(EntityType.INFILL_CELLULAR_P);
                        if (entity is IInsetXFiber)
                            collectionBuilder.AddCurrentEntityType(EntityType.INSET_XF);
                        if (entity is IFiberInfill)
                            collectionBuilder.AddCurrentEntityType(EntityType.INFILL_FIBER);

                        // The fan check runs per entity, after its type marker and before its
                        // motion settings.
                        _blocksBuilderHelper.ChangeFanSpeedIfNeed
                            (extruderEntities.Extruder, collectionBuilder, entity, AbsoluteZUM, PrintTime);

                        // Acceleration
                        if (_sessionSet.Printer.UseAccelerations.Total)
                            if (entity is IInset0Plastic || entity is IMicroInfill || entity is IOverhangMicroInfill)
                            {
                                // Inset0, micro infill and overhang micro infill use
                                // Inset0Acceleration. A command is added only when the value
                                // differs from the builder's CurrentAcceleration, so consecutive
                                // entities of the same kind emit it once.
                                if (collectionBuilder.CurrentAcceleration != _sessionSet.Printer.Inset0Acceleration.Total)
                                    collectionBuilder.AddSetAcceleration(_sessionSet.Printer.Inset0Acceleration.Total);
                            }
                            else
                            {
                                // This else pairs with the inner type check, so with
                                // UseAccelerations off no acceleration command is emitted at all.
                                if (collectionBuilder.CurrentAcceleration != _sessionSet.Printer.RegularAcceleration.Total)
                                    collectionBuilder.AddSetAcceleration(_sessionSet.Printer.RegularAcceleration.Total);
                            }

                        // Jerks
                        if (_sessionSet.Printer.UseJerks.Total)
                            if (entity is IInset0Plastic || entity is IMicroInfill || entity is IOverhangMicroInfill)
                            {
                                // Jerk follows the same split and the same skip-if-unchanged check
                                // against CurrentJerk.
                                if (collectionBuilder.CurrentJerk != _sessionSet.Printer.Inset0Jerk.Total)
                                    collectionBuilder.AddSetJerk(_sessionSet.Printer.Inset0Jerk.Total);
                            }
                            else
                            {
                                // As with acceleration, this else belongs to the type check, so
                                // with UseJerks off no jerk is set.
                                if (collectionBuilder.CurrentJerk != _sessionSet.Printer.RegularJerk.Total)
                                    collectionBuilder.AddSetJerk(_sessionSet.Printer.RegularJerk.Total);
                            }

                        // Each entity gets the layer coefficient and writes its blocks once the
                        // marker, fan, acceleration and jerk are in place.
                        entity.GenerateBlocksToCollection
                            (ref collectionBuilder, slowCoefficient, generationData);
                    }
                }
        }
    }
}
