/*
 * Holds one plastic material's print settings as JSON-serialized properties. Every setter except
 * GUID's stores through SetField, which raises PropertyChanging and PropertyChanged only when the
 * stored value really changes. The numeric setters first pass their input through
 * MementoValue.Valid against the SMaterialP.Default limits. Each nullable getter reads a
 * non-nullable backing field, so it never returns null; the True getters expose the same field
 * without the wrapper, and the comparisons use them. SetDefault, FillFromAnother and file loading
 * all write through the same setters and so follow the same range rule.
 * EqualsWithoutNameVersionApproved compares the content, and Equals adds the name, the version and
 * the approval flag on top of it.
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
    /// Plastic material memento, saved to and read from the settings files. Nullable setters pair with True getters that always return a value: null or a value
    /// outside the SMaterialP range gives the default, not the nearest limit.
    /// </summary>
    public class MaterialPMemento : IMaterialPMemento
    {
        #region Properties
        /// <summary>
        /// Plain auto-property with no validation and no change events. SetDefault,
        /// FillFromAnother, both comparisons and the hash code all leave it out, so only the copy
        /// constructor or a direct assignment changes it.
        /// </summary>
        [JsonProperty]
        public Guid? GUID { get; set; }

        /// <summary>
        /// Each backing field starts at its SMaterialP.Default value. When a loaded JSON file lacks
        /// a property, the deserializer never calls that setter, so the field keeps this default.
        /// </summary>
        private string _name = SMaterialP.Default.Name;
        [JsonProperty]
        public string Name
        {
            get => _name;
            // Strings get no range check and no default substitution, so null can be stored. The
            // static string.Equals used in the comparisons treats two nulls as equal.
            set => SetField(ref _name, value);
        }

        private string _plasticType = SMaterialP.Default.PlasticType;
        [JsonProperty]
        public string PlasticType
        {
            get => _plasticType;
            set => SetField(ref _plasticType, value);
        }

        private string _color = SMaterialP.Default.Color;
        [JsonProperty]
        public string Color
        {
            get => _color;
            set => SetField(ref _color, value);
        }

        private string _description = SMaterialP.Default.Description;
        [JsonProperty]
        public string Description
        {
            get => _description;
            set => SetField(ref _description, value);
        }

        /// <summary>
        /// The field is non-nullable, so whatever the nullable setter receives is reduced to a
        /// concrete double before it is stored.
        /// </summary>
        private double _filamentDiameter = SMaterialP.Default.FilamentDiameter;
        [JsonProperty]
        public double? FilamentDiameter
        {
            // Returns the field lifted to double?, so this getter yields a number even after null
            // was assigned. The saved JSON therefore always holds a value here.
            get => _filamentDiameter;
            // Valid runs before SetField, so the change check sees the already-substituted value.
            // With a hypothetical range [10, 20] and default 15, assigning 25 stores 15 rather
            // than 20, and assigning 12 stores 12. If 15 was already stored, assigning null or 25
            // raises no event.
            set => SetField(ref _filamentDiameter, MementoValue.Valid(value, SMaterialP.Default.FilamentDiameter, SMaterialP.Default.FilamentDiameterMin, SMaterialP.Default.FilamentDiameterMax));
        }
        /// <summary>
        /// JsonIgnore keeps this duplicate view of the field out of the saved file. The comparison
        /// methods read these non-nullable getters so they need no null handling.
        /// </summary>
        [JsonIgnore]
        public double TrueFilamentDiameter => _filamentDiameter;

        private double _extrusionMultiplierP = SMaterialP.Default.ExtrusionMultiplierP;
        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get => _extrusionMultiplierP;
            // Double.CompareTo orders NaN below every number, so assigning double.NaN fails the
            // min test in Valid and stores the default.
            set => SetField(ref _extrusionMultiplierP, MementoValue.Valid(value, SMaterialP.Default.ExtrusionMultiplierP, SMaterialP.Default.ExtrusionMultiplierPMin, SMaterialP.Default.ExtrusionMultiplierPMax));
        }
        [JsonIgnore]
        public double TrueExtrusionMultiplierP => _extrusionMultiplierP;

        private int _temperaturePrint = SMaterialP.Default.TemperaturePrint;
        [JsonProperty]
        public int? TemperaturePrint
        {
            get => _temperaturePrint;
            // Int properties use the same generic Valid<int>, with the bounds checked by CompareTo
            // against the int limits.
            set => SetField(ref _temperaturePrint, MementoValue.Valid(value, SMaterialP.Default.TemperaturePrint, SMaterialP.Default.TemperaturePrintMin, SMaterialP.Default.TemperaturePrintMax));
        }
        [JsonIgnore]
        public int TrueTemperaturePrint => _temperaturePrint;

        private int _temperatureOnFLs = SMaterialP.Default.TemperatureOnFLs;
        [JsonProperty]
        public int? TemperatureOnFLs
        {
            get => _temperatureOnFLs;
            set => SetField(ref _temperatureOnFLs, MementoValue.Valid(value, SMaterialP.Default.TemperatureOnFLs, SMaterialP.Default.TemperatureOnFLsMin, SMaterialP.Default.TemperatureOnFLsMax));
        }
        [JsonIgnore]
        public int TrueTemperatureOnFLs => _temperatureOnFLs;

        private double _firstLayersHeightMM = SMaterialP.Default.FirstLayersHeightMM;
        [JsonProperty]
        public double? FirstLayersHeightMM
        {
            get => _firstLayersHeightMM;
            set => SetField(ref _firstLayersHeightMM, MementoValue.Valid(value, SMaterialP.Default.FirstLayersHeightMM, SMaterialP.Default.FirstLayersHeightMMMin, SMaterialP.Default.FirstLayersHeightMMMax));
        }
        [JsonIgnore]
        public double TrueFirstLayersHeightMM => _firstLayersHeightMM;

        private bool _enablePreheat = SMaterialP.Default.EnablePreheat;
        [JsonProperty]
        public bool? EnablePreheat
        {
            get => _enablePreheat;
            // Booleans have no range, so only null is replaced by the default and any non-null
            // value is stored.
            set => SetField(ref _enablePreheat, value ?? SMaterialP.Default.EnablePreheat);
        }
        [JsonIgnore]
        public bool TrueEnablePreheat => _enablePreheat;

        private int _temperaturePreheat = SMaterialP.Default.TemperaturePreheat;
        [JsonProperty]
        public int? TemperaturePreheat
        {
            get => _temperaturePreheat;
            set => SetField(ref _temperaturePreheat, MementoValue.Valid(value, SMaterialP.Default.TemperaturePreheat, SMaterialP.Default.TemperaturePreheatMin, SMaterialP.Default.TemperaturePreheatMax));
        }
        [JsonIgnore]
        public int TrueTemperaturePreheat => _temperaturePreheat;

        private int _temperatureWait = SMaterialP.Default.TemperatureWait;
        [JsonProperty]
        public int? TemperatureWait
        {
            get => _temperatureWait;
            set => SetField(ref _temperatureWait, MementoValue.Valid(value, SMaterialP.Default.TemperatureWait, SMaterialP.Default.TemperatureWaitMin, SMaterialP.Default.TemperatureWaitMax));
        }
        [JsonIgnore]
        public int TrueTemperatureWait => _temperatureWait;

        private int _bedHeatupTemperature = SMaterialP.Default.BedHeatupTemperature;
        [JsonProperty]
        public int? BedHeatupTemperature
        {
            get => _bedHeatupTemperature;
            set => SetField(ref _bedHeatupTemperature, MementoValue.Valid(value, SMaterialP.Default.BedHeatupTemperature, SMaterialP.Default.BedHeatupTemperatureMin, SMaterialP.Default.BedHeatupTemperatureMax));
        }
        [JsonIgnore]
        public int TrueBedHeatupTemperature => _bedHeatupTemperature;

        private int _bedHeatupOnFLs = SMaterialP.Default.BedHeatupOnFLs;
        [JsonProperty]
        public int? BedHeatupOnFLs
        {
            get => _bedHeatupOnFLs;
            set => SetField(ref _bedHeatupOnFLs, MementoValue.Valid(value, SMaterialP.Default.BedHeatupOnFLs, SMaterialP.Default.BedHeatupOnFLsMin, SMaterialP.Default.BedHeatupOnFLsMax));
        }
        [JsonIgnore]
        public int TrueBedHeatupOnFLs => _bedHeatupOnFLs;

        private int _retractionSpeed = SMaterialP.Default.RetractionSpeed;
        [JsonProperty]
        public int? RetractionSpeed
        {
            get => _retractionSpeed;
            set => SetField(ref _retractionSpeed, MementoValue.Valid(value, SMaterialP.Default.RetractionSpeed, SMaterialP.Default.RetractionSpeedMin, SMaterialP.Default.RetractionSpeedMax));
        }
        [JsonIgnore]
        public int TrueRetractionSpeed => _retractionSpeed;

        private double _retractionLengthOnTravel = SMaterialP.Default.RetractionLengthOnTravel;
        [JsonProperty]
        public double? RetractionLengthOnTravel
        {
            get => _retractionLengthOnTravel;
            set => SetField(ref _retractionLengthOnTravel, MementoValue.Valid(value, SMaterialP.Default.RetractionLengthOnTravel, SMaterialP.Default.RetractionLengthOnTravelMin, SMaterialP.Default.RetractionLengthOnTravelMax));
        }
        [JsonIgnore]
        public double TrueRetractionLengthOnTravel => _retractionLengthOnTravel;

        private double _retractionLengthOnChangingExtruder = SMaterialP.Default.RetractionLengthOnChangingExtruder;
        [JsonProperty]
        public double? RetractionLengthOnChangingExtruder
        {
            get => _retractionLengthOnChangingExtruder;
            set => SetField(ref _retractionLengthOnChangingExtruder, MementoValue.Valid(value, SMaterialP.Default.RetractionLengthOnChangingExtruder, SMaterialP.Default.RetractionLengthOnChangingExtruderMin, SMaterialP.Default.RetractionLengthOnChangingExtruderMax));
        }
        [JsonIgnore]
        public double TrueRetractionLengthOnChangingExtruder => _retractionLengthOnChangingExtruder;

        private double _retractMinimumTravelOnCrossing = SMaterialP.Default.RetractMinimumTravelOnCrossing;
        [JsonProperty]
        public double? RetractMinimumTravelOnCrossing
        {
            get => _retractMinimumTravelOnCrossing;
            set => SetField(ref _retractMinimumTravelOnCrossing, MementoValue.Valid(value, SMaterialP.Default.RetractMinimumTravelOnCrossing, SMaterialP.Default.RetractMinimumTravelOnCrossingMin, SMaterialP.Default.RetractMinimumTravelOnCrossingMax));
        }
        [JsonIgnore]
        public double TrueRetractMinimumTravelOnCrossing => _retractMinimumTravelOnCrossing;

        private double _retractMinimumTravelNoCrossing = SMaterialP.Default.RetractMinimumTravelNoCrossing;
        [JsonProperty]
        public double? RetractMinimumTravelNoCrossing
        {
            get => _retractMinimumTravelNoCrossing;
            set => SetField(ref _retractMinimumTravelNoCrossing, MementoValue.Valid(value, SMaterialP.Default.RetractMinimumTravelNoCrossing, SMaterialP.Default.RetractMinimumTravelNoCrossingMin, SMaterialP.Default.RetractMinimumTravelNoCrossingMax));
        }
        [JsonIgnore]
        public double TrueRetractMinimumTravelNoCrossing => _retractMinimumTravelNoCrossing;

        private double _coastAtEndLength = SMaterialP.Default.CoastAtEndLength;
        [JsonProperty]
        public double? CoastAtEndLength
        {
            get => _coastAtEndLength;
            set => SetField(ref _coastAtEndLength, MementoValue.Valid(value, SMaterialP.Default.CoastAtEndLength, SMaterialP.Default.CoastAtEndLengthMin, SMaterialP.Default.CoastAtEndLengthMax));
        }
        [JsonIgnore]
        public double TrueCoastAtEndLength => _coastAtEndLength;

        private double _wipeNozzleLength = SMaterialP.Default.WipeNozzleLength;
        [JsonProperty]
        public double? WipeNozzleLength
        {
            get => _wipeNozzleLength;
            set => SetField(ref _wipeNozzleLength, MementoValue.Valid(value, SMaterialP.Default.WipeNozzleLength, SMaterialP.Default.WipeNozzleLengthMin, SMaterialP.Default.WipeNozzleLengthMax));
        }
        [JsonIgnore]
        public double TrueWipeNozzleLength => _wipeNozzleLength;

        private int _extraSpeedP = SMaterialP.Default.ExtraSpeedP;
        [JsonProperty]
        public int? ExtraSpeedP
        {
            get => _extraSpeedP;
            set => SetField(ref _extraSpeedP, MementoValue.Valid(value, SMaterialP.Default.ExtraSpeedP, SMaterialP.Default.ExtraSpeedPMin, SMaterialP.Default.ExtraSpeedPMax));
        }
        [JsonIgnore]
        public int TrueExtraSpeedP => _extraSpeedP;

        private double _extraLengthP = SMaterialP.Default.ExtraLengthP;
        [JsonProperty]
        public double? ExtraLengthP
        {
            get => _extraLengthP;
            set => SetField(ref _extraLengthP, MementoValue.Valid(value, SMaterialP.Default.ExtraLengthP, SMaterialP.Default.ExtraLengthPMin, SMaterialP.Default.ExtraLengthPMax));
        }
        [JsonIgnore]
        public double TrueExtraLengthP => _extraLengthP;

        private double _extraLengthPOnToolChange = SMaterialP.Default.ExtraLengthPOnToolChange;
        [JsonProperty]
        public double? ExtraLengthPOnToolChange
        {
            get => _extraLengthPOnToolChange;
            set => SetField(ref _extraLengthPOnToolChange, MementoValue.Valid(value, SMaterialP.Default.ExtraLengthPOnToolChange, SMaterialP.Default.ExtraLengthPOnToolChangeMin, SMaterialP.Default.ExtraLengthPOnToolChangeMax));
        }
        [JsonIgnore]
        public double TrueExtraLengthPOnToolChange => _extraLengthPOnToolChange;

        private double _zhopP = SMaterialP.Default.ZhopP;
        [JsonProperty]
        public double? ZhopP
        {
            get => _zhopP;
            set => SetField(ref _zhopP, MementoValue.Valid(value, SMaterialP.Default.ZhopP, SMaterialP.Default.ZhopPMin, SMaterialP.Default.ZhopPMax));
        }
        [JsonIgnore]
        public double TrueZhopP => _zhopP;

        private bool _enablePrintCooling = SMaterialP.Default.EnablePrintCooling;
        [JsonProperty]
        public bool? EnablePrintCooling
        {
            get => _enablePrintCooling;
            set => SetField(ref _enablePrintCooling, value ?? SMaterialP.Default.EnablePrintCooling);
        }
        [JsonIgnore]
        public bool TrueEnablePrintCooling => _enablePrintCooling;

        private double _firstLayersFanHeight = SMaterialP.Default.FirstLayersFanHeight;
        [JsonProperty]
        public double? FirstLayersFanHeight
        {
            get => _firstLayersFanHeight;
            set => SetField(ref _firstLayersFanHeight, MementoValue.Valid(value, SMaterialP.Default.FirstLayersFanHeight, SMaterialP.Default.FirstLayersFanHeightMin, SMaterialP.Default.FirstLayersFanHeightMax));
        }
        [JsonIgnore]
        public double TrueFirstLayersFanHeight => _firstLayersFanHeight;

        private int _firstLayersFanSpeed = SMaterialP.Default.FirstLayersFanSpeed;
        [JsonProperty]
        public int? FirstLayersFanSpeed
        {
            get => _firstLayersFanSpeed;
            set => SetField(ref _firstLayersFanSpeed, MementoValue.Valid(value, SMaterialP.Default.FirstLayersFanSpeed, SMaterialP.Default.FirstLayersFanSpeedMin, SMaterialP.Default.FirstLayersFanSpeedMax));
        }
        [JsonIgnore]
        public int TrueFirstLayersFanSpeed => _firstLayersFanSpeed;

        private int _regularFanSpeed = SMaterialP.Default.RegularFanSpeed;
        [JsonProperty]
        public int? RegularFanSpeed
        {
            get => _regularFanSpeed;
            set => SetField(ref _regularFanSpeed, MementoValue.Valid(value, SMaterialP.Default.RegularFanSpeed, SMaterialP.Default.RegularFanSpeedMin, SMaterialP.Default.RegularFanSpeedMax));
        }
        [JsonIgnore]
        public int TrueRegularFanSpeed => _regularFanSpeed;

        private int _maximumFanSpeed = SMaterialP.Default.MaximumFanSpeed;
        [JsonProperty]
        public int? MaximumFanSpeed
        {
            get => _maximumFanSpeed;
            set => SetField(ref _maximumFanSpeed, MementoValue.Valid(value, SMaterialP.Default.MaximumFanSpeed, SMaterialP.Default.MaximumFanSpeedMin, SMaterialP.Default.MaximumFanSpeedMax));
        }
        [JsonIgnore]
        public int TrueMaximumFanSpeed => _maximumFanSpeed;

        private int _minLayerTimeForCooling = SMaterialP.Default.MinLayerTimeForCooling;
        [JsonProperty]
        public int? MinLayerTimeForCooling
        {
            get => _minLayerTimeForCooling;
            set => SetField(ref _minLayerTimeForCooling, MementoValue.Valid(value, SMaterialP.Default.MinLayerTimeForCooling, SMaterialP.Default.MinLayerTimeForCoolingMin, SMaterialP.Default.MinLayerTimeForCoolingMax));
        }
        [JsonIgnore]
        public int TrueMinLayerTimeForCooling => _minLayerTimeForCooling;

        private double _density = SMaterialP.Default.Density;
        [JsonProperty]
        public double? Density
        {
            get => _density;
            // Validated like the other doubles, and compared within the same 0.0001 absolute
            // tolerance. For values with large magnitudes that tolerance is effectively exact
            // equality.
            set => SetField(ref _density, MementoValue.Valid(value, SMaterialP.Default.Density, SMaterialP.Default.DensityMin, SMaterialP.Default.DensityMax));
        }
        [JsonIgnore]
        public double TrueDensity => _density;

        private double _costPerSpool = SMaterialP.Default.CostPerSpool;
        [JsonProperty]
        public double? CostPerSpool
        {
            get => _costPerSpool;
            set => SetField(ref _costPerSpool, MementoValue.Valid(value, SMaterialP.Default.CostPerSpool, SMaterialP.Default.CostPerSpoolMin, SMaterialP.Default.CostPerSpoolMax));
        }
        [JsonIgnore]
        public double TrueCostPerSpool => _costPerSpool;

        private double _spoolWeight = SMaterialP.Default.SpoolWeight;
        [JsonProperty]
        public double? SpoolWeight
        {
            get => _spoolWeight;
            set => SetField(ref _spoolWeight, MementoValue.Valid(value, SMaterialP.Default.SpoolWeight, SMaterialP.Default.SpoolWeightMin, SMaterialP.Default.SpoolWeightMax));
        }
        [JsonIgnore]
        public double TrueSpoolWeight => _spoolWeight;

        private int _version = SMaterialP.Default.Version;
        [JsonProperty]
        public int? Version
        {
            get => _version;
            // Version is range-checked like the other numbers, but
            // EqualsWithoutNameVersionApproved skips it, so it only affects Equals.
            set => SetField(ref _version, MementoValue.Valid(value, SMaterialP.Default.Version, SMaterialP.Default.VersionMin, SMaterialP.Default.VersionMax));
        }
        [JsonIgnore]
        public int TrueVersion => _version;

        private bool _isBelmetoApproved = SMaterialP.Default.IsBelmetoApproved;
        [JsonProperty]
        public bool? IsBelmetoApproved
        {
            get => _isBelmetoApproved;
            // Null falls back to the default. Like the version, this flag is compared only in
            // Equals.
            set => SetField(ref _isBelmetoApproved, value ?? SMaterialP.Default.IsBelmetoApproved);
        }
        [JsonIgnore]
        public bool TrueIsBelmetoApproved => _isBelmetoApproved;
        #endregion // Properties

        #region Constructors
        /// <summary>
        /// Newtonsoft.Json creates instances through this constructor when reading a file. Every
        /// field starts at its default and GUID stays null until the file's values are applied
        /// through the setters.
        /// </summary>
        public MaterialPMemento() { }

        /// <summary>
        /// Copy constructor: takes the name and GUID too, and copies the values through the
        /// validating setters.
        /// </summary>
        public MaterialPMemento(IMaterialPMemento memento)
        {
            // A null argument throws here, before anything is assigned. The GUID value is copied,
            // so the copy carries the same identifier as its source.
            GUID = memento.GUID;
            // Set here because FillFromAnother skips the name. No handler can be attached to a new
            // object yet, so the events SetField raises during construction reach no one.
            Name = memento.Name;
            // Reads the source through the interface's nullable getters, so a null from another
            // implementation becomes this class's default.
            FillFromAnother(memento);
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Sets every value, the name included, to its default; the GUID is kept.
        /// </summary>
        public void SetDefault()
        {
            // Valid returns the default in every case here (either it is in range or it is
            // replaced by the default), so each property ends at its default. Only properties that
            // held something else raise events.
            Name = SMaterialP.Default.Name;
            PlasticType = SMaterialP.Default.PlasticType;
            Color = SMaterialP.Default.Color;
            Description = SMaterialP.Default.Description;
            FilamentDiameter = SMaterialP.Default.FilamentDiameter;
            ExtrusionMultiplierP = SMaterialP.Default.ExtrusionMultiplierP;
            TemperaturePrint = SMaterialP.Default.TemperaturePrint;
            TemperatureOnFLs = SMaterialP.Default.TemperatureOnFLs;
            FirstLayersHeightMM = SMaterialP.Default.FirstLayersHeightMM;
            EnablePreheat = SMaterialP.Default.EnablePreheat;
            TemperaturePreheat = SMaterialP.Default.TemperaturePreheat;
            TemperatureWait = SMaterialP.Default.TemperatureWait;
            BedHeatupTemperature = SMaterialP.Default.BedHeatupTemperature;
            BedHeatupOnFLs = SMaterialP.Default.BedHeatupOnFLs;
            RetractionSpeed = SMaterialP.Default.RetractionSpeed;
            RetractionLengthOnTravel = SMaterialP.Default.RetractionLengthOnTravel;
            RetractionLengthOnChangingExtruder = SMaterialP.Default.RetractionLengthOnChangingExtruder;
            RetractMinimumTravelOnCrossing = SMaterialP.Default.RetractMinimumTravelOnCrossing;
            RetractMinimumTravelNoCrossing = SMaterialP.Default.RetractMinimumTravelNoCrossing;
            CoastAtEndLength = SMaterialP.Default.CoastAtEndLength;
            WipeNozzleLength = SMaterialP.Default.WipeNozzleLength;
            ExtraSpeedP = SMaterialP.Default.ExtraSpeedP;
            ExtraLengthP = SMaterialP.Default.ExtraLengthP;
            ExtraLengthPOnToolChange = SMaterialP.Default.ExtraLengthPOnToolChange;
            ZhopP = SMaterialP.Default.ZhopP;
            EnablePrintCooling = SMaterialP.Default.EnablePrintCooling;
            FirstLayersFanHeight = SMaterialP.Default.FirstLayersFanHeight;
            FirstLayersFanSpeed = SMaterialP.Default.FirstLayersFanSpeed;
            RegularFanSpeed = SMaterialP.Default.RegularFanSpeed;
            MaximumFanSpeed = SMaterialP.Default.MaximumFanSpeed;
            MinLayerTimeForCooling = SMaterialP.Default.MinLayerTimeForCooling;
            Density = SMaterialP.Default.Density;
            CostPerSpool = SMaterialP.Default.CostPerSpool;
            SpoolWeight = SMaterialP.Default.SpoolWeight;
            // Resetting the version also changes one of the fields Equals checks beyond
            // EqualsWithoutNameVersionApproved.
            Version = SMaterialP.Default.Version;
            IsBelmetoApproved = SMaterialP.Default.IsBelmetoApproved;
        }

        /// <summary>
        /// Copies every value except the name and the GUID; another kind of memento is ignored.
        /// </summary>
        public void FillFromAnother(ISettingsMemento other)
        {
            // The pattern match fails for null and for other memento kinds, so such input returns
            // at once, leaves this object untouched and throws nothing.
            if (!(other is IMaterialPMemento memento)) return;
            PlasticType = memento.PlasticType;
            Color = memento.Color;
            Description = memento.Description;
            // Values come from the nullable getters, not the True ones, and are validated again
            // against SMaterialP's limits. A value the source held that falls outside this range
            // becomes the default here.
            FilamentDiameter = memento.FilamentDiameter;
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
            TemperaturePrint = memento.TemperaturePrint;
            TemperatureOnFLs = memento.TemperatureOnFLs;
            FirstLayersHeightMM = memento.FirstLayersHeightMM;
            EnablePreheat = memento.EnablePreheat;
            TemperaturePreheat = memento.TemperaturePreheat;
            TemperatureWait = memento.TemperatureWait;
            BedHeatupTemperature = memento.BedHeatupTemperature;
            BedHeatupOnFLs = memento.BedHeatupOnFLs;
            RetractionSpeed = memento.RetractionSpeed;
            RetractionLengthOnTravel = memento.RetractionLengthOnTravel;
            RetractionLengthOnChangingExtruder = memento.RetractionLengthOnChangingExtruder;
            RetractMinimumTravelOnCrossing = memento.RetractMinimumTravelOnCrossing;
            RetractMinimumTravelNoCrossing = memento.RetractMinimumTravelNoCrossing;
            CoastAtEndLength = memento.CoastAtEndLength;
            WipeNozzleLength = memento.WipeNozzleLength;
            ExtraSpeedP = memento.ExtraSpeedP;
            ExtraLengthP = memento.ExtraLengthP;
            ExtraLengthPOnToolChange = memento.ExtraLengthPOnToolChange;
            ZhopP = memento.ZhopP;
            EnablePrintCooling = memento.EnablePrintCooling;
            FirstLayersFanHeight = memento.FirstLayersFanHeight;
            FirstLayersFanSpeed = memento.FirstLayersFanSpeed;
            RegularFanSpeed = memento.RegularFanSpeed;
            MaximumFanSpeed = memento.MaximumFanSpeed;
            MinLayerTimeForCooling = memento.MinLayerTimeForCooling;
            Density = memento.Density;
            CostPerSpool = memento.CostPerSpool;
            SpoolWeight = memento.SpoolWeight;
            Version = memento.Version;
            // Events fire one property at a time as the copy proceeds, so a PropertyChanged
            // handler can observe a partly copied object.
            IsBelmetoApproved = memento.IsBelmetoApproved;
        }

        /// <summary>
        /// Compares the values, doubles within 0.0001; name, version, approval and GUID are left out.
        /// </summary>
        public bool EqualsWithoutNameVersionApproved(ISettingsMemento other)
        {
            // Null or another memento kind compares unequal instead of throwing.
            if (!(other is IMaterialPMemento memento)) return false;
            // The && chain stops at the first mismatch. Strings compare ordinally and exactly;
            // ints and booleans compare exactly. Doubles match within an absolute 0.0001: 1.75 and
            // 1.75005 differ by 0.00005 and match, while 1.75 and 1.7502 differ by 0.0002 and do
            // not.
            return
                string.Equals(PlasticType, memento.PlasticType) &&
                string.Equals(Color, memento.Color) &&
                string.Equals(Description, memento.Description) &&
                Math.Abs(TrueFilamentDiameter - memento.TrueFilamentDiameter) < 0.0001 &&
                Math.Abs(TrueExtrusionMultiplierP - memento.TrueExtrusionMultiplierP) < 0.0001 &&
                TrueTemperaturePrint == memento.TrueTemperaturePrint &&
                TrueTemperatureOnFLs == memento.TrueTemperatureOnFLs &&
                Math.Abs(TrueFirstLayersHeightMM - memento.TrueFirstLayersHeightMM) < 0.0001 &&
                TrueEnablePreheat == memento.TrueEnablePreheat &&
                TrueTemperaturePreheat == memento.TrueTemperaturePreheat &&
                TrueTemperatureWait == memento.TrueTemperatureWait &&
                TrueBedHeatupTemperature == memento.TrueBedHeatupTemperature &&
                TrueBedHeatupOnFLs == memento.TrueBedHeatupOnFLs &&
                TrueRetractionSpeed == memento.TrueRetractionSpeed &&
                Math.Abs(TrueRetractionLengthOnTravel - memento.TrueRetractionLengthOnTravel) < 0.0001 &&
                Math.Abs(TrueRetractionLengthOnChangingExtruder - memento.TrueRetractionLengthOnChangingExtruder) < 0.0001 &&
                Math.Abs(TrueRetractMinimumTravelOnCrossing - memento.TrueRetractMinimumTravelOnCrossing) < 0.0001 &&
                Math.Abs(TrueRetractMinimumTravelNoCrossing - memento.TrueRetractMinimumTravelNoCrossing) < 0.0001 &&
                Math.Abs(TrueCoastAtEndLength - memento.TrueCoastAtEndLength) < 0.0001 &&
                Math.Abs(TrueWipeNozzleLength - memento.TrueWipeNozzleLength) < 0.0001 &&
                TrueExtraSpeedP == memento.TrueExtraSpeedP &&
                Math.Abs(TrueExtraLengthP - memento.TrueExtraLengthP) < 0.0001 &&
                Math.Abs(TrueExtraLengthPOnToolChange - memento.TrueExtraLengthPOnToolChange) < 0.0001 &&
                Math.Abs(TrueZhopP - memento.TrueZhopP) < 0.0001 &&
                TrueEnablePrintCooling == memento.TrueEnablePrintCooling &&
                Math.Abs(TrueFirstLayersFanHeight - memento.TrueFirstLayersFanHeight) < 0.0001 &&
                TrueFirstLayersFanSpeed == memento.TrueFirstLayersFanSpeed &&
                TrueRegularFanSpeed == memento.TrueRegularFanSpeed &&
                TrueMaximumFanSpeed == memento.TrueMaximumFanSpeed &&
                TrueMinLayerTimeForCooling == memento.TrueMinLayerTimeForCooling &&
                Math.Abs(TrueDensity - memento.TrueDensity) < 0.0001 &&
                Math.Abs(TrueCostPerSpool - memento.TrueCostPerSpool) < 0.0001 &&
                Math.Abs(TrueSpoolWeight - memento.TrueSpoolWeight) < 0.0001;
        }

        /// <summary>
        /// Equality has two layers: first the identity-like fields (name, version, approval), then
        /// the full content comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The null check comes first so obj.GetType() below cannot throw. A same-reference
            // call returns true without comparing anything.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, not just the interface, so a derived-class
            // instance never equals this one, and the cast below cannot fail.
            if (obj.GetType() != GetType()) return false;
            var other = (MaterialPMemento)obj;
            // The cheap fields are checked before the long value chain, which short-circuits on
            // the first difference.
            return string.Equals(Name, other.Name) && TrueVersion == other.TrueVersion &&
                   TrueIsBelmetoApproved == other.TrueIsBelmetoApproved && EqualsWithoutNameVersionApproved(other);
        }

        /// <summary>
        /// Only Name feeds the hash. Equals requires equal names, so equal objects always hash
        /// alike. Leaving out the tolerance-compared doubles also keeps values that differ by less
        /// than 0.0001 from hashing differently.
        /// </summary>
        public override int GetHashCode()
        {
            // A null name hashes to 0.
            return Name != null ? Name.GetHashCode() : 0;
        }

        /// <summary>
        /// Compares mementos with Equals: same name, version, approval and values.
        /// </summary>
        public static IEqualityComparer<MaterialPMemento> MaterialPMementoComparer { get; } = new MaterialPMementoEqualityComparer();

        /// <summary>
        /// Wraps the Equals override in an IEqualityComparer for collections and LINQ; it adds only
        /// null handling.
        /// </summary>
        private sealed class MaterialPMementoEqualityComparer : IEqualityComparer<MaterialPMemento>
        {
            public bool Equals(MaterialPMemento x, MaterialPMemento y)
            {
                // The same reference, including two nulls, is equal.
                if (ReferenceEquals(x, y)) return true;
                // Exactly one null is unequal, so x.Equals below always has a non-null receiver
                // and argument.
                if (x is null || y is null) return false;
                return x.Equals(y);
            }

            /// <summary>
            /// Delegates to the name-only hash, which stays consistent with the Equals delegation
            /// above.
            /// </summary>
            public int GetHashCode(MaterialPMemento obj) => obj.GetHashCode();
        }

        /// <summary>
        /// Only SetField raises these events; assigning GUID raises neither.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Stores the value and raises PropertyChanging before and PropertyChanged after; an
        /// unchanged value raises nothing.
        /// </summary>
        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // EqualityComparer<T>.Default compares strings by value and doubles exactly.
            // Reassigning 1.75 over 1.75 is silent, while a change far below the 0.0001 comparison
            // tolerance still notifies.
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            // PropertyChanging fires while the field still holds the old value, so handlers can
            // read it. CallerMemberName fills propertyName with the calling property's name.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
            field = value;
            // PropertyChanged fires after the store, so handlers read the new value.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion // Methods
    }
}
