using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Models;
using Aura.Models.Entities.PrintData;
using Aura.Models.Entities.Total;
using Aura.Models.Enums;
using MSClipperLib;

namespace Aura.Engine.PostProcessor
{
    /// <summary>
    /// Mutable state of the printer while the post-processor walks the blocks; most setters are
    /// protected so changes go through the Update methods.
    /// </summary>
    public class PrinterState
    {
        public static class PrivateNames
        {
            public static string PrinterState => nameof(PrinterState);
        }

        private double _speed;

        /// <summary>
        /// Gets or sets the current speed
        /// </summary>
        public virtual double Speed
        {
            get { return _speed; }
            protected set { _speed = value; }
        }

        private int _currentSlot;

        /// <summary>
        /// Gets or sets the current slot
        /// </summary>
        public int CurrentSlot
        {
            get { return _currentSlot; }
            set { _currentSlot = value; }
        }

        EntityType _previousEntityType;
        /// <summary>
        /// Gets the previous entity type
        /// </summary>
        public EntityType PreviousEntityType
        {
            get { return _previousEntityType; }
            private set { _previousEntityType = value; }
        }

        EntityType _currentEntityType;
        /// <summary>
        /// Gets or sets the current entity
        /// </summary>
        public EntityType CurrentEntityType
        {
            get { return _currentEntityType; }
            set
            {
                // The old value is kept before overwriting, so each assignment shifts the current
                // type into PreviousEntityType, even when the value is unchanged.
                PreviousEntityType = _currentEntityType;
                _currentEntityType = value; 
            }
        }

        private List<SlotData> _slots = new List<SlotData>();
        /// <summary>
        /// Gets the slots
        /// </summary>
        public virtual List<SlotData> Slots
        {
            get { return _slots; }
            protected set { _slots = value; }
        }

        private IntPoint _position;
        /// <summary>
        /// Gets or sets the position of the head
        /// </summary>
        public virtual IntPoint Position
        {
            get { return _position; }
            protected set { _position = value; }
        }

        /// <summary>
        /// Gets or sets the coordinate mode of the extruder (absolute or relative)
        /// </summary>
        public CoordinateMode ExtruderCoordinateMode { get; set; }

        private int? _activeFanIndex;
        /// <summary>
        /// Gets the active fan index.
        /// </summary>
        public virtual int? ActiveFanIndex
        {
            get { return _activeFanIndex; }
            protected set { _activeFanIndex = value; }
        }

        private readonly List<FanData> _fanList;
        /// <summary>
        /// Gets a list of electronic fans data.
        /// </summary>
        protected virtual List<FanData> _fans => _fanList;

        private int _bedTemperature;
        /// <summary>
        /// Gets the bed temperature
        /// </summary>
        public virtual int BedTemperature
        {
            get { return _bedTemperature; }
            protected set { _bedTemperature = value; }
        }

        private int _chamberTemperature;
        /// <summary>
        /// Gets the chamber temperature
        /// </summary>
		public virtual int ChamberTemperature
        {
            get { return _chamberTemperature; }
            protected set { _chamberTemperature = value; }
        }

        private int _acceleration;
        /// <summary>
        /// Gets the acceleration
        /// </summary>
        public virtual int Acceleration
        {
            get { return _acceleration; }
            protected set { _acceleration = value; }
        }

        private int _jerk;
        /// <summary>
        /// Gets the jerk
        /// </summary>
        public virtual int Jerk
        {
            get { return _jerk; }
            protected set { _jerk = value; }
        }

        protected PrinterState()
        {

        }

        /// <summary>
        /// Initialize a new instance of the <see cref="PrinterState" /> class.
        /// </summary>
        /// <param name="semsP">The plastic SEMs.</param>
        /// <param name="semsC">The composite SEMs.</param>
        public PrinterState(IEnumerable<SEMPlasticTotal> semsP,IEnumerable<SEMCompositeTotal> semsC)
        {
            // Plastic slots come first, then composite ones; lookups by Index do not depend on
            // this order.
            Slots = FillSlots(semsP,semsC);
            // Only extruders with a fan add an entry, so the fan list can be shorter than the slot
            // list.
            _fanList = FillFans(semsP,semsC);

        }

        /// <summary>
        /// The lists are stored as given, so the caller and this state share them.
        /// </summary>
        public PrinterState(List<SlotData> slots, List<FanData> fans)
        {
            Slots = slots;
            _fanList = fans;
        }

        /// <summary>
        /// Gets the first slot with specified identifier
        /// </summary>
        /// <param name="id">Index of the slot to search.</param>
        /// <returns>The slot.</returns>
        /// <exception cref="System.InvalidOperationException">If the slot not exist.</exception>
        public virtual SlotData GetSlotById(int id)
        {

            try
            {
                // Single throws both when no slot has the index and when two slots share it, so
                // slot indices must be unique.
                return Slots.Single(a => a.Index == id);
            }
            catch(Exception e)
            {
                // The error is logged with the requested id and rethrown unchanged, so callers
                // still see the original exception.
                Console.WriteLine($"Exception in GetSlotById (id: {id}, exception: {e})");
                throw;
            }
        }

