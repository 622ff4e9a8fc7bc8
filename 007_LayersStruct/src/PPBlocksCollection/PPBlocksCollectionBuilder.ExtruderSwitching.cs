/*
 * Builds the post-processor blocks for an extruder change and appends them to the shared block
 * list, while keeping LastPoint, PrinterState, lastSlot and the per-slot temperatures in step with
 * the moves it emits. Most methods each emit one step: homing, heating or cooling other slots, fan
 * switching, the change command, retracts around the change, a Z lift, parking, or a wipe-tower
 * clear. AddPreheat is the exception, inserting a heat-up earlier in the existing blocks.
 * ProcessSlotChange shows one required order: sync motion, then temperatures and fans, then the
 * forced change, then the fan index.
 */
using Aura.Engine.PostProcessor;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Models.Enums;
using LayersStruct.PrintLayer;
using MSClipperLib;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.Util.GeometryBasics;
namespace LayersStruct.PPBlocksCollection
{
  public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder
  {
    public void AddHome()
    {
      // Home coordinates are scaled by 1000 and rounded into integer point units, so a home X of
      // 100.5 becomes 100500. LastPoint and PrinterState are both moved there so that later travel
      // starts from home.
      var homePoint = blockFactory.CreateHome(LastPoint, session.Printer.HomeXPosition.Total, session.Printer.HomeYPosition.Total, session.Printer.HomeZPosition.Total);
      AddBlock(homePoint);
      LastPoint = new IntPoint((int)Math.Round(session.Printer.HomeXPosition.Total * 1000), (int)Math.Round(session.Printer.HomeYPosition.Total * 1000), (int)Math.Round(session.Printer.HomeZPosition.Total * 1000));
      PrinterState.UpdatePosition(new IntPoint((int)Math.Round(session.Printer.HomeXPosition.Total * 1000), (int)Math.Round(session.Printer.HomeYPosition.Total * 1000), (int)Math.Round(session.Printer.HomeZPosition.Total * 1000)));
    }

    public void CoolInactiveExtruders(ISEMPP newSlot)
    {
      foreach (var c in plasticSlots)
      {
        if (c.Equals(newSlot))
        {
          continue;
        }

        // Each slot other than the new one is set to its material's wait temperature. A fan change
        // is only emitted when both extruders have fans on different indices, so a shared fan is
        // not overridden by the inactive material's setting.
        AddExtruderHeatupFast(c, c.Plastic.TemperatureWait.Total);
        if (c.Extruder.HasFan.Total && newSlot.Extruder.HasFan.Total)
        {
          if (newSlot.Extruder.FanIndex.Total != c.Extruder.FanIndex.Total)
          {
            AddFanOnInactive(c.Plastic.MaximumFanSpeed.Total, c);
          }
        }
      }

      foreach (var c in compositeSlots)
      {
        if (c.Equals(newSlot))
        {
          continue;
        }

        AddExtruderHeatupFast(c, c.Composite.TemperatureWait.Total);
        if (c.Extruder.HasFan.Total && newSlot.Extruder.HasFan.Total)
        {
          if (newSlot.Extruder.FanIndex.Total != c.Extruder.FanIndex.Total)
          {
            AddFanOnInactive(c.Composite.RegularFanSpeed.Total, c);
          }
        }
      }
    }

    public void SwitchOffActiveFan(ISEMPP newSlot)
    {
      if (newSlot.Extruder.HasFan.Total)
      {
        // The default fan value is emitted only when the new extruder has a fan.
        AddFanOnActive(default);
      }
    }

    public void HeatUpActiveExtruder(ISEMPP newSlot)
    {
      if (newSlot is ISEMPPPlastic pl)
      {
        // The slow heat-up targets a temperature that the helper derives from the material, the
        // current layer and the builder context.
        AddExtruderHeatupSlow(pl, builderHelper.GetExtruderTemperature(pl.Plastic, CurrentLayer, BlockBuilderContext));
      }

      if (newSlot is ISEMPPComposite c)
      {
        AddExtruderHeatupSlow(c, builderHelper.GetExtruderTemperature(c.Composite, CurrentLayer, BlockBuilderContext));
      }
    }

    public void SwitchOffInactiveExtruder(ISEMPP newSlot)
    {
      foreach (var c in plasticSlots)
      {
        if (c.Equals(newSlot))
        {
          continue;
        }

        if (c.Extruder.HasFan.Total && newSlot.Extruder.HasFan.Total)
        {
          if (newSlot.Extruder.FanIndex.Total != c.Extruder.FanIndex.Total)
          {
            // This uses the same fan-index rule as CoolInactiveExtruders but emits the default
            // value. Called after that method, it overrides the fan speeds that method set.
            AddFanOnInactive(default, c);
          }
        }
      }

      foreach (var c in compositeSlots)
      {
        if (c.Equals(newSlot))
        {
          continue;
        }

        if (c.Extruder.HasFan.Total && newSlot.Extruder.HasFan.Total)
        {
          if (newSlot.Extruder.FanIndex.Total != c.Extruder.FanIndex.Total)
          {
            AddFanOnInactive(default, c);
          }
        }
      }
    }

    public void ChangeExtruderToNew(ISEMPP newSlot, ISEMPP? oldSlot, bool forceSwitch = false)
    {
      // Only the concrete SEMPPPlastic class maps to PLASTIC, and everything else, including other
      // plastic implementations, maps to FIBER. A missing old slot is sent as index -1.
      var feeder = newSlot is SEMPPPlastic ? FeederType.PLASTIC : FeederType.FIBER;
      var changeExt = blockFactory.CreateChangeExtruder(newSlot.SlotIndex, feeder, oldSlot != null ? oldSlot.SlotIndex : -1, forceSwitch);
      AddBlock(changeExt);
      lastSlot = newSlot;
    }

    public void AddSyncMotion()
    {
      var syncMotions = blockFactory.CreateSynchronizeMotion();
      AddBlock(syncMotions);
    }

    public void UpdateFanIndex(ISEMPP slot)
    {
      int? fanIndex = default;
      // A slot without a fan records a null fan index in PrinterState.
      if (slot.Extruder.HasFan.Total)
      {
        fanIndex = slot.Extruder.FanIndex.Total;
      }

      PrinterState.UpdateFanIndex(fanIndex);
    }

    public void AddRetractForOldExtruder(ISEMPP oldData)
    {
      if (oldData is ISEMPPPlastic pl)
      {
        // A positive slot retraction is ignored, and otherwise its magnitude is subtracted. For
        // example, a tool-change length of 5 with a slot value of -2 retracts 3, while a slot
        // value of -6 gives -1 and no retract is emitted.
        var retrField = pl.Plastic.RetractionLengthOnToolChange.Total - (SlotRetractions[pl.SlotIndex] > 0 ? 0 : Math.Abs(SlotRetractions[pl.SlotIndex]));
        if (retrField > 0)
        {
          AddRetract(pl, retrField, pl.Plastic.RetractionSpeed.Total);
        }
      }

      if (oldData is ISEMPPComposite c)
      {
        var retrField = c.Composite.RetractionLengthOnToolChange.Total - (SlotRetractions[c.SlotIndex] > 0 ? 0 : Math.Abs(SlotRetractions[c.SlotIndex]));
        if (retrField > 0)
        {
          AddRetract(c, retrField, c.Composite.RetractionSpeed.Total);
        }
      }
    }

    public void AddUnretractAndRetractForNewExtruder(ISEMPP newSlot)
    {
      // Tiny residues up to 0.0001 count as zero to absorb floating-point error.
      if (Math.Abs(SlotRetractions[newSlot.SlotIndex]) <= 0.0001)
      {
        //не нужно
        return;
      }

      var material = newSlot.Material;
      // The refill is the stored retraction magnitude plus the material's extra tool-change
      // length, so a stored -3 with an extra 0.5 extrudes 3.5. The optional travel retract adds
      // the printer's additional retract, but only when the travel retraction is positive.
      var extrusionPoints = Math.Abs(SlotRetractions[newSlot.SlotIndex]) + material.ExtraLengthPOnToolChange.Total;
      var retractionLength = material.RetractionLengthOnTravel.Total > 0 ? material.RetractionLengthOnTravel.Total + session.Printer.AdditionalRetract.Total : 0;
      if (newSlot is ISEMPPPlastic pl)
      {
        // These casts assume a plastic slot's Material is PlasticSettings and a composite slot's
        // is CompositeSettings.
        AddExtrusionP(pl, ((PlasticSettings)material).ExtrusionSpeedP.Total, extrusionPoints);
        if (retractionLength > 0)
        {
          AddRetract(pl, retractionLength, ((PlasticSettings)material).RetractionSpeed.Total);
        }
      }

      if (newSlot is ISEMPPComposite c)
      {
        AddExtrusionPF(c, extrusionPoints, default, ((CompositeSettings)material).ExtrusionSpeedP.Total);
        if (retractionLength > 0)
        {
          AddRetract(c, retractionLength, ((CompositeSettings)material).RetractionSpeed.Total);
        }
      }
    }

    public void ExtruderUp(ISEMPP slot)
    {
      // The lift is truncated, not rounded as in AddHome, so 0.4 becomes 400 units above
      // LastPoint.
      var p = (int)(session.Printer.ZLiftOnToolchange.Total * 1000);
      var destP = new IntPoint(LastPoint.X, LastPoint.Y, LastPoint.Z + p);
      AddTravel(slot, destP);
    }

    public void ParkOnChangeExtruder(ISEMPP oldData, IWipeTower? wt = null)
    {
      if (wt != null)
      {
        // With a wipe tower the head moves to its change point at the current Z. Without one, the
        // printer's parking move is used.
        AddTravel(oldData, new IntPoint(wt.PointForChange.X, wt.PointForChange.Y, LastPoint.Z));
      }
      else
      {
        AddParking();
      }
    }

    public void ClearExtruderAtWipeTower(ISEMPP slot, long currentLayerZ, IWipeTower? wt = null)
    {
      if (wt != null)
      {
        AddTravel(slot, new IntPoint(wt.PointForChange.X, wt.PointForChange.Y, currentLayerZ));
        // The clear polygon is cloned so that assigning the layer Z does not alter the tower's own
        // polygon. First() throws if the polygon has no segments.
        var clearPCloned = PolygonHelper.Clone(wt.ClearPolygon);
        PolygonHelper.SetZ(clearPCloned, currentLayerZ);
        var sPoint = clearPCloned.First().StartPoint;
        AddTravel(slot, sPoint, false, 30);
        foreach (var seg in clearPCloned)
        {
          AddTravel(slot, seg.EndPoint, false, 30);
        }
      }
    }

    public void AddPreheat(ISEMPP newSlot)
    {
      var p = newSlot.Material;
      if (!p.EnablePreheat.Total)
      {
        return;
      }

      var bufferSize = newSlot.Extruder.HeatupSpeed.Total;
      // This divides the preheat-to-wait temperature gap by the extruder's heat-up speed. For
      // example, 210 and 180 at speed 3 give 10. A zero result, as with equal temperatures, emits
      // nothing.
      var div = (p.TemperaturePreheat.Total - p.TemperatureWait.Total) / bufferSize;
      if (div == 0)
      {
        return;
      }

      var stabT = 0.1;
      var timePlanner = PPBlocksBuilderHelper.CompatCreateTimePlanner(session.Printer);
      var (index, lastSplit) = timePlanner.GetPreheatIndexAndSplitRatio(blocks, div);
      var last = blocks[index];
      // The block found by the planner is split at the ratio only when both parts exceed stabT.
      // The heat-up then goes after the first part, so the index is advanced past it.
      if (last is ISplitBlock lastBl && lastBl.GetBlockLength() * lastSplit > stabT && lastBl.GetBlockLength() * (1d - lastSplit) > stabT)
      {
        var splits = new List<PPBlock>();
        if (last is Move m)
        {
          splits = BlockHelper.SplitBlock(m, lastSplit);
        }

        if (last is Travel t)
        {
          splits = BlockHelper.SplitBlock(t, lastSplit);
        }

        if (splits.Count > 0)
        {
          blocks.RemoveAt(index);
          blocks.InsertRange(index, splits);
          index++;
        }
      }
      else
      {
        // Without a split, the heat-up goes after the block when the split point lies in its
        // second half.
        if (lastSplit > 0.5)
        {
          index++;
        }
      }

      var heatup = blockFactory.CreateHeatupFast(newSlot.SlotIndex, p.TemperaturePreheat.Total);
      // The slot's temperature is recorded before the buffer adjustments. Insertion shifts every
      // later block, so block indices taken before this call are no longer valid.
      newSlot.Temperature = p.TemperaturePreheat.Total;
      builderHelper.SplitToFillBufferIfNeed(index, stabT, blocks, timePlanner.BlockBufferSize);
      index = builderHelper.GetOffsetIndexByBufferSize(index, blocks, timePlanner.BlockBufferSize);
      blocks.Insert(index, heatup);
    }

    [ExcludeFromCodeCoverage()]
    void ProcessSlotChange(ISEMPP p)
    {
      // This is a forced change with no old slot, so no retract or parking is emitted for a
      // previous extruder.
      AddComment(@"Making up changeover for the extruder before the layer #0");
      AddSyncMotion();
      CoolInactiveExtruders(p);
      SwitchOffActiveFan(p);
      HeatUpActiveExtruder(p);
      SwitchOffInactiveExtruder(p);
      ChangeExtruderToNew(p, default, true);
      UpdateFanIndex(p);
      AddComment(ResourceStringLoader.od(36185));
    }
  }
}
