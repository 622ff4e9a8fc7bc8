/*
 * Holds one fiber material's settings for Newtonsoft.Json and reports edits through
 * PropertyChanging and PropertyChanged. Each value lives in a private field initialized from
 * SMaterialF.Default, and the nullable properties are what gets serialized. Each numeric or flag
 * setter checks its input with MementoValue.Valid or a ?? fallback, then SetField stores it and
 * raises the events. The True properties read the same fields and stay out of the JSON.
 * SetDefault, FillFromAnother and the copy constructor all write through these setters, so the
 * checks and events apply to them too. Equality has two layers: EqualsWithoutNameVersionApproved
 * compares values, and Equals adds name, version and approval.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Settings.ValidValues;

namespace Settings.Memento
{
    /// <summary>
    /// Fiber material memento, saved to and read from the settings files. Nullable setters pair with True getters that always return a value: null or a value
    /// outside the SMaterialF range gives the default, not the nearest limit.
    /// </summary>
    public class MaterialFMemento : IMaterialFMemento
    {
        #region Properties
        /// <summary>
        /// The GUID is a plain auto-property with no validation, no default and no change events,
        /// so a file without it leaves it null.
        /// </summary>
        [JsonProperty]
        public Guid? GUID { get; set; }

        /// <summary>
        /// Name is stored as given, null included, and unlike the other strings it takes part in
        /// Equals and GetHashCode.
        /// </summary>
        private string _name = SMaterialF.Default.Name;
        [JsonProperty]
        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        private string _fiberType = SMaterialF.Default.FiberType;
        [JsonProperty]
        public string FiberType
        {
            get => _fiberType;
            set => SetField(ref _fiberType, value);
        }

        /// <summary>
        /// Starts null, because unlike the other text fields it takes no default from SMaterialF.
        /// </summary>
        private string _description;
        [JsonProperty]
        public string Description
        {
            get => _description;
            set => SetField(ref _description, value);
        }

        /// <summary>
        /// The field, not the property, holds the value, so the getter never returns null and
        /// serialization writes the stored number. A JSON file that omits the key leaves the
        /// default from this initializer.
        /// </summary>
        private double _fiberDiameter = SMaterialF.Default.FiberDiameter;
        [JsonProperty]
        public double? FiberDiameter
        {
            get => _fiberDiameter;
            // Null or an out-of-range value is replaced by the default before SetField compares,
            // so setting null while the default is already stored raises no event.
            set => SetField(ref _fiberDiameter, MementoValue.Valid(value, SMaterialF.Default.FiberDiameter, SMaterialF.Default.FiberDiameterMin, SMaterialF.Default.FiberDiameterMax));
        }
        /// <summary>
        /// Kept out of the JSON so each value is written once, under the nullable name.
        /// </summary>
        [JsonIgnore]
        public double TrueFiberDiameter => _fiberDiameter;

        private int _extraSpeedF = SMaterialF.Default.ExtraSpeedF;
        [JsonProperty]
        public int? ExtraSpeedF
        {
            get => _extraSpeedF;
            set => SetField(ref _extraSpeedF, MementoValue.Valid(value, SMaterialF.Default.ExtraSpeedF, SMaterialF.Default.ExtraSpeedFMin, SMaterialF.Default.ExtraSpeedFMax));
        }
        [JsonIgnore]
        public int TrueExtraSpeedF => _extraSpeedF;

        private double _zHopF = SMaterialF.Default.ZHopF;
        [JsonProperty]
        public double? ZHopF
        {
            get => _zHopF;
            set => SetField(ref _zHopF, MementoValue.Valid(value, SMaterialF.Default.ZHopF, SMaterialF.Default.ZHopFMin, SMaterialF.Default.ZHopFMax));
        }
        [JsonIgnore]
        public double TrueZHopF => _zHopF;

        private double _zHopFPauseAdhesion = SMaterialF.Default.ZHopFPauseAdhesion;
        [JsonProperty]
        public double? ZHopFPauseAdhesion
        {
            get => _zHopFPauseAdhesion;
            set => SetField(ref _zHopFPauseAdhesion, MementoValue.Valid(value, SMaterialF.Default.ZHopFPauseAdhesion, SMaterialF.Default.ZHopFPauseAdhesionMin, SMaterialF.Default.ZHopFPauseAdhesionMax));
        }
        [JsonIgnore]
        public double TrueZHopFPauseAdhesion => _zHopFPauseAdhesion;

        private double _endPolygonEmptyDistanceMM = SMaterialF.Default.EndPolygonEmptyDistanceMM;
        [JsonProperty]
        public double? EndPolygonEmptyDistanceMM
        {
            get => _endPolygonEmptyDistanceMM;
            set => SetField(ref _endPolygonEmptyDistanceMM, MementoValue.Valid(value, SMaterialF.Default.EndPolygonEmptyDistanceMM, SMaterialF.Default.EndPolygonEmptyDistanceMMMin, SMaterialF.Default.EndPolygonEmptyDistanceMMMax));
        }
        [JsonIgnore]
        public double TrueEndPolygonEmptyDistanceMM => _endPolygonEmptyDistanceMM;

        private bool _doPlasticRetract = SMaterialF.Default.DoPlasticRetract;
        [JsonProperty]
        public bool? DoPlasticRetract
        {
            get => _doPlasticRetract;
            // Booleans have no range, so only null is replaced by the default.
            set => SetField(ref _doPlasticRetract, value ?? SMaterialF.Default.DoPlasticRetract);
        }
        [JsonIgnore]
        public bool TrueDoPlasticRetract => _doPlasticRetract;

        private int _fanSpeed = SMaterialF.Default.FanSpeed;
        [JsonProperty]
        public int? FanSpeed
        {
            get => _fanSpeed;
            set => SetField(ref _fanSpeed, MementoValue.Valid(value, SMaterialF.Default.FanSpeed, SMaterialF.Default.FanSpeedMin, SMaterialF.Default.FanSpeedMax));
        }
        [JsonIgnore]
        public int TrueFanSpeed => _fanSpeed;

        private double _linearDensity = SMaterialF.Default.LinearDensity;
        [JsonProperty]
        public double? LinearDensity
        {
            get => _linearDensity;
            set => SetField(ref _linearDensity, MementoValue.Valid(value, SMaterialF.Default.LinearDensity, SMaterialF.Default.LinearDensityMin, SMaterialF.Default.LinearDensityMax));
        }
        [JsonIgnore]
        public double TrueLinearDensity => _linearDensity;

        private double _costPerSpool = SMaterialF.Default.CostPerSpool;
        [JsonProperty]
        public double? CostPerSpool
        {
            get => _costPerSpool;
            set => SetField(ref _costPerSpool, MementoValue.Valid(value, SMaterialF.Default.CostPerSpool, SMaterialF.Default.CostPerSpoolMin, SMaterialF.Default.CostPerSpoolMax));
        }
        [JsonIgnore]
        public double TrueCostPerSpool => _costPerSpool;

        private double _lengthPerSpool = SMaterialF.Default.LengthPerSpool;
        [JsonProperty]
        public double? LengthPerSpool
        {
            get => _lengthPerSpool;
            set => SetField(ref _lengthPerSpool, MementoValue.Valid(value, SMaterialF.Default.LengthPerSpool, SMaterialF.Default.LengthPerSpoolMin, SMaterialF.Default.LengthPerSpoolMax));
        }
        [JsonIgnore]
        public double TrueLengthPerSpool => _lengthPerSpool;

        private int _version = SMaterialF.Default.Version;
        [JsonProperty]
        public int? Version
        {
            get => _version;
            set => SetField(ref _version, MementoValue.Valid(value, SMaterialF.Default.Version, SMaterialF.Default.VersionMin, SMaterialF.Default.VersionMax));
        }
        [JsonIgnore]
        public int TrueVersion => _version;

        private bool _isBelmetoApproved = SMaterialF.Default.IsBelmetoApproved;
        [JsonProperty]
        public bool? IsBelmetoApproved
        {
            get => _isBelmetoApproved;
            set => SetField(ref _isBelmetoApproved, value ?? SMaterialF.Default.IsBelmetoApproved);
        }
        [JsonIgnore]
        public bool TrueIsBelmetoApproved => _isBelmetoApproved;
        #endregion // Properties

        #region Constructors
        /// <summary>
        /// Newtonsoft.Json uses this parameterless constructor when reading and then fills the
        /// object through the setters, so validation applies to file input too.
        /// </summary>
        public MaterialFMemento() { }

        /// <summary>
        /// Copy constructor: takes the name and GUID too, and copies the values through the
        /// validating setters.
        /// </summary>
        public MaterialFMemento(IMaterialFMemento memento)
        {
            // The memento must not be null: reading GUID from null throws NullReferenceException
            // before anything is copied.
            GUID = memento.GUID;
            Name = memento.Name;
            // The argument is already an IMaterialFMemento, so the type check in FillFromAnother
            // passes here.
            FillFromAnother(memento);
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Sets every value, the name included, to its default; the GUID is kept.
        /// </summary>
        public void SetDefault()
        {
            // Each assignment goes through its setter, so every value that differs from its
            // default raises PropertyChanging and PropertyChanged under its own name.
            Name = SMaterialF.Default.Name;
            FiberType = SMaterialF.Default.FiberType;
            FiberDiameter = SMaterialF.Default.FiberDiameter;
            ExtraSpeedF = SMaterialF.Default.ExtraSpeedF;
            ZHopF = SMaterialF.Default.ZHopF;
            ZHopFPauseAdhesion = SMaterialF.Default.ZHopFPauseAdhesion;
            EndPolygonEmptyDistanceMM = SMaterialF.Default.EndPolygonEmptyDistanceMM;
            DoPlasticRetract = SMaterialF.Default.DoPlasticRetract;
            FanSpeed = SMaterialF.Default.FanSpeed;
            LinearDensity = SMaterialF.Default.LinearDensity;
            CostPerSpool = SMaterialF.Default.CostPerSpool;
            LengthPerSpool = SMaterialF.Default.LengthPerSpool;
            Version = SMaterialF.Default.Version;
            IsBelmetoApproved = SMaterialF.Default.IsBelmetoApproved;
        }

        /// <summary>
        /// Copies every value except the name and the GUID; another kind of memento is ignored.
        /// </summary>
        public void FillFromAnother(ISettingsMemento other)
        {
            // Null or a memento of another kind fails this pattern, so nothing changes and no
            // event fires.
            if (!(other is IMaterialFMemento memento)) return;
            FiberType = memento.FiberType;
            Description = memento.Description;
            // The nullable getters are read, so if a source reports null or an out-of-range
            // number, the default is stored here instead of its value.
            FiberDiameter = memento.FiberDiameter;
            ExtraSpeedF = memento.ExtraSpeedF;
            ZHopF = memento.ZHopF;
            ZHopFPauseAdhesion = memento.ZHopFPauseAdhesion;
            EndPolygonEmptyDistanceMM = memento.EndPolygonEmptyDistanceMM;
            DoPlasticRetract = memento.DoPlasticRetract;
            FanSpeed = memento.FanSpeed;
            LinearDensity = memento.LinearDensity;
            CostPerSpool = memento.CostPerSpool;
            LengthPerSpool = memento.LengthPerSpool;
            // Version and IsBelmetoApproved are copied even though
            // EqualsWithoutNameVersionApproved ignores them, so a copy made by the copy
            // constructor from a MaterialFMemento is Equals to its source.
            Version = memento.Version;
            IsBelmetoApproved = memento.IsBelmetoApproved;
        }

        /// <summary>
        /// Compares the values, doubles within 0.0001; name, version, approval and GUID are left out.
        /// </summary>
        public bool EqualsWithoutNameVersionApproved(ISettingsMemento other)
        {
            // Null or another kind of memento is never equal.
            if (!(other is IMaterialFMemento memento)) return false;
            // The True getters are compared, so no nullable comparison is needed. For example,
            // diameters 1.75 and 1.75005 differ by 0.00005 and count as equal, while 1.75 and
            // 1.7502 do not.
            return
                string.Equals(FiberType, memento.FiberType) &&
                string.Equals(Description, memento.Description) &&
                Math.Abs(TrueFiberDiameter - memento.TrueFiberDiameter) < 0.0001 &&
                TrueExtraSpeedF == memento.TrueExtraSpeedF &&
                Math.Abs(TrueZHopF - memento.TrueZHopF) < 0.0001 &&
                Math.Abs(TrueZHopFPauseAdhesion - memento.TrueZHopFPauseAdhesion) < 0.0001 &&
                Math.Abs(TrueEndPolygonEmptyDistanceMM - memento.TrueEndPolygonEmptyDistanceMM) < 0.0001 &&
                TrueDoPlasticRetract == memento.TrueDoPlasticRetract &&
                TrueFanSpeed == memento.TrueFanSpeed &&
                Math.Abs(TrueLinearDensity - memento.TrueLinearDensity) < 0.0001 &&
                Math.Abs(TrueCostPerSpool - memento.TrueCostPerSpool) < 0.0001 &&
                Math.Abs(TrueLengthPerSpool - memento.TrueLengthPerSpool) < 0.0001;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match, so an instance of a derived class or of any
            // other IMaterialFMemento never equals this one.
            if (obj.GetType() != GetType()) return false;
            var other = (MaterialFMemento)obj;
            // Name is compared with string.Equals, which is ordinal and case-sensitive and treats
            // null as equal only to null. These cheap checks run before the full value comparison.
            return string.Equals(Name, other.Name) && TrueVersion == other.TrueVersion &&
                   TrueIsBelmetoApproved == other.TrueIsBelmetoApproved && EqualsWithoutNameVersionApproved(other);
        }

        public override int GetHashCode()
        {
            // Only Name feeds the hash, which keeps equal objects on equal hashes because Equals
            // requires equal names. Changing Name while the object is a key in a hash set or
            // dictionary leaves it under its old bucket.
            return Name != null ? Name.GetHashCode() : 0;
        }

        /// <summary>
        /// Compares mementos with Equals: same name, version, approval and values.
        /// </summary>
        public static IEqualityComparer<MaterialFMemento> MaterialFMementoComparer { get; } = new MaterialFMementoEqualityComparer();

        /// <summary>
        /// Delegates to the instance Equals and GetHashCode, adding only the same-reference and
        /// null checks, so it can be handed to Distinct, HashSet or Dictionary.
        /// </summary>
        private sealed class MaterialFMementoEqualityComparer : IEqualityComparer<MaterialFMemento>
        {
            public bool Equals(MaterialFMemento x, MaterialFMemento y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x is null || y is null) return false;
                return x.Equals(y);
            }

            public int GetHashCode(MaterialFMemento obj) => obj.GetHashCode();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Stores the value and raises PropertyChanging before and PropertyChanged after; an
        /// unchanged value raises nothing.
        /// </summary>
        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // EqualityComparer<T>.Default compares the double, int and bool fields by value and
            // the strings by contents, so reassigning an equal value is silent.
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            // PropertyChanging fires before the store, so handlers still read the old value. The
            // name comes from CallerMemberName and is the nullable property's name, so nothing is
            // raised under the True names.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
            field = value;
            // PropertyChanged fires after the store, so handlers that read the property see the
            // new value.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion // Methods
    }
}
