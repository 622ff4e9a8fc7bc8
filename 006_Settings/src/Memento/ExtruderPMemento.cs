/*
 * Holds a plain copy of one plastic extruder's settings: index, X/Y/Z offsets, nozzle diameter,
 * heat-up speed, fan flag and fan index. The copy can be serialized with Newtonsoft.Json, compared
 * and copied. Each value setter passes the incoming nullable value to an IsSame* helper, which
 * replaces null or out-of-range input with the SExtruderP.Default value. The setter stores the
 * result only if it differs from the current field, and then raises PropertyChanged. The
 * constructors, SetDefault and FillFromAnother all assign through those setters, so every route in
 * gets the same checks, while the True* properties expose the same fields as non-nullable values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Aura.Models;
using Newtonsoft.Json;
using Settings.ValidValues;

namespace Settings.Memento
{
    /// <summary>
    /// Copy of the ExtruderP class values - essentially a "Memento" pattern.
    /// </summary>
    public class ExtruderPMemento : IExtruderPMemento
    {
        #region Fields
        /// <summary>
        /// Backing fields hold values that have already been validated; the nullable properties
        /// read and write them, so none of them is ever null.
        /// </summary>
        private int _extruderIndex;
        private double _offsetX;
        private double _offsetY;
        private double _offsetZ;
        private double _nozzleDiameter;
        private double _heatupSpeed;
        private bool _hasFan;
        private int _fanIndex;
        /// <summary>
        /// Delegate chains behind the explicit PropertyChanged and PropertyChanging events; the
        /// event accessors below replace them atomically.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;
        private PropertyChangingEventHandler _propertyChanging;
        private string _name;
        /// <summary>
        /// Null means approval has not been set; TrueIsBelmetoApproved then falls back to the
        /// readonly _trueIsBelmetoApproved.
        /// </summary>
        private bool? _isBelmetoApproved;
        private readonly bool _trueIsBelmetoApproved;
        #endregion // Fields

        #region Properties
        /// <summary>
        /// Intention: when this property is used, we know that null cannot be returned!
        /// </summary>
        [JsonIgnore]
        public int TrueExtruderIndex
        {
            // Reads the field directly; JsonIgnore keeps this copy from being written to JSON next
            // to ExtruderIndex.
            get { return _extruderIndex; }
        }

        /// <summary>
        /// The getter never yields null because the int field is lifted to int?; only the setter
        /// accepts null, and it turns null into the default.
        /// </summary>
        [JsonProperty]
        public int? ExtruderIndex
        {
            get => _extruderIndex;
            set
            {
                // Returns early when the validated value equals the stored one, so a no-op
                // assignment raises no PropertyChanged.
                if (IsSameExtruderIndex(value, out var newValue)) return;
                _extruderIndex = newValue;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turns the requested index into one that may be stored and reports whether it matches the
        /// current field. Null, a value above ExtruderIndexMax or a value below ExtruderIndexMin is
        /// replaced by the default rather than clamped, so a too-large index does not become the
        /// maximum. The other IsSame* helpers below follow the same steps with their own minimum,
        /// maximum and default.
        /// </summary>
        private bool IsSameExtruderIndex(int? value, out int validValue)
        {
            validValue = value ?? SExtruderP.Default.ExtruderIndex;

            if (validValue > SExtruderP.Default.ExtruderIndexMax)
                validValue = SExtruderP.Default.ExtruderIndex;
            else if (validValue < SExtruderP.Default.ExtruderIndexMin)
                validValue = SExtruderP.Default.ExtruderIndex;
            // For int operands a difference under 0.0001 holds only when they are equal, so this
            // is an exact comparison here. In the double helpers it tolerates rounding noise, so
            // 0.4 and 0.40000001 count as the same.
            return Math.Abs(_extruderIndex - validValue) < 0.0001;
        }

        /// <summary>
        /// Intention: when this property is used, we know that null cannot be returned!
        /// </summary>
        [JsonIgnore]
        public double TrueOffsetX
        {
            get { return _offsetX; }
        }

        [JsonProperty]
        public double? OffsetX
        {
            get => _offsetX;
            set
            {
                if (IsSameOffsetX(value, out var newValue)) return;
                _offsetX = newValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameOffsetX(double? value, out double validValue)
        {
            // Example: setting OffsetX to null, or to anything outside OffsetXMin..OffsetXMax,
            // stores SExtruderP.Default.OffsetX; if _offsetX already holds that default, the
            // setter returns without notifying.
            validValue = value ?? SExtruderP.Default.OffsetX;

            if (validValue > SExtruderP.Default.OffsetXMax)
                validValue = SExtruderP.Default.OffsetX;
            else if (validValue < SExtruderP.Default.OffsetXMin)
                validValue = SExtruderP.Default.OffsetX;
            return Math.Abs(_offsetX - validValue) < 0.0001;
        }

        /// <summary>
        /// Intention: when this property is used, we know that null cannot be returned!
        /// </summary>
        [JsonIgnore]
        public double TrueOffsetY
        {
            get { return _offsetY; }
        }

        [JsonProperty]
        public double? OffsetY
        {
            get => _offsetY;
            set
            {
                if (IsSameOffsetY(value, out var newValue)) return;
                _offsetY = newValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameOffsetY(double? value, out double validValue)
        {
            validValue = value ?? SExtruderP.Default.OffsetY;

            if (validValue > SExtruderP.Default.OffsetYMax)
                validValue = SExtruderP.Default.OffsetY;
            else if (validValue < SExtruderP.Default.OffsetYMin)
                validValue = SExtruderP.Default.OffsetY;
            return Math.Abs(_offsetY - validValue) < 0.0001;
        }

        /// <summary>
        /// Intention: when this property is used, we know that null cannot be returned!
        /// </summary>
        [JsonIgnore]
        public double TrueOffsetZ
        {
            get { return _offsetZ; }
        }

        [JsonProperty]
        public double? OffsetZ
        {
            get => _offsetZ;
            set
            {
                if (IsSameOffsetZ(value, out var newValue)) return;
                _offsetZ = newValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameOffsetZ(double? value, out double validValue)
        {
            validValue = value ?? SExtruderP.Default.OffsetZ;

            if (validValue > SExtruderP.Default.OffsetZMax)
                validValue = SExtruderP.Default.OffsetZ;
            else if (validValue < SExtruderP.Default.OffsetZMin)
                validValue = SExtruderP.Default.OffsetZ;
            return Math.Abs(_offsetZ - validValue) < 0.0001;
        }

        /// <summary>
        /// Intention: when this property is used, we know that null cannot be returned!
        /// </summary>
        [JsonIgnore]
        public double TrueNozzleDiameter
        {
            get { return _nozzleDiameter; }
        }

        [JsonProperty]
        public double? NozzleDiameter
        {
            get => _nozzleDiameter;
            set
            {
                if (IsSameNozzleDiameter(value, out var newValue)) return;
                _nozzleDiameter = newValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameNozzleDiameter(double? value, out double validValue)
        {
            validValue = value ?? SExtruderP.Default.NozzleDiameter;

            if (validValue > SExtruderP.Default.NozzleDiameterMax)
                validValue = SExtruderP.Default.NozzleDiameter;
            else if (validValue < SExtruderP.Default.NozzleDiameterMin)
                validValue = SExtruderP.Default.NozzleDiameter;
            return Math.Abs(_nozzleDiameter - validValue) < 0.0001;
        }

        /// <summary>
        /// Intention: when this property is used, we know that null cannot be returned!
        /// </summary>
        [JsonIgnore]
        public double TrueHeatupSpeed
        {
            get { return _heatupSpeed; }
        }

        [JsonProperty]
        public double? HeatupSpeed
        {
            get => _heatupSpeed;
            set
            {
                if (IsSameHeatupSpeed(value, out var newValue)) return;
                _heatupSpeed = newValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameHeatupSpeed(double? value, out double validValue)
        {
            validValue = value ?? SExtruderP.Default.HeatupSpeed;

            if (validValue > SExtruderP.Default.HeatupSpeedMax)
                validValue = SExtruderP.Default.HeatupSpeed;
            else if (validValue < SExtruderP.Default.HeatupSpeedMin)
                validValue = SExtruderP.Default.HeatupSpeed;
            return Math.Abs(_heatupSpeed - validValue) < 0.0001;
        }

        /// <summary>
        /// Intention: when this property is used, we know that null cannot be returned!
        /// </summary>
        [JsonIgnore]
        public bool TrueHasFan
        {
            get { return _hasFan; }
        }

        [JsonProperty]
        public bool? HasFan
        {
            get => _hasFan;
            set
            {
                // There is no range check because a bool has only two values. A null value never
                // compares equal to the stored bool, so assigning null always stores
                // SExtruderP.Default.HasFan and raises PropertyChanged.
                if (_hasFan == value) return;
                _hasFan = value ?? SExtruderP.Default.HasFan;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Intention: when this property is used, we know that null cannot be returned!
        /// </summary>
        [JsonIgnore]
        public int TrueFanIndex
        {
            get { return _fanIndex; }
        }

        [JsonProperty]
        public int? FanIndex
        {
            get => _fanIndex;
            set
            {
                if (IsSameFanIndex(value, out var newValue)) return;
                _fanIndex = newValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameFanIndex(int? value, out int validValue)
        {
            // A fan index outside FanIndexMin..FanIndexMax is also replaced by the default fan
            // index, not clamped to the nearest bound.
            validValue = value ?? SExtruderP.Default.FanIndex;

            if (validValue > SExtruderP.Default.FanIndexMax)
                validValue = SExtruderP.Default.FanIndex;
            else if (validValue < SExtruderP.Default.FanIndexMin)
                validValue = SExtruderP.Default.FanIndex;
            return Math.Abs(_fanIndex - validValue) < 0.0001;
        }

        #endregion // Properties

        #region Constructors
        /// <summary>
        /// Leaves every field at its zero value (0, 0.0, false, null name) and applies no defaults;
        /// call SetDefault to load them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ExtruderPMemento() { }


        /// <summary>
        /// Reads the source's nullable properties, so its values are checked again against the
        /// ranges on the way in. Name and approval are not copied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ExtruderPMemento(IExtruderPMemento memento)
        {
            ExtruderIndex = memento.ExtruderIndex;
            OffsetX = memento.OffsetX;
            OffsetY = memento.OffsetY;
            OffsetZ = memento.OffsetZ;
            HeatupSpeed = memento.HeatupSpeed;
            NozzleDiameter = memento.NozzleDiameter;
            HasFan = memento.HasFan;
            FanIndex = memento.FanIndex;
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor when reading and matches JSON properties to
        /// parameters by name. A property missing from the JSON arrives as null, and the setter
        /// turns it into the default.
        /// </summary>
        [JsonConstructor]
        [ExcludeFromCodeCoverage]
        public ExtruderPMemento(int? extruderIndex, double? offsetX, double? offsetY, double? offsetZ, double? heatupSpeed, double? nozzleDiameter, bool? hasFan, int? fanIndex)
        {
            // Fields start at zero, so a validated value of zero counts as unchanged and raises no
            // event; no handler can be subscribed yet in any case.
            ExtruderIndex = extruderIndex;
            OffsetX = offsetX;
            OffsetY = offsetY;
            OffsetZ = offsetZ;
            HeatupSpeed = heatupSpeed;
            NozzleDiameter = nozzleDiameter;
            HasFan = hasFan;
            FanIndex = fanIndex;
        }
        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Assigns each default through its setter, so PropertyChanged is raised only for the
        /// values that were different before.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            ExtruderIndex = SExtruderP.Default.ExtruderIndex;
            OffsetX = SExtruderP.Default.OffsetX;
            OffsetY = SExtruderP.Default.OffsetY;
            OffsetZ = SExtruderP.Default.OffsetZ;
            HeatupSpeed = SExtruderP.Default.HeatupSpeed;
            NozzleDiameter = SExtruderP.Default.NozzleDiameter;
            HasFan = SExtruderP.Default.HasFan;
            FanIndex = SExtruderP.Default.FanIndex;
        }

        /// <summary>
        /// Compares the eight setting values and leaves out name and approval. Offsets and heat-up
        /// speed may differ by less than 0.0001, while the other values are compared with ==.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(ExtruderPMemento other)
        {
            return
                ExtruderIndex == other.ExtruderIndex &&
                Math.Abs(TrueOffsetX - other.TrueOffsetX) < 0.0001 &&
                Math.Abs(TrueOffsetY - other.TrueOffsetY) < 0.0001 &&
                Math.Abs(TrueOffsetZ - other.TrueOffsetZ) < 0.0001 &&
                NozzleDiameter == other.NozzleDiameter &&
                Math.Abs(TrueHeatupSpeed - other.TrueHeatupSpeed) < 0.0001 &&
                HasFan == other.HasFan &&
                FanIndex == other.FanIndex;
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so an instance of a derived type never equals a plain
            // ExtruderPMemento; this keeps Equals symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((ExtruderPMemento) obj);
        }

        /// <summary>
        /// Values only, as Equals compares them; the memento carries no version and its name and
        /// approval are not saved.
        /// </summary>
        public bool EqualsWithoutNameVersionApproved(ISettingsMemento other) => other is ExtruderPMemento memento && Equals(memento);

        /// <summary>
        /// Copies the values of another plastic extruder memento through the validating setters;
        /// another kind of memento is ignored.
        /// </summary>
        public void FillFromAnother(ISettingsMemento other)
        {
            // Another memento type, or null, leaves this one unchanged.
            if (!(other is IExtruderPMemento memento)) return;
            ExtruderIndex = memento.ExtruderIndex;
            OffsetX = memento.OffsetX;
            OffsetY = memento.OffsetY;
            OffsetZ = memento.OffsetZ;
            HeatupSpeed = memento.HeatupSpeed;
            NozzleDiameter = memento.NozzleDiameter;
            HasFan = memento.HasFan;
            FanIndex = memento.FanIndex;
        }

        #region Notification stuff

        /// <summary>
        /// Explicit accessors let subscribers be added and removed from several threads without a
        /// lock.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler thisHandler;
                var holdHandler = _propertyChanged;
                do
                {
                    thisHandler = holdHandler;
                    var newHandler = (PropertyChangedEventHandler) Delegate.Combine(thisHandler, value);
                    // CompareExchange stores the combined chain only if the field still holds the
                    // snapshot taken before Combine. If another thread changed the field first,
                    // the returned value differs, and the loop retries with that newer chain, so
                    // no concurrent subscription is lost.
                    holdHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newHandler, thisHandler);
                } while (holdHandler != thisHandler);
            }
            remove
            {
                PropertyChangedEventHandler thisHandler;
                var holdHandler = _propertyChanged;
                do
                {
                    thisHandler = holdHandler;
                    // Delegate.Remove takes off the last matching occurrence of the handler.
                    // Removing a handler that is not subscribed leaves the chain unchanged, and
                    // the exchange succeeds on the first pass.
                    var newHandler = (PropertyChangedEventHandler) Delegate.Remove(thisHandler, value);
                    holdHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, newHandler, thisHandler);
                } while (holdHandler != thisHandler);
            }
        }

        #endregion // Event handling

        /// <summary>
        /// CallerMemberName fills in the calling property's name, for example "OffsetX" when called
        /// from the OffsetX setter, so setters pass no argument.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The chain is copied into a local first, so a handler removed on another thread
            // between the null check and the call cannot cause a null reference.
            var tempEvent = _propertyChanged;

            tempEvent?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Notification stuff
        /// <summary>
        /// Uses the same lock-free add and remove loop as PropertyChanged, working on
        /// _propertyChanging.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add  
            {
                PropertyChangingEventHandler thisHandler;
                var holdHandler = _propertyChanging;
                do
                {
                    thisHandler = holdHandler;
                    var newHandler = (PropertyChangingEventHandler) Delegate.Combine(thisHandler, value);
                    holdHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanging, newHandler, thisHandler);
                } while (holdHandler != thisHandler);
            }
            remove
            {
                PropertyChangingEventHandler thisHandler;
                var holdHandler = _propertyChanging;
                do
                {
                    thisHandler = holdHandler;
                    var newHandler = (PropertyChangingEventHandler) Delegate.Remove(thisHandler, value);
                    holdHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanging, newHandler, thisHandler);
                } while (holdHandler != thisHandler);
            }
        }
        #endregion

        /// <summary>
        /// Not written to JSON, so a memento that is saved and reloaded comes back with a null
        /// name.
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Also kept out of JSON; after deserialization it is null, and TrueIsBelmetoApproved uses
        /// the fallback field.
        /// </summary>
        [JsonIgnore]
        public bool? IsBelmetoApproved
        {
            get => _isBelmetoApproved;
            set => _isBelmetoApproved = value;
        }

        /// <summary>
        /// Returns the approval if one was set explicitly, otherwise the readonly fallback value.
        /// </summary>
        [JsonIgnore]
        public bool TrueIsBelmetoApproved => _isBelmetoApproved ?? _trueIsBelmetoApproved;
        #endregion // Methods
    }
}
