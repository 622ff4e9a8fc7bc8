/*
 * Describes one printing slot: its slicing type, feeders, extruder offsets, temperature, and a
 * per-slot consumption tracker that the extrusion updates feed into. The constructors taking
 * SEMPlasticTotal or SEMCompositeTotal copy the slot index and extruder offsets from those
 * objects. The third constructor takes these values directly and derives the feeders from the
 * slicing type. Plastic slots get one plastic feeder, while composite slots get both a plastic and
 * a fiber feeder that share the slot index.
 */
using System;
using Newtonsoft.Json;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura.Models.Enums;
using Aura.Models.Entities.Total;

namespace Aura.Models.Entities.PrintData
{
  public class SlotData
  {
    private readonly SlotSlicingType _slotSlicingType;
    public SlotSlicingType SlicingType => _slotSlicingType;

    private readonly int _slotIndex;
    public virtual int Index => _slotIndex;

    private readonly FeederData _plasticFeeder;
    public virtual FeederData PlasticFeeder => _plasticFeeder;

    private readonly FeederData _fiberFeeder;
    public virtual FeederData FiberFeeder => _fiberFeeder;

    private readonly double _offsetX;
    public double OffsetX => _offsetX;

    private readonly double _offsetY;
    public double OffsetY => _offsetY;

    private readonly double _offsetZ;
    public double OffsetZ => _offsetZ;

    private int _temperature;
    public virtual int Temperature { get { return _temperature; } protected set { _temperature = value; } }

    private readonly EntityConsumption _consumption;
    public virtual EntityConsumption Consumption => _consumption;

    protected SlotData()
    {
    }

    public SlotData(SEMPlasticTotal sem)
    {
      _slotIndex = sem.Slot.Index;
      _slotSlicingType = SlotSlicingType.PLASTIC;

      _plasticFeeder = new FeederData(sem.Slot.Index, FeederType.PLASTIC);

      _offsetX = sem.Extruder.OffsetX;
      _offsetY = sem.Extruder.OffsetY;
      _offsetZ = sem.Extruder.OffsetZ;

      // Each constructed slot gets its own tracker, so consumption is not shared between slots.
      _consumption = new EntityConsumption();
    }

    public SlotData(SEMCompositeTotal sem)
    {
      _slotIndex = sem.Slot.Index;
      _slotSlicingType = SlotSlicingType.COMPOSITE;

      _plasticFeeder = new FeederData(sem.Slot.Index, FeederType.PLASTIC);
      _fiberFeeder = new FeederData(sem.Slot.Index, FeederType.FIBER);

      _offsetX = sem.Extruder.OffsetX;
      _offsetY = sem.Extruder.OffsetY;
      _offsetZ = sem.Extruder.OffsetZ;

      _consumption = new EntityConsumption();
    }

    public SlotData(int slotIndex, SlotSlicingType slotSlicingType, double offsetX, double offsetY, double offsetZ)
    {
      _slotIndex = slotIndex;

      _slotSlicingType = slotSlicingType;

      // A slicing type other than PLASTIC or COMPOSITE leaves both feeders null, so fiber updates
      // and both resets then do nothing.
      SlotSlicingType type = SlicingType;

      if (type == SlotSlicingType.PLASTIC)
        _plasticFeeder = new FeederData(slotIndex, FeederType.PLASTIC);
      else if (type == SlotSlicingType.COMPOSITE)
      {
        _plasticFeeder = new FeederData(slotIndex, FeederType.PLASTIC);
        _fiberFeeder = new FeederData(slotIndex, FeederType.FIBER);
      }

      _offsetX = offsetX;
      _offsetY = offsetY;
      _offsetZ = offsetZ;

      _consumption = new EntityConsumption();
    }

    /// <summary>
    /// Always forwards to the tracker; only the fiber update and the two resets depend on a feeder
    /// being present.
    /// </summary>
    public void UpdatePlasticExtrusion(double delta, EntityType entityType)
    {
      Consumption.AddExtrusionAmountPlastic(delta, entityType);
    }

    public void UpdateFiberExtrusion(double delta, EntityType entityType)
    {
      // A plastic-only slot has no fiber feeder, so fiber deltas for it are dropped rather than
      // counted.
      if (this.FiberFeeder != null)
        Consumption.AddExtrusionAmountFiber(delta, entityType);
    }

    public void ResetFiberExtrusion()
    {
      if (this.FiberFeeder != null)
        Consumption.ResetAmountFiber();
    }

    public void ResetPlasticExtrusion()
    {
      if (this.PlasticFeeder != null)
        Consumption.ResetAmountPlastic();
    }

    /// <summary>
    /// Stores the value without range checks; because the method is virtual, a subclass may
    /// override it.
    /// </summary>
    public virtual void UpdateTemperature(int temperature)
    {
      Temperature = temperature;
    }
  }
}