        /// <summary>
        /// Gets the first fan with specified identifier
        /// </summary>
        /// <param name="id">Index of the fan to search.</param>
        /// <returns>The fan data.</returns>
        /// <exception cref="System.InvalidOperationException">If the fan not exist.</exception>
        public FanData GetFanById(int id)
        {
            // Unlike slots, fans are looked up with First, so a duplicate fan index silently
            // resolves to the earliest entry.
            return _fans.First(f => f.Index == id);
        }


        /// <summary>
        /// Resets the amount consumption of all slots and adds the current value to the total amounts consumed
        /// </summary>
        public virtual void ResetAmountConsumptionAndAddToTotal()
        {
            // A missing or duplicated slot index makes GetSlotById throw partway through, leaving
            // earlier slots already reset.
            foreach (var slot in Slots)
            {

                // Plastic is reset before fiber for each slot.
                ResetAmountPlasticAndAddToTotalBySlotId(slot.Index);

                ResetAmountFiberAndAddToTotalBySlotId(slot.Index);
            }
        }

        /// <summary>
        /// /// Resets the amount plastic of the slot with the givven Id and adds the current value to the total amount consumed
        /// </summary>
        /// <param name="slotId">Slot Id.</param>
        public virtual void ResetAmountPlasticAndAddToTotalBySlotId(int slotId)
        {
            GetSlotById(slotId).Consumption.ResetAmountPlastic();
        }

        /// <summary>
        /// /// Resets the amount fiber of the slot with the givven Id and adds the current value to the total amount consumed
        /// </summary>
        /// <param name="slotId">Slot Id.</param>
        public virtual void ResetAmountFiberAndAddToTotalBySlotId(int slotId)
        {
            GetSlotById(slotId).Consumption.ResetAmountFiber();
        }


        private List<SlotData> FillSlots(IEnumerable<SEMPlasticTotal> semsP, IEnumerable<SEMCompositeTotal> semsC)
        {
            var result = new List<SlotData>();

            foreach (var semP in semsP)
            {

                result.Add(new SlotData(semP));

            }

            foreach(var semC in semsC)
            {

                result.Add(new SlotData(semC));

            }

            return result;
        }

        private List<FanData> FillFans(IEnumerable<SEMPlasticTotal> semsP, IEnumerable<SEMCompositeTotal> semsC)
        {
            var result = new List<FanData>();

            foreach (var semP in semsP)
            {
                // Two extruders reporting the same FanIndex produce two entries, and GetFanById
                // returns only the first.
                if(semP.Extruder.HasFan)
                    result.Add(new FanData(semP.Extruder.FanIndex));
            }

            foreach(var semC in semsC)
            {
                if(semC.Extruder.HasFan)
                    result.Add(new FanData(semC.Extruder.FanIndex));
            }

            return result;
        }

        /// <summary>
        /// Updates the speed.
        /// </summary>
        /// <param name="speed">The speed.</param>
        public void UpdateSpeed(double speed)
        {
            Speed = speed;
        }

        /// <summary>
        /// Updates the position.
        /// </summary>
        /// <param name="newPoint">The new point.</param>
        public virtual void UpdatePosition(IntPoint newPoint)
        {
            Position = newPoint;
        }

        /// <summary>
        /// Updates the active fan index.
        /// </summary>
        /// <param name="fanIndex">The index of the active fan.</param>
        public virtual void UpdateFanIndex(int? fanIndex)
        {
            // Null is allowed and is stored as-is.
            ActiveFanIndex = fanIndex;
        }

        /// <summary>
        /// Updates the bed temperature.
        /// </summary>
        /// <param name="bedTemperature">The bed temperature.</param>
        public virtual void UpdateBedTemperature(int bedTemperature)
        {
            BedTemperature = bedTemperature;
        }

        /// <summary>
        /// Updates the chamber temperature.
        /// </summary>
        /// <param name="chamberTemperature">The chamber temperature.</param>
        public virtual void UpdateChamberTemperature(int chamberTemperature)
        {
            ChamberTemperature = chamberTemperature;
        }

        /// <summary>
        /// Updates the acceleration.
        /// </summary>
        /// <param name="acceleration">The acceleration.</param>
        public virtual void UpdateAcceleration(int acceleration)
        {
            Acceleration = acceleration;
        }
     
        /// <summary>
        /// Updates the jerk.
        /// </summary>
        /// <param name="jerk">The jerk.</param>
        public virtual void UpdateJerk(int jerk)
        {
            Jerk = jerk;
        }
        
    }
}
