/*
 * Holds the settings of one composite material as a set of wrapped values, each property carrying
 * attributes that give its data name, a second name ending in Over, a default, optional min and
 * max bounds and the editions it belongs to. Constructors hand construction to BaseSettings from a
 * flag, a DataRow or another instance. When the parameterless constructor is used, Newtonsoft.Json
 * fills the [JsonProperty] members through their protected setters. A few read-only integer
 * properties derive scaled values from double settings, and GetVersion exposes the Version
 * setting. The edition package is kept out of JSON and raises a change notification only when it
 * actually changes.
 */
using Aura.Util.Extensions;
using LM.Enums;
using Newtonsoft.Json;
using SettingsDB.Attributes;
using SettingsDB.ValueGeneric;
using System;
using System.ComponentModel;
using System.Data;

namespace SettingsDB.Settings
{
    /// <summary>
    /// Tagged with the table name Composite and implements IMaterial and ILicensedSettings; the
    /// derived integer properties and GetVersion read settings through their wrapper's Total.
    /// </summary>
    [TableName("Composite")]
    public class CompositeSettings : BaseSettings, IMaterial, ILicensedSettings
    {
        /// <summary>
        /// Backing field for EditionPackage; being protected, derived types can write it directly,
        /// which skips the comparison and the OnPropertyChanged call in the property setter.
        /// </summary>
        protected EditionPackage _editionPackage;

        #region Const
        
        /// <summary>
        /// Excluded from Newtonsoft serialization, so a JSON round trip leaves it at its value
        /// after construction. The setter compares first and calls OnPropertyChanged only when the
        /// value differs, so assigning the same package twice raises no notification.
        /// </summary>
        [JsonIgnore]
        [DataName("EditionPackage")]
        [Default(Edition.OPEN)]
        public EditionPackage EditionPackage
        {
            get => _editionPackage;
            protected set
            {
                if (_editionPackage == value)
                    return;
                _editionPackage = value;
                OnPropertyChanged(nameof(EditionPackage));
            }
        }
        
        //Props
        
