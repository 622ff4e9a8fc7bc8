/*
 * Describes one plastic material as a settings record. Each setting is a value object exposed
 * through a property whose attributes give a data name, a matching name ending in Over, a default,
 * a minimum and maximum for numeric values, and the editions it belongs to. The class adds no
 * logic to those values. It leaves construction to BaseSettings, derives integers scaled by 1000
 * from several doubles, reports its version from the Version setting, and raises a change
 * notification when the edition package changes.
 */
using System;
using Aura.Models;
using SettingsDB.Attributes;
using SettingsDB.ValueGeneric;
using LM;
using LM.Enums;
using Newtonsoft.Json;
using Aura.Util;

namespace SettingsDB.Settings
{
    /// <summary>
    /// The table name Plastic is attached through this attribute. Every setting property here has a
    /// protected setter, so outside code can read the value objects but cannot replace them.
    /// </summary>
    [TableName("Plastic")]
    public class PlasticSettings : BaseSettings, IMaterial, ILicensedSettings
    {
        /// <summary>
        /// Backing field for EditionPackage; writing it directly skips the change notification the
        /// property raises.
        /// </summary>
        protected EditionPackage _editionPackage;
        /// <summary>
        /// JsonIgnore makes Newtonsoft.Json leave the package out of JSON, while the DataName and
        /// Default attributes still attach their metadata.
        /// </summary>
        [JsonIgnore]
        [DataName("EditionPackage")]
        [Default(Edition.OPEN)]
        public EditionPackage EditionPackage
        {
            get => _editionPackage;
            protected set
            {
                // Only a real change raises OnPropertyChanged, so assigning the current value
                // again notifies no listener; the field is updated before the event, so handlers
                // read the new package.
                if (_editionPackage != value)
                {
                    _editionPackage = value;
                    OnPropertyChanged(nameof(EditionPackage));
                }
            }
        }

