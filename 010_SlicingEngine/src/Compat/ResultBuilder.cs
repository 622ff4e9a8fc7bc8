/*
 * Packages the output of a generation run into a GenerationResultDTO. It maps post-processor
 * blocks and print layers through EngineMapper. It also builds two views of material use from the
 * same SessionSet and slot list: a dictionary keyed by entity type and a per-slot list of extruder
 * and material records. BuildGenerationResult is the single public entry point, and it calls the
 * two private builders. Each builder walks slotsData in order and reads the session's slot
 * assignments and settings entities without changing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Models.DTO.Engine;
using Aura.Models.Entities;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using LayersStruct.PrintLayer;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.ValueGeneric;
using EntityPrintData = Aura.Models.Entities.PrintData.EntityPrintData;
using ExtruderPrintData = Aura.Models.Entities.PrintData.ExtruderPrintData;
using MaterialPrintData = Aura.Models.Entities.PrintData.MaterialPrintData;

namespace SlicingEngine.Compat {
    public class ResultBuilder : IGenerationResultBuilder {
        /// <summary>
        /// Combines the mapped sequences, the two built collections and the run's total time into
        /// one DTO. The literal 0 is passed through unchanged.
        /// </summary>
        public virtual IGenerationResult BuildGenerationResult(SessionSet ss, string gCode, List<PrintLayerMacro> printLayers, List<PPBlock> blocks, List<SlotData> slotsData, TimeConsumption timeConsumption, int totalLayers) {
            // DateTime.Now is the machine's local time, not UTC, so the stamp depends on the
            // host's time zone.
            DateTime generationDT = DateTime.Now;

            // The explicit Func casts choose the matching EngineMapper.Map overload for each
            // element type. Select is deferred, so mapping runs only when the DTO or its consumer
            // enumerates the sequences, not at this line.
            return new GenerationResultDTO(generationDT, gCode, blocks.Select((Func<PPBlock, PPBlockDTO>) EngineMapper.Map), printLayers.Select((Func<PrintLayerMacro, PrintLayerMacroDTO>) EngineMapper.Map), BuildEPD(ss, slotsData, timeConsumption), BuildTPD(slotsData, ss.CurrentSessionPSEMs, ss.CurrentSessionCSEMs), 0, timeConsumption.TotalAmountTime);
        }

        /// <summary>
        /// For each slot, checks every role slot on the session. Where a role's SlotIndex equals
        /// the slot's Index, it adds one entry per entity type that role prints. A null role slot
        /// is skipped because the null-conditional comparison is then false. Every entry for a slot
        /// shares the same slot.Consumption object and gets its own time figure from
        /// timeConsumption. If two slots in the list share an index, Dictionary.Add throws
        /// ArgumentException on the repeated entity type.
        /// </summary>
        private Dictionary<EntityType, EntityPrintData> BuildEPD(SessionSet ss, List<SlotData> slotsData, TimeConsumption timeConsumption) {
            Dictionary<EntityType, EntityPrintData> entitiesPrintData = new Dictionary<EntityType, EntityPrintData>();
            // A copy keyed by entity type; each indexer lookup below throws KeyNotFoundException
            // when a matched entity type has no size in EntitySizes.
            var entityTypeSize = ss.EntitySizes.ToDictionary(x => x.Key, x => x.Value);
            foreach (SlotData slot in slotsData) {

                // The Inset0 role covers four entity types with one plastic and extruder. For
                // example, if Inset0Slot.SlotIndex is 1 and slots 0 and 1 are listed, all four
                // entries are added while visiting slot 1.
                if (ss.Inset0Slot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.INSET0, new EntityPrintData(EntityType.INSET0, ss.Inset0Slot.Plastic.Compat(), slot.Consumption, slot.Index, ss.Inset0Slot.Extruder.Name.Total, entityTypeSize[EntityType.INSET0], timeConsumption.Inset0Consumption));
                    entitiesPrintData.Add(EntityType.MICRO_INFILL_P, new EntityPrintData(EntityType.MICRO_INFILL_P, ss.Inset0Slot.Plastic.Compat(), slot.Consumption, slot.Index, ss.Inset0Slot.Extruder.Name.Total, entityTypeSize[EntityType.MICRO_INFILL_P], timeConsumption.MicroInfillConsumption));
                    entitiesPrintData.Add(EntityType.WIPE_TOWER, new EntityPrintData(EntityType.WIPE_TOWER, ss.Inset0Slot.Plastic.Compat(), slot.Consumption, slot.Index, ss.Inset0Slot.Extruder.Name.Total, entityTypeSize[EntityType.WIPE_TOWER], timeConsumption.WipeTowerConsumption));
                    entitiesPrintData.Add(EntityType.OVERHANG_MICRO_INFILL, new EntityPrintData(EntityType.OVERHANG_MICRO_INFILL, ss.Inset0Slot.Plastic.Compat(), slot.Consumption, slot.Index, ss.Inset0Slot.Extruder.Name.Total, entityTypeSize[EntityType.OVERHANG_MICRO_INFILL], timeConsumption.OverhangMicroInfillConsumption));
                }

                // Several roles may point at the same slot index; each matching block adds its own
                // entries for that one slot.
                if (ss.InsetPlasticSlot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.INSET_XP, new EntityPrintData(EntityType.INSET_XP, ss.InsetPlasticSlot.Plastic.Compat(), slot.Consumption, slot.Index, ss.InsetPlasticSlot.Extruder.Name.Total, entityTypeSize[EntityType.INSET_XP], timeConsumption.InsetXPConsumption));
                }

                // Solid infill and overhang solid infill share the InfillSolidSlot material and
                // extruder, but each takes its own time from timeConsumption.
                if (ss.InfillSolidSlot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.INFILL_SOLID_P, new EntityPrintData(EntityType.INFILL_SOLID_P, ss.InfillSolidSlot.Plastic.Compat(), slot.Consumption, slot.Index, ss.InfillSolidSlot.Extruder.Name.Total, entityTypeSize[EntityType.INFILL_SOLID_P], timeConsumption.InfillSolidPlasticConsumption));
                    entitiesPrintData.Add(EntityType.OVERHANG_SOLID_INFILL, new EntityPrintData(EntityType.OVERHANG_SOLID_INFILL, ss.InfillSolidSlot.Plastic.Compat(), slot.Consumption, slot.Index, ss.InfillSolidSlot.Extruder.Name.Total, entityTypeSize[EntityType.OVERHANG_SOLID_INFILL], timeConsumption.OverhangSolidInfillConsumption));
                }

                if (ss.InfillPlasticCellularSlot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.INFILL_CELLULAR_P, new EntityPrintData(EntityType.INFILL_CELLULAR_P, ss.InfillPlasticCellularSlot.Plastic.Compat(), slot.Consumption, slot.Index, ss.InfillPlasticCellularSlot.Extruder.Name.Total, entityTypeSize[EntityType.INFILL_CELLULAR_P], timeConsumption.InfillCellularPlasticConsumption));
                }

                // Thick and thin support both come from SupportSlot.
                if (ss.SupportSlot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.SUPPORT_THICK, new EntityPrintData(EntityType.SUPPORT_THICK, ss.SupportSlot.Plastic.Compat(), slot.Consumption, slot.Index, ss.SupportSlot.Extruder.Name.Total, entityTypeSize[EntityType.SUPPORT_THICK], timeConsumption.SupportThickConsumption));
                    entitiesPrintData.Add(EntityType.SUPPORT_THIN, new EntityPrintData(EntityType.SUPPORT_THIN, ss.SupportSlot.Plastic.Compat(), slot.Consumption, slot.Index, ss.SupportSlot.Extruder.Name.Total, entityTypeSize[EntityType.SUPPORT_THIN], timeConsumption.SupportThinConsumption));
                }

                if (ss.InterfaceSupportSlot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.SUPPORT_INTERFACE, new EntityPrintData(EntityType.SUPPORT_INTERFACE, ss.InterfaceSupportSlot.Plastic.Compat(), slot.Consumption, slot.Index, ss.InterfaceSupportSlot.Extruder.Name.Total, entityTypeSize[EntityType.SUPPORT_INTERFACE], timeConsumption.SupportInterfaceConsumption));
                }

                if (ss.BrimSlot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.BRIM, new EntityPrintData(EntityType.BRIM, ss.BrimSlot.Plastic.Compat(), slot.Consumption, slot.Index, ss.BrimSlot.Extruder.Name.Total, entityTypeSize[EntityType.BRIM], timeConsumption.BrimConsumption));
                }

                if (ss.SkirtSlot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.SKIRT, new EntityPrintData(EntityType.SKIRT, ss.SkirtSlot.Plastic.Compat(), slot.Consumption, slot.Index, ss.SkirtSlot.Extruder.Name.Total, entityTypeSize[EntityType.SKIRT], timeConsumption.SkirtConsumption));
                }

                // Fiber roles take their material from Composite rather than Plastic; fiber
                // preparation is counted under the same slot as the fiber inset.
                if (ss.InsetFiberSlot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.INSET_XF, new EntityPrintData(EntityType.INSET_XF, ss.InsetFiberSlot.Composite.Compat(), slot.Consumption, slot.Index, ss.InsetFiberSlot.Extruder.Name.Total, entityTypeSize[EntityType.INSET_XF], timeConsumption.InsetXFConsumption));
                    entitiesPrintData.Add(EntityType.FIBER_PREPARATION, new EntityPrintData(EntityType.FIBER_PREPARATION, ss.InsetFiberSlot.Composite.Compat(), slot.Consumption, slot.Index, ss.InsetFiberSlot.Extruder.Name.Total, entityTypeSize[EntityType.FIBER_PREPARATION], timeConsumption.FiberPreparationConsumption));
                }

                // Last role check; entity types whose role slot matches no listed slot are absent
                // from the result.
                if (ss.InfillFiberSlot?.SlotIndex == slot.Index) {
                    entitiesPrintData.Add(EntityType.INFILL_FIBER, new EntityPrintData(EntityType.INFILL_FIBER, ss.InfillFiberSlot.Composite.Compat(), slot.Consumption, slot.Index, ss.InfillFiberSlot.Extruder.Name.Total, entityTypeSize[EntityType.INFILL_FIBER], timeConsumption.InfillCompositeConsumption));
                }
            }

            return entitiesPrintData;
        }

        /// <summary>
        /// Build Slots Print Data
        /// </summary>
        /// <returns>The slots print data.</returns>
        /// <param name="slotsData">Slots data.</param>
        /// <param name="psems">Psems.</param>
        /// <param name="csems">Csems.</param>
        private List<SlotPrintData> BuildTPD(List<SlotData> slotsData, List<ISEMPPPlastic> psems, List<ISEMPPComposite> csems) {
            // One entry per plastic or composite slot, in the order of slotsData.
            List<SlotPrintData> slotsPrintData = new List<SlotPrintData>();
            foreach (SlotData slot in slotsData) {
                if (slot.SlicingType == SlotSlicingType.PLASTIC) {
                    // First throws InvalidOperationException when no plastic session entry has
                    // this slot's index; if several match, only the first is used.
                    ISEMPPPlastic sem = psems.First(x => x.SlotIndex == slot.Index);
                    ExtruderPrintData epd = new ExtruderPrintData(sem.SlotIndex, sem.ExtruderP.Name.Total);
                    // The plastic amount comes from the slot's whole consumption total; the
                    // remaining arguments are copied from the plastic's settings values.
                    MaterialPrintData pmpd = new MaterialPrintData(sem.Plastic.Name.Total, MaterialType.PLASTIC, slot.Consumption.TotalAmountPlastic, sem.Plastic.FilamentDiameter.Total, sem.Plastic.Density.Total, sem.Plastic.SpoolWeight.Total, sem.Plastic.CostPerSpool.Total);
                    slotsPrintData.Add(new SlotPrintData(slot.SlicingType, epd, new List<MaterialPrintData> {
                        pmpd
                    }));
                }

                // A slot whose SlicingType is neither PLASTIC nor COMPOSITE matches neither branch
                // and adds nothing to the list.
                if (slot.SlicingType == SlotSlicingType.COMPOSITE) {
                    // Same lookup rule as the plastic branch, against the composite entries.
                    ISEMPPComposite sem = csems.First(x => x.SlotIndex == slot.Index);
                    ExtruderPrintData epd = new ExtruderPrintData(sem.SlotIndex, sem.ExtruderC.Name.Total);
                    // A composite slot reports its matrix plastic as a separate PLASTIC material,
                    // using the composite's plastic-side settings and the slot's plastic total.
                    MaterialPrintData pmpd = new MaterialPrintData(sem.Composite.PlasticName.Total, MaterialType.PLASTIC, slot.Consumption.TotalAmountPlastic, sem.Composite.PlasticDiameter.Total, sem.Composite.PlasticDensity.Total, sem.Composite.PlasticSpoolWeight.Total, sem.Composite.PlasticCostPerSpool.Total);
                    // The fiber record fills the same constructor positions with LinearDensity and
                    // FiberSpoolLength where the plastic record passes density and spool weight,
                    // and it uses the slot's fiber total.
                    MaterialPrintData fmpd = new MaterialPrintData(sem.Composite.FiberName.Total, MaterialType.FIBER, slot.Consumption.TotalAmountFiber, sem.Composite.FiberDiameter.Total, sem.Composite.LinearDensity.Total, sem.Composite.FiberSpoolLength.Total, sem.Composite.CostPerSpool.Total);
                    // Material order is plastic first, then fiber.
                    slotsPrintData.Add(new SlotPrintData(slot.SlicingType, epd, new List<MaterialPrintData> {
                        pmpd, fmpd
                    }));
                }
            }

            // The list can be empty when slotsData is empty or holds no plastic or composite
            // slots.
            return slotsPrintData;
        }
    }
}
