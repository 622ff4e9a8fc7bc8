/*
 * Holds a printer's state: speed, position, coordinate mode, active fan, bed and chamber
 * temperatures (both starting at 25 °C), acceleration, jerk, and the current and previous entity
 * type. The public constructor builds the per-slot and per-fan records once from the plastic and
 * composite lists, and callers then look them up by index. Extrusion updates go to the slot's
 * SlotData tagged with CurrentEntityType, and the reset methods clear the per-slot consumption
 * amounts.
 */
using System.Collections.Generic;
using Aura.Models.Enums;
using System.Linq;
using Aura.Models.Entities.PrintData;
using MSClipperLib;

namespace SettingsDB.Settings.PrintSettings
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using Enums;

    /// <summary>
    /// The digital state of the Printer machine. It is the description of printer machine state during or after printing
    [ExcludeFromCodeCoverage]
    public class PrinterState
    {
        public double Speed { get; private set; }
        public int CurrentSlot { get; set; }
        public EntityType PreviousEntityType { get; private set; }

        private EntityType _currentEntityType;
        public EntityType CurrentEntityType 
        { 
            get
            {
                return _currentEntityType;
            }
            set
            { 
                // Every assignment shifts the old value into PreviousEntityType, even when the new
                // value is the same, so setting one type twice makes both equal.
                PreviousEntityType = _currentEntityType;
                _currentEntityType = value;
            }
        }
        public IntPoint Position { get; private set; }
        /// <summary>
        /// The setter is public, so this can change without UpdateExtruderCoordinateMode, which
        /// does the same assignment.
        /// </summary>
        public CoordinateMode ExtruderCoordinateMode { get; set; }
        public int? ActiveFanIndex { get; private set; }

        /// <summary>
        /// In celsius
        /// </summary>
        public int BedTemperature { get; private set; } = 25;
        /// <summary>
        /// In celsius
        /// </summary>
        public int ChamberTemperature { get; private set; } = 25;

        public int Acceleration { get; private set; }

        public int Jerk { get; private set; }

        /// <summary>
        /// The protected constructor leaves both lists null; the lookups below then return null.
        /// </summary>
        protected List<SlotData> _slots;
        protected List<FanData> _fans;
        
        public List<SlotData> GetSlotDatas()
        {
            return _slots;
        }
        
        public SlotData GetSlotById(int id)
        {
            // Returns the first slot with that index, or null when none matches; when indices
            // repeat, the later slots are never found.
            return _slots?.FirstOrDefault(s => s.Index == id);
        }

        public FanData GetFanById(int id)
        {
            // Fan indices come from extruder settings and may repeat; the first match wins, and
            // null means no fan has that index.
            return _fans?.FirstOrDefault(s => s.Index == id);
        }

        protected PrinterState()
        {
        }

        public PrinterState(List<ISEMPPPlastic> semsP, List<ISEMPPComposite> semsC)
        {
            // Slots list plastic extruders before composite ones; a null list just contributes
            // nothing.
            _slots = createSlotDatas(semsP, semsC);
            _fans = createFaCompositeData(semsP, semsC);
        }

        public void ResetAmountConsumptionAndAddToTotal()
        {
            // Walks every slot and clears both its plastic and its fiber amounts through the
            // per-slot methods below.
            foreach (var slot in _slots)
            {
                ResetAmountPlasticAndAddToTotalBySlotId(slot.Index);
                ResetAmountFiberAndAddToTotalBySlotId(slot.Index);
            }
        }

        public void ResetAmountPlasticAndAddToTotalBySlotId(int slotId)
        {
            // The id must name an existing slot; otherwise GetSlotById returns null and the next
            // line throws NullReferenceException.
            var state = GetSlotById(slotId);
            state.Consumption.ResetAmountPlastic();
        }
        
        public void ResetAmountFiberAndAddToTotalBySlotId(int slotId)
        {
            var state = GetSlotById(slotId);
            state.Consumption.ResetAmountFiber();
        }

        private List<SlotData> createSlotDatas(List<ISEMPPPlastic> semsP, List<ISEMPPComposite> semsC)
        {
            var argsSlot = new List<SlotData>();
            if (semsP != null)
                foreach (ISEMPPPlastic sem in semsP)
                    argsSlot.Add(new SlotData(sem.SlotIndex, SlotSlicingType.PLASTIC, sem.Extruder.OffsetX.Total, sem.Extruder.OffsetY.Total, sem.Extruder.OffsetZ.Total));
            if (semsC != null)
                foreach (ISEMPPComposite sem in semsC)
                    argsSlot.Add(new SlotData(sem.SlotIndex, SlotSlicingType.COMPOSITE, sem.Extruder.OffsetX.Total, sem.Extruder.OffsetY.Total, sem.Extruder.OffsetZ.Total));
            return argsSlot;
        }

        private List<FanData> createFaCompositeData(List<ISEMPPPlastic> semsP, List<ISEMPPComposite> semsC)
        {
            var fans = new List<FanData>();
            if (semsP != null)
                foreach (ISEMPPPlastic sem in semsP)
                {
                    // Only extruders whose HasFan is true get a FanData, keyed by their configured
                    // fan index, with plastic extruders first.
                    if (sem.Extruder.HasFan.Total)
                        fans.Add(new FanData(sem.Extruder.FanIndex.Total));
                }
            if (semsC != null)
                foreach (ISEMPPComposite sem in semsC)
                {
                    if (sem.Extruder.HasFan.Total)
                        fans.Add(new FanData(sem.Extruder.FanIndex.Total));
                }
            return fans;
        }

        public void UpdateExtruderCoordinateMode(CoordinateMode coordinateMode)
        {
            ExtruderCoordinateMode = coordinateMode;
        }

        public void UpdateExtrusionAmountPlasticBySlotId(int slotIndex, double deltaPlastic)
        {
            var state = GetSlotById(slotIndex);
            // The amount is recorded against the entity type current at call time, so
            // CurrentEntityType must be set before extrusion is reported for a new entity.
            state.UpdatePlasticExtrusion(deltaPlastic, CurrentEntityType);
        }
        
        public void UpdateExtrusionAmountFiberBySlotId(int slotIndex, double deltaFiber)
        {
            var state = GetSlotById(slotIndex);
            state.UpdateFiberExtrusion(deltaFiber, CurrentEntityType);
        }

        [ExcludeFromCodeCoverage]
        public void UpdateSpeed(double speed)
        {
            Speed = speed;
        }

        public void UpdatePosition(IntPoint newPoint)
        {
            Position = newPoint;
        }

        public virtual void UpdateFanIndex(int? fanIndex)
        {
            // Null is stored as given; unlike the other update methods, this one is virtual.
            ActiveFanIndex = fanIndex;
        }

        /// <summary>
        /// In celsius
        /// </summary>
        /// <param name="bedTemperature"></param>
        public void UpdateBedTemperature(int bedTemperature)
        {
            BedTemperature = bedTemperature;
        }

        /// <summary>
        /// In celsius
        /// </summary>
        /// <param name="chamberTemperature"></param>
        public void UpdateChamberTemperature(int chamberTemperature)
        {
            ChamberTemperature = chamberTemperature;
        }

        public void UpdateAcceleration(int acceleration)
        {
            Acceleration = acceleration;
        }

        public void UpdateJerk(int jerk)
        {
            Jerk = jerk;
        }
    }
}
