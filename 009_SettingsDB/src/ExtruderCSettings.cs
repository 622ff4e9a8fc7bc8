/*
 * Holds the configuration of one extruder that belongs to a printer settings record. Each setting
 * is wrapped in a ValueSimple or ValueMaxMin object, and its attributes declare a column name, an
 * override column name, a default, an edition and, for numeric values, a range. Three constructors
 * pass loading, copying or creation for a new parent to the base class, and the parameterless one
 * leaves filling to a serializer. Three integer properties are not stored and are recomputed from
 * their double counterparts on every read.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using LM.Enums;
using Newtonsoft.Json;
using SettingsDB.Attributes;
using SettingsDB.ValueGeneric;

namespace
SettingsDB.Settings
{
/// <summary>
/// The TableName value selects the table this type maps to. Deriving from BaseSettingsWithParent
/// typed to PrinterSettings ties each instance to a printer record through ParentGUID.
/// </summary>
[TableName(
"ExtruderC")]
    public class ExtruderCSettings : BaseSettingsWithParent<PrinterSettings>,
        IExtruder
    {
        // Properties

        [ForeignKey("Printer")]

        [DataName("ParentGUID")]
        public override System.Guid
        ParentGUID
        {
            get
            {
                return
                _parentGuid;
            }
            // The setter writes the inherited _parentGuid field and then notifies. It has no
            // equality check, so assigning the same GUID still raises the notification.
            set
            {
                _parentGuid
                =
                value;

                // The property name sent with the notification is fetched from EmbeddedResources
                // by a numeric key rather than written as a literal.
                OnPropertyChanged(EmbeddedResources.GetString(12124));
            }
        }

        [DataName("Name")]
        [DataNameOver("NameOver")]
        [Default("CFC Extruder")]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueSimple<string>
        Name { get;
            protected set; }

        /// <summary>
        /// OffsetX, OffsetY and OffsetZ share the range -10000 to 10000 and default to 0. The
        /// bounds exist only as attributes, so this class itself does not clamp or reject values.
        /// </summary>
        [DataName("OffsetX")]
        [DataNameOver("OffsetXOver")]
        [Default(
        0d)]
        [MinValue(-10000d)]
        [MaxValue(10000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        double>
        OffsetX
        { get; protected
            set; }

        [DataName("OffsetY")]
        [DataNameOver("OffsetYOver")]
        [Default(
        0d)]
        [MinValue(-10000d)]
        [MaxValue(10000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        double>
        OffsetY
        {
            get;
            protected
            set;
        }

        [DataName("OffsetZ")]
        [DataNameOver("OffsetZOver")]
        [Default(
        0d)]
        [MinValue(-10000d)]
        [MaxValue(10000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        double>
        OffsetZ
        { get; protected
            set; }

        /// <summary>
        /// The default of 0.7 lies inside the declared range of 0.1 to 4.
        /// </summary>
        [DataName("NozzleCDiameter")]
        [DataNameOver("NozzleCDiameterOver")]
        [Default(
        0.7)]
        [MinValue(
        0.1)]
        [MaxValue(
        4d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        double>
        NozzleCDiameter
        {
            get;
            protected
            set;
        }

        [DataName("CutDistance")]
        [DataNameOver("CutDistanceOver")]
        [Default(
        40d)]
        [MinValue(
        1d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        double>
        CutDistance
        { get; protected
            set; }
        /// <summary>
        /// Recomputed on each read by multiplying CutDistance.Total by 1000 and casting to int,
        /// which truncates toward zero. A Total of 40 gives 40000, and 0.0125 gives 12 rather than
        /// 12.5. JsonIgnore keeps this derived value out of serialized output.
        /// </summary>
        [JsonIgnore]
        public int CutDistanceUM
        {
            get
            {
                return (
                int)(
                CutDistance.Total *
                1000);
            }
        }

        /// <summary>
        /// Its range starts at 0, unlike CutDistance, which starts at 1.
        /// </summary>
        [DataName("FiberRestartLength")]
        [DataNameOver("FiberRestartLengthOver")]
        [Default(
        42d)]
        [MinValue(
        0d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        double>
        FiberRestartLength
        {
            get;
            protected
            set;
        }

        [DataName("HeatupSpeed")]
        [DataNameOver("HeatupSpeedOver")]
        [Default(
        1d)]
        [MinValue(
        0.1)]
        [MaxValue(
        100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        double>
        HeatupSpeed
        {
            get;
            protected
            set;
        }

        [DataName("FanIndex")]
        [DataNameOver("FanIndexOver")]
        [Default(
        0)]
        [MinValue(
        0)]
        [MaxValue(255)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        int>
        FanIndex
        { get; protected
            set; }

        [DataName("HasFan")]
        [DataNameOver("HasFanOver")]
        [Default(
        true)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueSimple<
        bool>
        HasFan
        { get; protected
            set; }

        /// <summary>
        /// The default is a multi-line string in which every line, including the last, ends with
        /// \n. It is held as a plain string with no range attributes.
        /// </summary>
        [DataName("CutCode")]
        [DataNameOver("CutCodeOver")]
        [Default("M400\nM280 P0 S160\nG4 P200\nM280 P0 S90\nM400\n")]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueSimple<string>
        CutCode
        {
            get;
            protected
            set;
        }

        [DataName("NozzleContactRadius")]
        [DataNameOver("NozzleContactRadiusOver")]
        [Default(
        1.2)]
        [MinValue(
        0d)]
        [MaxValue(
        10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        double>
        NozzleContactRadius
        {
            get;
            protected
            set;
        }
        /// <summary>
        /// Follows the same pattern as CutDistanceUM: Total times 1000, truncated. The default of
        /// 1.2 yields 1200.
        /// </summary>
        [JsonIgnore]
        public int NozzleContactRadiusUM
        {
            get
            {
                return (
                int)(
                NozzleContactRadius.Total *
                1000);
            }
        }

        [DataName("NozzleContactRadiusExtended")]
        [DataNameOver("NozzleContactRadiusExtendedOver")]
        [Default(
        1.2)]
        [MinValue(
        0d)]
        [MaxValue(
        10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueMaxMin<
        double>
        NozzleContactRadiusExtended
        {
            get;
            protected
            set;
        }
        /// <summary>
        /// Mirrors NozzleContactRadiusUM but reads NozzleContactRadiusExtended, which has the same
        /// default and range.
        /// </summary>
        [JsonIgnore]
        public int NozzleContactRadiusExtendedUM
        {
            get
            {
                return (
                int)(
                NozzleContactRadiusExtended.Total *
                1000);
            }
        }


        /// <summary>
        /// Creates an instance for the given parent. isTemp is passed unchanged to the base
        /// constructor, which decides what it means.
        /// </summary>
        public ExtruderCSettings(System.Guid
            parentGuid,
            bool
            isTemp)
            :
            base(
        parentGuid
        ,
        isTemp
        ) { }

        /// <summary>
        /// Create a settings instance from a <see cref="DataRow"/>
        /// </summary>
        /// <param name="row"></param>
        public ExtruderCSettings(DataRow
            row)
            :
            base(row)
        { }

        /// <summary>
        /// Copy constructor. The base class copies from settings first, then the body assigns the
        /// new parent. Assigning through the property instead of the field also raises the change
        /// notification.
        /// </summary>
        public ExtruderCSettings(
        ExtruderCSettings
        settings,
        System.Guid parentGuid
        )
        :
        base(
        settings
        )
        {
            ParentGUID
            =
            parentGuid;
        }

        /// <summary>
        /// Gives serializers such as Newtonsoft.Json a way to construct the object. JsonProperty
        /// lets them set the protected setters afterwards.
        /// </summary>
        public ExtruderCSettings() { }
    }
}
