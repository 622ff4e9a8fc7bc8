/*
 * Appends post-processor blocks for machine-level commands to the block list: the extruder change
 * sequence, extrusion resets, fast heat-ups, acceleration and jerk, layer markers, parking and
 * fiber cutting. Most methods create a block through blockFactory and pass it to AddBlock. The
 * temperature, acceleration and jerk methods first compare the target with PrinterState, so a
 * command that would not change the tracked value emits nothing. AddChangeExtruder chains many
 * helper calls in an order that matters, and AddCut rewrites blocks that were already emitted,
 * splitting a move so a cut command can be inserted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.PostProcessor;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Models.Enums;
using LayersStruct.BlockFactory;
using LayersStruct.PrintLayer;
using SettingsDB.Enums;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.ValueGeneric;

namespace LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder
	{
	    /// <summary>
	    /// Runs the tool-change sequence in a fixed order: retract and lift the old extruder, park
	    /// it, set temperatures, and clear it at the wipe tower. Only then does it switch tools,
	    /// unpark if there is no tower, and clear the new extruder. The custom G-code before and
	    /// after the change is read once at the start and emitted only when it is not empty.
	    /// </summary>
	    public void AddChangeExtruder(ISEMPP newSlot, IWipeTower wt = null)
	    {
	        var customCode = session.Printer.GCodeBeforeExtruderChange.Total;
            var customCodeAfter = session.Printer.GCodeAfterExtruderChange.Total;

	        // The previous slot is captured before ChangeExtruderToNew runs, so the retract, lift,
	        // park and clearing steps all refer to the extruder that was in use before the change.
	        ISEMPP realOldSlot = GetLastSlot();

            UpdateFanIndex(newSlot);

            AddComment(ResourceStringLoader.od(36154));

            if (!string.IsNullOrEmpty(customCode))
                AddCustomText(customCode);
	        
	        AddSyncMotion();

	        AddRetractForOldExtruder(realOldSlot);

            // On the first change there may be no previous slot, and the new slot is lifted
            // instead.
            ExtruderUp(realOldSlot ?? newSlot);

            ParkOnChangeExtruder(realOldSlot, wt);

            CoolInactiveExtruders(newSlot);

            SwitchOffActiveFan(newSlot);

	        AddPreheat(newSlot);

            HeatUpActiveExtruder(newSlot);

            if (session.Printer.DoUnretractBeforeToolChange.Total)
                AddUnretractAndRetractForNewExtruder(newSlot);

            ClearExtruderAtWipeTower(realOldSlot, CurrentZUM, wt);

            SwitchOffInactiveExtruder(newSlot);

            ChangeExtruderToNew(newSlot, realOldSlot, false);

            // When no wipe tower is given, an unparking block follows the switch. When a tower is
            // given, no unparking block is emitted here.
            if (wt == null)
                AddUnparking();

            ClearExtruderAtWipeTower(newSlot, CurrentZUM, wt);

            if (!string.IsNullOrEmpty(customCodeAfter))
                AddCustomText(customCodeAfter);

            AddComment(ResourceStringLoader.od(36300));
        }

	    /// <summary>
	    /// A plastic slot has one feeder and gets one reset block. A composite slot gets two, one
	    /// for plastic and one for fiber.
	    /// </summary>
	    private void AddResetExtrusionForAllSlots()
	    {
	        foreach (var datum in plasticSlots)
                AddResetExtrusionP(datum);

	        foreach (var datum in compositeSlots)
	        {
	            AddResetExtrusionP(datum);
	            AddResetExtrusionF(datum);
	        }
	    }

	    /// <summary>
	    /// Resets the slot's plastic consumption directly through its Consumption object. The
	    /// composite overload instead goes through PrinterState, which also adds the amount to the
	    /// total.
	    /// </summary>
	    public void AddResetExtrusionP(ISEMPPPlastic data)
	    {
	        var reset1 = blockFactory.CreateResetExtrusion(data.SlotIndex, FeederType.PLASTIC);

            PrinterState.GetSlotById(data.SlotIndex).Consumption.ResetAmountPlastic();

            AddBlock(reset1);
	    }

        public void AddResetExtrusionP(ISEMPPComposite data)
        {
            var reset1 = blockFactory.CreateResetExtrusion(data.SlotIndex, FeederType.PLASTIC);

            PrinterState.ResetAmountPlasticAndAddToTotalBySlotId(data.SlotIndex);

            AddBlock(reset1);
        }

        public void AddResetExtrusionF(ISEMPPComposite data)
        {
            var reset2 = blockFactory.CreateResetExtrusion(data.SlotIndex, FeederType.FIBER);

            PrinterState.ResetAmountFiberAndAddToTotalBySlotId(data.SlotIndex);

            AddBlock(reset2);
        }

        public ISEMPP GetLastSlot()
        {
            return lastSlot;
        }

        [ExcludeFromCodeCoverage]
        public void AddComment(string comment)
        {
            var commBlock = blockFactory.CreateComment(comment);

            AddBlock(commBlock);
        }

        public void AddCurrentEntityType(EntityType entityType)
        {
            PrinterState.CurrentEntityType = entityType;

            var cet = blockFactory.CreateCurrentEntityType(entityType);
            
            AddBlock(cet);
        }

        public double GetTimeForSegments(List<Segment> polygon, int moveSpeed)
        {
            return PolygonHelper.GetTime(polygon, moveSpeed);
        }

        /// <summary>
        /// Total time is the print time of each polygon at moveSpeed plus the travel time across
        /// each gap between consecutive polygons at the printer's XY travel speed. Each gap time is
        /// rounded to three decimals. For example, a gap of 10 at travel speed 100 adds 0.1. With
        /// zero or one polygon the loop does not run, so no gap time is added.
        /// </summary>
        public double GetTimeForSegments(List<List<Segment>> polygons, int moveSpeed)
        {
            double time = 0;

            int i = 0;

            var overPrintFunc = new Func<List<Segment>, double>(item => PolygonHelper.GetTime(item, moveSpeed));

            while (i < polygons.Count - 1)
            {
                var polygon1 = polygons[i];

                var polygon2 = polygons[i + 1];

                // The gap runs from the end of one polygon to the start of the next.
                var notVisibleSegment = new Segment(polygon1.Last().EndPoint, polygon2.First().StartPoint);

                time += Math.Round(notVisibleSegment.Length / session.Printer.TravelSpeedXY.Total, 3);

                i++;
            }


            time += polygons.Sum(overPrintFunc);

            return time;
        }

        [ExcludeFromCodeCoverage]
	    public void AddActiveExtruderHeatupFast()
        {
            var lastSlot = GetLastSlot();

	        if (lastSlot is ISEMPPPlastic dataP)
	        {
                var slotP = dataP.Plastic;
                var tempP = builderHelper.GetExtruderTemperature(slotP, CurrentZUM, BlockBuilderContext);

                // If the slot is already at the target temperature, no heat-up block is emitted.
                // Slots that are neither plastic nor composite are ignored.
                if (dataP.Temperature == tempP)
                    return;

                AddExtruderHeatupFast(dataP, tempP);
            }
            else if (lastSlot is ISEMPPComposite dataC)
            {
                var slotC = dataC.Composite;
                var tempC = builderHelper.GetExtruderTemperature(slotC, CurrentZUM, BlockBuilderContext);

                if (dataC.Temperature == tempC)
                    return;

                AddExtruderHeatupFast(dataC, tempC);
            }
        }

        [ExcludeFromCodeCoverage]
	    private int GetBedTemperature(IMaterial p)
	    {
	        // The first-layer bed temperature applies while CurrentZUM is at or below
	        // FirstLayersHeightUM. For example, with a limit of 300 µm, a Z of 300 uses
	        // BedTemperatureOnFLs and a Z of 301 uses BedTemperature.
	        return CurrentZUM <= p.FirstLayersHeightUM ? p.BedTemperatureOnFLs.Total : p.BedTemperature.Total;
	    }

        [ExcludeFromCodeCoverage]
        public void AddBedHeatupFast()
        {
            var lastSlot = GetLastSlot();

            if (lastSlot is ISEMPPPlastic dataP)
            {
                var slotP = dataP.Plastic;
                int tempP = GetBedTemperature(slotP);

                // The comparison is against the bed temperature PrinterState tracks, so repeated
                // calls at the same height add only one block.
                if (PrinterState.BedTemperature == tempP)
                    return;

                AddHeatupBedFast(tempP);
            }
            else if (lastSlot is ISEMPPComposite dataC)
            {
                var slotC = dataC.Composite;
                int tempC = GetBedTemperature(slotC);

                if (PrinterState.BedTemperature == tempC)
                    return;

                AddHeatupBedFast(tempC);
            }
        }

        [ExcludeFromCodeCoverage]
        public void AddChamberHeatupFast()
        {
            var chamberTemp = GetLastSlot().Material.ChamberTemperature.Total;

            if (PrinterState.ChamberTemperature != chamberTemp)
                AddHeatupChamberFast(chamberTemp);
        }

        [ExcludeFromCodeCoverage]
        public void AddSetAcceleration(int value)
        {
            // Nothing is emitted when accelerations are disabled for the printer or the value is
            // unchanged. PrinterState is updated after the block is added, so the next identical
            // request is dropped.
            if (!session.Printer.UseAccelerations.Total)
                return;
            
	        if (PrinterState.Acceleration == value)
                return;
            
            var blk = blockFactory.CreateAcceleration(value);
            AddBlock(blk);

            PrinterState.UpdateAcceleration(value);
	    }

        [ExcludeFromCodeCoverage]
        public void AddSetJerk(int value)
        {
            // Follows the same rule as acceleration: skip when jerks are disabled or the value is
            // unchanged, otherwise emit and record the value.
            if (!session.Printer.UseJerks.Total)
                return;

            if (PrinterState.Jerk == value)
                return;

            var blochJerk = blockFactory.CreateJerk(value);
            AddBlock(blochJerk);

            PrinterState.UpdateJerk(value);
	    }

        public void AddLayerCount(int layerCounts)
        {
            var blk = blockFactory.CreateLayersCount(layerCounts);
            AddBlock(blk);
        }

        public void AddCurrentLayer(int layerNumber)
        {
            var blk = blockFactory.CreateCurrentLayer(layerNumber);
            AddBlock(blk);
        }

        public void AddCurrentMacroLayer(int macroLayerNumber)
        {
            var blk = blockFactory.CreateCurrentMacroLayer(macroLayerNumber);
            AddBlock(blk);
        }

        public void AddParking()
        {
            var parking = blockFactory.CreateParking();
            AddBlock(parking);
        }

        public void AddUnparking()
        {
            var unparking = blockFactory.CreateUnparking();
            AddBlock(unparking);
        }

        /// <summary>
        /// Cuts the fiber a fixed distance before the end of the last move. If no move block
        /// exists, nothing is emitted. A travel retraction, increased by the printer's additional
        /// retract, is added only when the composite's travel retraction length is positive.
        /// </summary>
        public void AddCut(ISEMPPComposite slotC)
        {
            var indexLastMove = builderHelper.GetIndexLastMoveBlock(blocks);

            if (indexLastMove == -1)
                return;

            if (slotC.Composite.RetractionLengthOnTravel.Total > 0)
                AddRetract(slotC, slotC.Composite.RetractionLengthOnTravel.Total + session.Printer.AdditionalRetract.Total, slotC.Composite.RetractionSpeed.Total);

            // The cut point sits the cut distance minus the extended nozzle contact radius back
            // along the path. For example, 5000 µm minus 1000 µm places it 4000 µm before the end
            // of the last move.
            var distCutStart = slotC.ExtruderC.CutDistanceUM - slotC.ExtruderC.NozzleContactRadiusExtendedUM;
            int cutIndex;
            int cutDistance;
            // to get move block before and cut distance 
            while (true)
            {
                (cutIndex, cutDistance) = builderHelper.GetMoveBlockBefore(indexLastMove, distCutStart, blocks);

                if (cutIndex != -1)
                    break;

                throw new Exception("More distance to end of layer! Can`t cut fiber!");
            }

            // The found move is split where the remaining distance reaches distCutStart, giving
            // two fiber moves around the cut point. Either part may come back null.
            var (startPMove, endPMove) =
                builderHelper.ConvertMoveIntoTwoFiber(cutIndex, cutDistance - distCutStart, true, true, BlockBuilderContext);

            var cutBlock = blockFactory.CreateCut(slotC.ExtruderC.CutCode.Total);

            var cutBlocks = new List<PPBlock> { startPMove, cutBlock, endPMove };

            var filteredBlocks = cutBlocks.Where(p => p != null).ToList();

            // One move is replaced by up to three blocks, which shifts later indexes by two. When
            // nulls are dropped, a shift of one is assumed. The shift is used to correct the
            // indexes passed to CreateFiberDelay.
            var addedCount = filteredBlocks.Count < 3 ? 1 : 2;

            blocks.Replace(cutIndex, filteredBlocks);

            // to add fiber away code
            builderHelper.CreateFiberDelay(slotC, cutIndex + addedCount, indexLastMove + addedCount, BlockBuilderContext);

            // Sets the slot's entry in lastFiberExtrusion to -1 after the cut.
            lastFiberExtrusion[slotC.SlotIndex] = -1;
        }
    }
}