        /// <summary>
        /// Name spells out LM.Enums.Edition, the same enum the other settings reach through the
        /// using directive. It is one of four settings, with PlasticType, Description and Version,
        /// tagged for all three editions.
        /// </summary>
        [DataName("Name")]
        [DataNameOver("NameOver")]
        [Default("Plastic material")]
        [Edition(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Name
        {
            get;
            protected set;
        }

        [DataName("PlasticType")]
        [DataNameOver("PlasticTypeOver")]
        [Default("PLA")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> PlasticType
        {
            get;
            protected set;
        }

        /// <summary>
        /// Manufacturer, Color and FilamentDiameter carry only the OPEN flag, unlike the EXT | OPEN
        /// extrusion and temperature settings that follow.
        /// </summary>
        [DataName("Manufacturer")]
        [DataNameOver("ManufacturerOver")]
        [Default("")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Manufacturer
        {
            get;
            protected set;
        }

        [DataName("Color")]
        [DataNameOver("ColorOver")]
        [Default("#FFFFFFFF")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Color
        {
            get;
            protected set;
        }

        /// <summary>
        /// The default 1.75 lies inside the range 0.1 to 10; the minimum is above zero, unlike the
        /// length settings further down that allow 0.
        /// </summary>
        [DataName("FilamentDiameter")]
        [DataNameOver("FilamentDiameterOver")]
        [Default(1.75)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FilamentDiameter
        {
            get;
            protected set;
        }

        /// <summary>
        /// Defaults to 1 and uses the same 0.1 to 10 range as FilamentDiameter.
        /// </summary>
        [DataName("ExtrusionMultiplierP")]
        [DataNameOver("ExtrusionMultiplierPOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtrusionMultiplierP
        {
            get;
            protected set;
        }

        /// <summary>
        /// TemperaturePrint and TemperatureOnFLs share a lower bound of 50, while the wait, preheat
        /// and bed temperatures go down to 20 and the chamber down to 0; all of them cap at 500.
        /// </summary>
        [DataName("TemperaturePrint")]
        [DataNameOver("TemperaturePrintOver")]
        [Default(200)]
        [MinValue(50)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperaturePrint
        {
            get;
            protected set;
        }

        [DataName("TemperatureOnFLs")]
        [DataNameOver("TemperatureOnFLsOver")]
        [Default(210)]
        [MinValue(50)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperatureOnFLs
        {
            get;
            protected set;
        }

        [DataName("TemperatureWait")]
        [DataNameOver("TemperatureWaitOver")]
        [Default(150)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperatureWait
        {
            get;
            protected set;
        }

        /// <summary>
        /// A plain boolean flag with default false; TemperaturePreheat below is stored separately
        /// and keeps its own default of 180 whatever this flag holds.
        /// </summary>
        [DataName("EnablePreheat")]
        [DataNameOver("EnablePreheatOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnablePreheat
        {
            get;
            protected set;
        }

        [DataName("TemperaturePreheat")]
        [DataNameOver("TemperaturePreheatOver")]
        [Default(180)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperaturePreheat
        {
            get;
            protected set;
        }

        [DataName("BedTemperature")]
        [DataNameOver("BedTemperatureOver")]
        [Default(40)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BedTemperature
        {
            get;
            protected set;
        }

        [DataName("ChamberTemperature")]
        [DataNameOver("ChamberTemperatureOver")]
        [Default(25)]
        [MinValue(0)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ChamberTemperature
        {
            get;
            protected set;
        }

        [DataName("BedTemperatureOnFLs")]
        [DataNameOver("BedTemperatureOnFLsOver")]
        [Default(40)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BedTemperatureOnFLs
        {
            get;
            protected set;
        }

        /// <summary>
        /// The default 0.5 lies in the range 0 to 10000; FirstLayersHeightUM below turns it into an
        /// integer.
        /// </summary>
        [DataName("FirstLayersHeight")]
        [DataNameOver("FirstLayersHeightOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(10000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FirstLayersHeight
        {
            get;
            protected set;
        }
        /// <summary>
        /// Scales Total by 1000 and truncates toward zero: 0.5 gives 500, and anything under 0.001
        /// gives 0. At the declared maximum of 10000 the product is 10000000, well inside int
        /// range.
        /// </summary>
        public int FirstLayersHeightUM => (int)(FirstLayersHeight.Total * 1000);

        /// <summary>
        /// RetractionSpeed and ExtrusionSpeedP are integers bounded 1 to 1000, so neither is zero
        /// inside its range.
        /// </summary>
        [DataName("RetractionSpeed")]
        [DataNameOver("RetractionSpeedOver")]
        [Default(10)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RetractionSpeed
        {
            get;
            protected set;
        }

        /// <summary>
        /// The travel and tool-change retraction lengths, and the two minimum-travel thresholds
        /// after them, share a range of 0 to 1000, with defaults 4.5, 15, 20 and 3.
        /// </summary>
        [DataName("RetractionLengthOnTravel")]
        [DataNameOver("RetractionLengthOnTravelOver")]
        [Default(4.5)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractionLengthOnTravel
        {
            get;
            protected set;
        }

        [DataName("RetractionLengthOnToolChange")]
        [DataNameOver("RetractionLengthOnToolChangeOver")]
        [Default(15d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractionLengthOnToolChange
        {
            get;
            protected set;
        }

        [DataName("RetractMinimumTravelNoCrossing")]
        [DataNameOver("RetractMinimumTravelNoCrossingOver")]
        [Default(20d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractMinimumTravelNoCrossing
        {
            get;
            protected set;
        }

        [DataName("RetractMinimumTravelOnCrossing")]
        [DataNameOver("RetractMinimumTravelOnCrossingOver")]
        [Default(3d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractMinimumTravelOnCrossing
        {
            get;
            protected set;
        }

        [DataName("CoastAtEndLength")]
        [DataNameOver("CoastAtEndLengthOver")]
        [Default(0.2)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CoastAtEndLength
        {
            get;
            protected set;
        }
        /// <summary>
        /// JsonIgnore keeps this derived value out of JSON; it is recomputed from CoastAtEndLength
        /// on every read, so 1.5 gives 1500 and the 1000 maximum gives 1000000.
        /// </summary>
        [JsonIgnore]
        public int CoastAtEndLengthUM => (int)(CoastAtEndLength.Total * 1000);

        [DataName("WipeNozzleLength")]
        [DataNameOver("WipeNozzleLengthOver")]
        [Default(4d)]
        [MinValue(0d)]
        [MaxValue(20d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> WipeNozzleLength
        {
            get;
            protected set;
        }
        /// <summary>
        /// Recomputed on each read from WipeNozzleLength: the default 4 gives 4000 and the maximum
        /// of 20 gives 20000.
        /// </summary>
        [JsonIgnore]
        public int WipeNozzleLengthUM => (int)(WipeNozzleLength.Total * 1000);

        [DataName("ExtrusionSpeedP")]
        [DataNameOver("ExtrusionSpeedPOver")]
        [Default(6)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ExtrusionSpeedP
        {
            get;
            protected set;
        }

        /// <summary>
        /// ExtraLengthP and ExtraLengthPOnToolChange are the only settings whose range reaches
        /// below zero, from -1000 to 1000, with default 0.
        /// </summary>
        [DataName("ExtraLengthP")]
        [DataNameOver("ExtraLengthPOver")]
        [Default(0d)]
        [MinValue(-1000d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtraLengthP
        {
            get;
            protected set;
        }

        [DataName("ExtraLengthPOnToolChange")]
        [DataNameOver("ExtraLengthPOnToolChangeOver")]
        [Default(0d)]
        [MinValue(-1000d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtraLengthPOnToolChange
        {
            get;
            protected set;
        }

        [DataName("ZhopP")]
        [DataNameOver("ZhopPOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(100d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ZhopP
        {
            get;
            protected set;
        }
        /// <summary>
        /// Scaled copy of ZhopP: the default 0.5 becomes 500 and the maximum of 100 becomes 100000.
        /// The property spells ZHop where the setting spells Zhop.
        /// </summary>
        [JsonIgnore]
        public int ZHopPUM => (int)(ZhopP.Total * 1000);

        /// <summary>
        /// The cooling group from here through LayerTimeForMaxCooling is tagged OPEN only.
        /// </summary>
        [DataName("EnablePrintCooling")]
        [DataNameOver("EnablePrintCoolingOver")]
        [Default(true)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnablePrintCooling
        {
            get;
            protected set;
        }

        [DataName("FirstLayersFanHeight")]
        [DataNameOver("FirstLayersFanHeightOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(1000000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FirstLayersFanHeight
        {
            get;
            protected set;
        }

        /// <summary>
        /// At the declared maximum of 1000000 the product is 1000000000, still below int.MaxValue
        /// of 2147483647, so a Total inside the range does not overflow the cast.
        /// </summary>
        [JsonIgnore]
        public int FirstLayersFanHeightUM => (int)(FirstLayersFanHeight.Total * 1000);

        /// <summary>
        /// The fan speeds share a range of 0 to 100. Their defaults rise from 25 for the first
        /// layers to 50 for regular and 100, the upper bound, for MaximumFanSpeed. Nothing in this
        /// class checks that they stay in that order.
        /// </summary>
        [DataName("FirstLayersFanSpeed")]
        [DataNameOver("FirstLayersFanSpeedOver")]
        [Default(25)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FirstLayersFanSpeed
        {
            get;
            protected set;
        }

        [DataName("RegularFanSpeed")]
        [DataNameOver("RegularFanSpeedOver")]
        [Default(50)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RegularFanSpeed
        {
            get;
            protected set;
        }

        [DataName("MaximumFanSpeed")]
        [DataNameOver("MaximumFanSpeedOver")]
        [Default(100)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> MaximumFanSpeed
        {
            get;
            protected set;
        }

        [DataName("LayerTimeForMaxCooling")]
        [DataNameOver("LayerTimeForMaxCoolingOver")]
        [Default(50)]
        [MinValue(0)]
        [MaxValue(1000000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> LayerTimeForMaxCooling
        {
            get;
            protected set;
        }

        [DataName("Density")]
        [DataNameOver("DensityOver")]
        [Default(1.23)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> Density
        {
            get;
            protected set;
        }

        /// <summary>
        /// CostPerSpool and SpoolWeight are independent values. SpoolWeight's minimum is 1 rather
        /// than 0, so a value kept inside its range is never zero.
        /// </summary>
        [DataName("CostPerSpool")]
        [DataNameOver("CostPerSpoolOver")]
        [Default(20d)]
        [MinValue(0d)]
        [MaxValue(10000000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CostPerSpool
        {
            get;
            protected set;
        }

        [DataName("SpoolWeight")]
        [DataNameOver("SpoolWeightOver")]
        [Default(1000d)]
        [MinValue(1d)]
        [MaxValue(20000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SpoolWeight
        {
            get;
            protected set;
        }

        [DataName("Description")]
        [DataNameOver("DescriptionOver")]
        [Default("")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Description
        {
            get;
            protected set;
        }

        /// <summary>
        /// The maximum is int.MaxValue / 10, which integer division makes 214748364.
        /// </summary>
        [DataName("Version")]
        [DataNameOver("VersionOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(int.MaxValue / 10)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Version
        {
            get;
            protected set;
        }
        /// <summary>
        /// Overrides the base version query with the Total of the Version setting, so the version
        /// comes from the stored setting rather than a constant.
        /// </summary>
        public override int GetVersion()
        {
            return Version.Total;
        }

        /// <summary>
        /// The only setting marked CantBeFilledFrom, and besides EditionPackage the only property
        /// here without an Edition attribute.
        /// </summary>
        [DataName("IsBelmetoApproved")]
        [DataNameOver("IsBelmetoApprovedOver")]
        [Default(false)]
        [CantBeFilledFrom]
        [JsonProperty]
        public ValueSimple<bool> IsBelmetoApproved
        {
            get;
            protected set;
        }

        /// <summary>
        /// Passes the temporary flag through to BaseSettings; this constructor assigns no setting
        /// itself.
        /// </summary>
        public PlasticSettings(bool isTemp) : base(isTemp) { }

        /// <summary>
        /// Builds the instance from a System.Data.DataRow through the base constructor; this class
        /// adds no column handling of its own.
        /// </summary>
        public PlasticSettings(System.Data.DataRow row) : base(row) { }

        /// <summary>
        /// Copy constructor that delegates entirely to the base, which receives the source as a
        /// BaseSettings.
        /// </summary>
        public PlasticSettings(PlasticSettings settings) : base(settings) { }

        /// <summary>
        /// Runs the base temporary-flag constructor first and then writes GUID, so any GUID the
        /// base constructor assigned is replaced by the caller's identifier.
        /// </summary>
        public PlasticSettings(Guid guid, bool isTemp) : base(isTemp)
        {
            this.GUID = guid;
        }
        /// <summary>
        /// Relies on the parameterless BaseSettings constructor. Newtonsoft.Json picks a public
        /// parameterless constructor by default when deserializing.
        /// </summary>
        public PlasticSettings() 
        {

        }
    }
}
