/*
 * Turns print-preparation steps into postprocessor blocks: heatups for extruders, bed and chamber,
 * unit and positioning modes, fan speeds, custom text, and the full start and end sequences. Each
 * Add method asks blockFactory for a block, updates the tracked state (the slot's Temperature,
 * PrinterState bed or chamber temperature, or fanPercents) and appends the block through AddBlock,
 * so later calls build on the updated values. AddStartPreparation uses one starting slot: it heats
 * fast, sets modes, homes, inserts the printer start text, adds slow bed and chamber heatups, then
 * changes to that slot. AddEndPreparation retracts, cools every extruder, stops the fan, inserts
 * the end codes and cools the bed and chamber.
 */
using Aura.Engine.PostProcessor;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Models;
using Aura.Models.Enums;
using LayersStruct.BlockFactory;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using System.Diagnostics.CodeAnalysis;

namespace LayersStruct.PPBlocksCollection
{
    /// <summary>
    /// Postprocessor blocks collection builder.
    /// </summary>
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder
    {
        public void AddExtruderHeatupSlow(ISEMPPComposite slotC, int temperature)
        {
            // The slot's stored Temperature is passed as the starting value along with the
            // extruder's heatup speed, so it has to be read here before the next line overwrites
            // it with the target.
            var block = blockFactory.CreateHeatupSlow(slotC.SlotIndex, temperature, slotC.Temperature, slotC.ExtruderC.HeatupSpeed.Total);
            slotC.Temperature = temperature;
            AddBlock(block);
        }

        public void AddExtruderHeatupFast(ISEMPPPlastic slotP, int temperature)
        {
            // The fast block carries only the slot and target, but the slot's Temperature is still
            // updated so that a later slow heatup starts from this value.
            var block = blockFactory.CreateHeatupFast(slotP.SlotIndex, temperature);
            slotP.Temperature = temperature;
            AddBlock(block);
        }
        
        public void AddExtruderHeatupFast(ISEMPPComposite slotC, int temperature)
        {
            var block = blockFactory.CreateHeatupFast(slotC.SlotIndex, temperature);            
            slotC.Temperature = temperature;
            AddBlock(block);
        }
        
        [ExcludeFromCodeCoverage]
        public void AddHeatupBedSlow(int temperature, double heatupSpeed)
        {
            // Without a heated table no block is added and PrinterState.BedTemperature stays as it
            // was.
            if (!session.Printer.HasHeatedTable.Total) return;
            
            // The current PrinterState.BedTemperature is the slow block's starting point, so it is
            // read before UpdateBedTemperature replaces it.
            var block = blockFactory.CreateHeatupBedSlow(temperature, PrinterState.BedTemperature, heatupSpeed);
            PrinterState.UpdateBedTemperature(temperature);
            AddBlock(block);
        }
        
        [ExcludeFromCodeCoverage]
        public void AddHeatupBedFast(int temperature)
        {
            if (!session.Printer.HasHeatedTable.Total) return;
            
            var block = blockFactory.CreateHeatupBedFast(temperature);
            PrinterState.UpdateBedTemperature(temperature);
            AddBlock(block);
        }
        
        [ExcludeFromCodeCoverage]
        public void AddHeatupChamberSlow(int temperature, double heatupSpeed)
        {
            if (!session.Printer.HasHeatedChamber.Total) return;
            
            // Chamber blocks also carry the printer's HeatedChamberIndex, and the current chamber
            // temperature is read before it is updated.
            var block = blockFactory.CreateHeatupChamberSlow(temperature, session.Printer.HeatedChamberIndex.Total, PrinterState.ChamberTemperature, heatupSpeed);
            PrinterState.UpdateChamberTemperature(temperature);
            AddBlock(block);
        }
        
        [ExcludeFromCodeCoverage]
        public void AddHeatupChamberFast(int temperature)
        {
            if (!session.Printer.HasHeatedChamber.Total) return;
            
            var block = blockFactory.CreateHeatupChamberFast(temperature, session.Printer.HeatedChamberIndex.Total);
            PrinterState.UpdateChamberTemperature(temperature);
            AddBlock(block);
        }
        
        public void AddSetToMillimeters()
        {
            var block = blockFactory.CreateSetUnitsToMM();
            AddBlock(block);
        }
        
        public void AddSetAbsolutePositioning()
        {
            var block = blockFactory.CreateSetAbsolutePositioning();
            AddBlock(block);
        }
        
        public void AddSetAbsoluteModeExtruder()
        {
            // The mode follows the printer setting: Relative when UseRelativeExtrusionDistances is
            // true, otherwise Absolute.
            var relExtrusionDist = session.Printer.UseRelativeExtrusionDistances.Total
                ? CoordinateMode.Relative
                : CoordinateMode.Absolute;
            
            var block = blockFactory.CreateExtruderCoordinateMode(relExtrusionDist);
            AddBlock(block);
        }
        
        public void AddCustomText(string text)
        {
            var block = blockFactory.CreateCustomTextBlock(text);
            AddBlock(block);
        }
        
        [ExcludeFromCodeCoverage]
        public void AddFanOnInactive(int percent, ISEMPP slot)
        {
            FanOn block = null;
            // Nothing is emitted when the slot's material has print cooling disabled or its
            // extruder has no fan.
            if (!slot.Material.EnablePrintCooling.Total) return;
            if (!slot.Extruder.HasFan.Total) return;
            
            // fanPercents holds the last percent sent to each fan index, so a repeated value adds
            // no block; e.g. fan 1 at 50 asked for 50 gives nothing, asked for 0 stores 0 and
            // emits FanOn(1, 0).
            if (fanPercents[slot.Extruder.FanIndex.Total] == percent) return;
            fanPercents[slot.Extruder.FanIndex.Total] = percent;
            
            block = blockFactory.CreateFanOn(slot.Extruder.FanIndex.Total, percent);            
            
            AddBlock(block);
        }
        
        [ExcludeFromCodeCoverage]
        public void AddFanOnActive(int percent)
        {
            // Only works when PrinterState has an active fan index, and uses the same per-fan
            // cache as AddFanOnInactive.
            if (!PrinterState.ActiveFanIndex.HasValue) return;
            if (fanPercents[PrinterState.ActiveFanIndex.Value] == percent) return;
            
            fanPercents[PrinterState.ActiveFanIndex.Value] = percent;
            
            // A SynchronizeMotions block is placed directly before the FanOn block.
            SynchronizeMotions block2 = blockFactory.CreateSynchronizeMotion();
            AddBlock(block2);
            
            FanOn block = blockFactory.CreateFanOn(PrinterState.ActiveFanIndex.Value, percent);
            AddBlock(block);
        }

        /// <summary>
        /// Adds commands to setup the machine and prepare it for the print.
        /// </summary>
        public void AddStartPreparation()
        {
            // The profile's start code is wrapped in marker lines and emitted first, ahead of any
            // heating.
            var startCode = session.Profile.StartGCode;
            AddProfileStartGCode(startCode);
            
            // If either reinforced flag is set, the composite path with InsetFiberSlot is taken;
            // otherwise the plastic path with Inset0Slot.
            if (!HasReinforcedInfills && !HasReinforcedInsets)
            {
                // Only Plastic slots are used

                var currentSlotP = session.Inset0Slot;
                
                // Chooses first-layer settings when the profile's first layer is thinner than the
                // material's FirstLayersHeight; e.g. FLThickness 0.2 against 0.3 gives true, so
                // TemperatureOnFLs and BedTemperatureOnFLs are used.
                var firstLayerThin =  session.Profile.FLThickness < currentSlotP.Plastic.FirstLayersHeight.Total;
                
                AddExtruderHeatupFast(currentSlotP, firstLayerThin
                    ? currentSlotP.Plastic.TemperatureOnFLs.Total
                    : currentSlotP.Plastic.TemperaturePrint.Total);
                    
                // The fast bed and chamber calls come before homing; the slow calls after the
                // printer start text use the same targets.
                AddHeatupBedFast(firstLayerThin
                    ? currentSlotP.Plastic.BedTemperatureOnFLs.Total
                    : currentSlotP.Plastic.BedTemperature.Total);
                AddHeatupChamberFast(currentSlotP.Plastic.ChamberTemperature.Total);
                
                AddSetToMillimeters();
                AddSetAbsolutePositioning();
                AddSetAbsoluteModeExtruder();
                AddHome();
                AddCustomText(session.Printer.StartGCode.Total);
                
                // The fast call above has already stored this target in PrinterState, so the slow
                // block receives it as both the current and the target temperature.
                AddHeatupBedSlow(firstLayerThin
                        ? currentSlotP.Plastic.BedTemperatureOnFLs.Total
                        : currentSlotP.Plastic.BedTemperature.Total,
                    session.Printer.TableHeatupSpeed.Total);
                AddHeatupChamberSlow(currentSlotP.Plastic.ChamberTemperature.Total,
                    session.Printer.ChamberHeatupSpeed.Total);
                
                // The slot change comes after all heating and before the extrusion reset for every
                // slot.
                ProcessSlotChange(currentSlotP);
                AddResetExtrusionForAllSlots();
            }
            else
            {
                // Only Composite
                
                var currentSlotC = session.InsetFiberSlot;
                
                var firstLayerThin = session.Profile.FLThickness < currentSlotC.Composite.FirstLayersHeight.Total;
                
                AddExtruderHeatupFast(currentSlotC, firstLayerThin
                    ? currentSlotC.Composite.TemperatureOnFLs.Total
                    : currentSlotC.Composite.TemperaturePrint.Total);
                AddHeatupBedFast(firstLayerThin
                    ? currentSlotC.Composite.BedTemperatureOnFLs.Total
                    : currentSlotC.Composite.BedTemperature.Total);
                AddHeatupChamberFast(currentSlotC.Composite.ChamberTemperature.Total);
                
                AddSetToMillimeters();
                AddSetAbsolutePositioning();
                AddSetAbsoluteModeExtruder();
                AddHome();
                AddCustomText(session.Printer.StartGCode.Total);
                
                AddHeatupBedSlow(firstLayerThin
                        ? currentSlotC.Composite.BedTemperatureOnFLs.Total
                        : currentSlotC.Composite.BedTemperature.Total,
                    session.Printer.TableHeatupSpeed.Total);
                AddHeatupChamberSlow(currentSlotC.Composite.ChamberTemperature.Total,
                    session.Printer.ChamberHeatupSpeed.Total);
                
                ProcessSlotChange(currentSlotC);
                AddResetExtrusionForAllSlots();
            }
        }

        /// <summary>
        /// Adds commands to bring machine to more or less stationary state after the print is finished.
        /// </summary>
        public void AddEndPreparation()
        {
            // Only a plastic last slot is retracted, using its tool-change retraction length and
            // retraction speed.
            var slot = GetLastSlot();
            var endCode = session.Profile.EndGCode;
            var printerEndCode = session.Printer.EndGCode.Total;
            
            // Firstly retract the last slot
            if (slot is ISEMPPPlastic slotP)
            {
                AddRetract(slotP, slotP.Plastic.RetractionLengthOnToolChange.Total, slotP.Plastic.RetractionSpeed.Total);
            }

            // Motions are synchronized before every plastic and composite extruder is set to 0
            // through the fast heatup, which also sets each slot's stored temperature to 0.
            AddSyncMotion();
            foreach (var inactiveSlotP in plasticSlots)
            {
                AddExtruderHeatupFast(inactiveSlotP, 0);
            }

            foreach (var inactiveSlotC in compositeSlots)
            {
                AddExtruderHeatupFast(inactiveSlotC, 0);
            }

            // Sends 0 to the lastSlot field's fan, subject to the cooling, fan and cache checks in
            // AddFanOnInactive.
            AddFanOnInactive(0, lastSlot);

            // Profile end code is inserted before the bed and chamber are cooled, while the
            // printer end code comes last.
            AddProfileEndGCode(endCode);

            // Cooling everything
            AddHeatupBedFast(0);
            AddHeatupChamberFast(0);

            AddPrinterEndGCode(printerEndCode);
        }

        /// <summary>
        /// Each of these helpers adds nothing for null or empty text; otherwise it places the text
        /// between two marker lines.
        /// </summary>
        private void AddProfileStartGCode(string p)
        {
            if (string.IsNullOrEmpty(p)) return;
            AddCustomText("#Start GCode -->");
            AddCustomText(p);
            AddCustomText("#<-- Start GCode");
        }
        
        private void AddProfileEndGCode(string p)
        {            
            if (string.IsNullOrEmpty(p)) return;
            AddCustomText("#End GCode -->");
            AddCustomText(p);
            AddCustomText("#<-- End GCode");
        }
        
        /// <summary>
        /// The printer end code is wrapped with "Extruder Activation" marker lines.
        /// </summary>
        private void AddPrinterEndGCode(string p)
        {
            if (string.IsNullOrEmpty(p)) return;
            AddCustomText("#Extruder Activation -->");
            AddCustomText(p);
            AddCustomText("#<-- Extruder Activation");
        }
    }
}