        [DataName("Name")]
        [DataNameOver("NameOver")]
        [Default("Composite material")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Name { get; protected set; }
        
        //Fiber
        [DataName("FiberName")]
        [DataNameOver("FiberNameOver")]
        [Default("Fiber name")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> FiberName { get; protected set; }
        
        [DataName("FiberType")]
        [DataNameOver("FiberTypeOver")]
        [Default("Carbon")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> FiberType { get; protected set; }
        
        [DataName("FiberManufacturer")]
        [DataNameOver("FiberManufacturerOver")]
        [Default("Belmeto")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> FiberManufacturer { get; protected set; }
        
        //Plastic
        [DataName("PlasticName")]
        [DataNameOver("PlasticNameOver")]
        [Default("Plastic name")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> PlasticName { get; protected set; }
        
        [DataName("PlasticType")]
        [DataNameOver("PlasticTypeOver")]
        [Default("PLA")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> PlasticType { get; protected set; }
        
        [DataName("PlasticManufacturer")]
        [DataNameOver("PlasticManufacturerOver")]
        [Default("")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> PlasticManufacturer { get; protected set; }
        
        //Parameters
       
        [DataName("Color")]
        [DataNameOver("ColorOver")]
        [Default("#FFFFFFFF")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Color { get; protected set; }
        
        /// <summary>
        /// Bounded between 0.1 and 2 with a default of 0.35; FiberDiameterUM reads its Total, so
        /// changing these bounds also changes the range of that integer (2 gives 2000).
        /// </summary>
        [DataName("FiberDiameter")]
        [DataNameOver("FiberDiameterOver")]
        [Default(0.35D)]
        [MinValue(0.1D)]
        [MaxValue(2D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberDiameter { get; protected set; }
        
        /// <summary>
        /// Multiplies Total by 1000 and casts to int, which truncates toward zero: 0.35 gives 350,
        /// and 0.3509 gives 350 as well, not 351.
        /// </summary>
        [JsonIgnore]
        public int FiberDiameterUM => (int) (FiberDiameter.Total * 1000);
        
        /// <summary>
        /// Same bounds pattern as the fiber diameter but with a wider top of 10 and a default of
        /// 1.75; it has no scaled integer form in this class.
        /// </summary>
        [DataName("PlasticDiameter")]
        [DataNameOver("PlasticDiameterOver")]
        [Default(1.75)]
        [MinValue(0.1)]
        [MaxValue(10D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PlasticDiameter { get; protected set; }
        
        /// <summary>
        /// Kept between 0.1 and 10 with a default of 1, so the lower bound leaves zero outside the
        /// declared range.
        /// </summary>
        [DataName("ExtrusionMultiplierP")]
        [DataNameOver("ExtrusionMultiplierPOver")]
        [Default(1D)]
        [MinValue(0.1)]
        [MaxValue(10D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtrusionMultiplierP { get; protected set; }
        
        /// <summary>
        /// Integer temperature bounded 50 to 500 with a default of 200; TemperatureOnFLs uses the
        /// same bounds with a default of 210.
        /// </summary>
        [DataName("TemperaturePrint")]
        [DataNameOver("TemperaturePrintOver")]
        [Default(200)]
        [MinValue(50)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperaturePrint { get; protected set; }
        
        //Preheat
        [DataName("EnablePreheat")]
        [DataNameOver("EnablePreheatOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnablePreheat { get; protected set; }
            
        /// <summary>
        /// Preheat target allows a minimum of 20, lower than the print temperature's 50, with a
        /// default of 180; nothing in this class ties it to EnablePreheat, so it is stored whatever
        /// that flag holds.
        /// </summary>
        [DataName("TemperaturePreheat")]
        [DataNameOver("TemperaturePreheatOver")]
        [Default(180)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperaturePreheat { get; protected set; }
        
        [DataName("BedTemperature")]
        [DataNameOver("BedTemperatureOver")]
        [Default(40)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BedTemperature { get; protected set; }
        
        /// <summary>
        /// The only temperature here whose minimum is 0 rather than 20 or 50; default 25.
        /// </summary>
        [DataName("ChamberTemperature")]
        [DataNameOver("ChamberTemperatureOver")]
        [Default(25)]
        [MinValue(0)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ChamberTemperature { get; protected set; }
        
        /// <summary>
        /// Shares the 20 to 500 bounds with the bed temperatures, default 150.
        /// </summary>
        [DataName("TemperatureWait")]
        [DataNameOver("TemperatureWaitOver")]
        [Default(150)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperatureWait { get; protected set; }
        
        //FLs
        
        [DataName("FirstLayersHeight")]
        [DataNameOver("FirstLayersHeightOver")]
        [Default(0.5D)]
        [MinValue(0D)]
        [MaxValue(10000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FirstLayersHeight { get; protected set; }
        
        /// <summary>
        /// Same scaling as FiberDiameterUM: the default 0.5 gives 500, and the declared maximum of
        /// 10000 gives 10,000,000, well inside int range.
        /// </summary>
        [JsonIgnore]
        public int FirstLayersHeightUM => (int) (FirstLayersHeight.Total * 1000);
        
        [DataName("TemperatureOnFLs")]
        [DataNameOver("TemperatureOnFLsOver")]
        [Default(210)]
        [MinValue(50)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperatureOnFLs { get; protected set; }
        
        [DataName("BedTemperatureOnFLs")]
        [DataNameOver("BedTemperatureOnFLsOver")]
        [Default(40)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BedTemperatureOnFLs { get; protected set; }
        
        //Cooling
        
        [DataName("EnablePrintCooling")]
        [DataNameOver("EnablePrintCoolingOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnablePrintCooling { get; protected set; }
        
        /// <summary>
        /// Fan speeds are integers bounded 0 to 100; this one defaults to 50 and
        /// FirstLayersFanSpeed to 25.
        /// </summary>
        [DataName("RegularFanSpeed")]
        [DataNameOver("RegularFanSpeedOver")]
        [Default(50)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RegularFanSpeed { get; protected set; }
        
        /// <summary>
        /// Unlike FirstLayersHeight, this height has an upper bound of 1E6 and no scaled integer
        /// companion, so callers read its Total as a double.
        /// </summary>
        [DataName("FirstLayersFanHeight")]
        [DataNameOver("FirstLayersFanHeightOver")]
        [Default(0.5)]
        [MinValue(0D)]
        [MaxValue(1E6)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FirstLayersFanHeight { get; protected set; }
        
        [DataName("FirstLayersFanSpeed")]
        [DataNameOver("FirstLayersFanSpeedOver")]
        [Default(25)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FirstLayersFanSpeed { get; protected set; }
        
        //Retraction
        
        [DataName("RetractionLengthOnTravel")]
        [DataNameOver("RetractionLengthOnTravelOver")]
        [Default(4.5)]
        [MinValue(0D)]
        [MaxValue(1000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractionLengthOnTravel { get; protected set; }
        
        /// <summary>
        /// Tool-change retraction defaults to 15 against the 4.5 of the travel retraction; both are
        /// bounded 0 to 1000.
        /// </summary>
        [DataName("RetractionLengthOnToolChange")]
        [DataNameOver("RetractionLengthOnToolChangeOver")]
        [Default(15D)]
        [MinValue(0D)]
        [MaxValue(1000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractionLengthOnToolChange { get; protected set; }
        
        [DataName("ExtrusionSpeedP")]
        [DataNameOver("ExtrusionSpeedPOver")]
        [Default(6)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ExtrusionSpeedP { get; protected set; }
        
        /// <summary>
        /// One of only two settings here that may be negative, bounded -1000 to 1000 with a default
        /// of 0; ExtraLengthPOnToolChange uses the same range.
        /// </summary>
        [DataName("ExtraLengthP")]
        [DataNameOver("ExtraLengthPOver")]
        [Default(0D)]
        [MinValue(-1000D)]
        [MaxValue(1000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtraLengthP { get; protected set; }
        
        [DataName("ExtraLengthPOnToolChange")]
        [DataNameOver("ExtraLengthPOnToolChangeOver")]
        [Default(0D)]
        [MinValue(-1000D)]
        [MaxValue(1000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtraLengthPOnToolChange { get; protected set; }
        
        [DataName("RetractionSpeed")]
        [DataNameOver("RetractionSpeedOver")]
        [Default(10)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RetractionSpeed { get; protected set; }
        
        /// <summary>
        /// JSON uses the property name ExtraSpeedF, since JsonProperty gives no name, while the
        /// DataName attribute carries ExtrusionSpeedF. The two names must not be assumed equal when
        /// matching one to the other.
        /// </summary>
        [DataName("ExtrusionSpeedF")]
        [DataNameOver("ExtrusionSpeedFOver")]
        [Default(10)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ExtraSpeedF { get; protected set; }
        
        [DataName("ZHopF")]
        [DataNameOver("ZHopFOver")]
        [Default(0.5D)]
        [MinValue(0D)]
        [MaxValue(100D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ZHopF { get; protected set; }
        
        /// <summary>
        /// Same scaling as the other integer forms: the default 0.5 gives 500 and the maximum of
        /// 100 gives 100000.
        /// </summary>
        [JsonIgnore]
        public int ZHopFUM => (int) (ZHopF.Total * 1000);
        
        /// <summary>
        /// Separate hop height with a default of 1, twice ZHopF's 0.5, and a top of 1000 instead of
        /// 100; it has no scaled integer form.
        /// </summary>
        [DataName("ZHopFPauseAdhesion")]
        [DataNameOver("ZHopFPauseAdhesionOver")]
        [Default(1D)]
        [MinValue(0D)]
        [MaxValue(1000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ZHopFPauseAdhesion { get; protected set; }
        
        [DataName("FinishIroningDistance")]
        [DataNameOver("FinishIroningDistanceOver")]
        [Default(2D)]
        [MinValue(0D)]
        [MaxValue(1000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FinishIroningDistance { get; protected set; }

        /// <summary>
        /// The default 2 gives 2000; a Total of 1.9999 truncates to 1999.
        /// </summary>
        [JsonIgnore]
        public int FinishIroningDistanceUM => (int) (FinishIroningDistance.Total * 1000);
        
        //Costs
        
        [DataName("LinearDensity")]
        [DataNameOver("LinearDensityOver")]
        [Default(150D)]
        [MinValue(1D)]
        [MaxValue(1000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> LinearDensity { get; protected set; }
        
        /// <summary>
        /// Allows 0 as a minimum with a default of 140 and a top of 1E7; this class computes
        /// nothing from it.
        /// </summary>
        [DataName("CostPerSpool")]
        [DataNameOver("CostPerSpoolOver")]
        [Default(140D)]
        [MinValue(0D)]
        [MaxValue(1E7)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CostPerSpool { get; protected set; }
        
        /// <summary>
        /// Minimum 0.1 rather than 0, so the declared range excludes a zero spool length; default
        /// 1000.
        /// </summary>
        [DataName("FiberSpoolLength")]
        [DataNameOver("FiberSpoolLengthOver")]
        [Default(1000D)]
        [MinValue(0.1)]
        [MaxValue(100000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberSpoolLength { get; protected set; }
        
        /// <summary>
        /// Default 0.175 within 0.05 to 100; it has no scaled integer form here.
        /// </summary>
        [DataName("PrimingLineHeight")]
        [DataNameOver("PrimingLineHeightOver")]
        [Default(0.175D)]
        [MinValue(0.05)]
        [MaxValue(100D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PrimingLineHeight { get; protected set; }
        
        [DataName("PlasticDensity")]
        [DataNameOver("PlasticDensityOver")]
        [Default(1.23D)]
        [MinValue(0.1)]
        [MaxValue(10D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PlasticDensity { get; protected set; }
        
        [DataName("PlasticCostPerSpool")]
        [DataNameOver("PlasticCostPerSpoolOver")]
        [Default(20D)]
        [MinValue(0D)]
        [MaxValue(1E7)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PlasticCostPerSpool { get; protected set; }
        
        /// <summary>
        /// Minimum 1, default 1000, top 20000.
        /// </summary>
        [DataName("PlasticSpoolWeight")]
        [DataNameOver("PlasticSpoolWeightOver")]
        [Default(1000D)]
        [MinValue(1D)]
        [MaxValue(20000D)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PlasticSpoolWeight { get; protected set; }
        
        /// <summary>
        /// One of three settings marked for NEAT, EXT and OPEN, together with Name and Version;
        /// every other setting that has an Edition attribute is marked OPEN only.
        /// </summary>
        [DataName("Description")]
        [DataNameOver("DescriptionOver")]
        [Default("")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Description { get; protected set; }
        
        /// <summary>
        /// Bounded 0 to 214748364 with a default of 1; GetVersion returns its Total.
        /// </summary>
        [DataName("Version")]
        [DataNameOver("VersionOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(214748364)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Version { get; protected set; }
        
        
        /// <summary>
        /// The only wrapped setting with no Edition attribute and the only one marked
        /// CantBeFilledFrom; its default is false.
        /// </summary>
        [DataName("IsBelmetoApproved")]
        [DataNameOver("IsBelmetoApprovedOver")]
        [Default(false)]
        [CantBeFilledFrom]
        [JsonProperty]
        public ValueSimple<bool> IsBelmetoApproved { get; protected set; }

        #endregion //Const

        #region Public methods

        /// <summary>
        /// Overrides the base method by returning the Version wrapper's Total; Version must be
        /// assigned before this is called, since the property itself is dereferenced.
        /// </summary>
        public override int GetVersion()
        {
            return Version.Total;
        }

        #endregion //Public methods
        

        #region Initialize

        /// <summary>
        /// Passes isTemp straight to BaseSettings; this class adds no initialisation of its own.
        /// </summary>
        public CompositeSettings(bool isTemp) : base(isTemp)
        {
        }

        /// <summary>
        /// Builds the instance from a DataRow through the base constructor; this class reads no
        /// columns itself.
        /// </summary>
        public CompositeSettings(DataRow row) : base(row)
        {
        }

        /// <summary>
        /// Copy constructor that delegates entirely to the base; this class itself copies nothing.
        /// </summary>
        public CompositeSettings(CompositeSettings settings) : base(settings)
        {
        }
        
        /// <summary>
        /// Runs base(isTemp) first and then assigns GUID, so the given guid replaces any value the
        /// base constructor set.
        /// </summary>
        public CompositeSettings(Guid guid, bool isTemp) : base(isTemp)
        {
            GUID = guid;
        }

        /// <summary>
        /// Json constructor
        /// </summary>
        [JsonConstructor]
        public CompositeSettings()
        {
        }
        

        #endregion //Initialize
    }
}
