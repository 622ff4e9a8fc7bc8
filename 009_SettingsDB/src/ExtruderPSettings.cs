/*
 * Holds the configuration of one extruder owned by a printer settings record, and maps it to its
 * own table. It follows the same pattern as ExtruderCSettings, with wrapped values whose
 * attributes declare columns, defaults, ranges and edition, and the same four constructors. Its
 * only derived integer property is NozzleDiameterUM. It carries no cutting, restart or
 * contact-radius settings.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using LM.Enums;
using Newtonsoft.Json;
using SettingsDB.Attributes;

namespace
SettingsDB.Settings
{
/// <summary>
/// Also implements IExtruder and has the same parent type, so both extruder kinds hang under
/// PrinterSettings in the same way.
/// </summary>
[TableName(
"ExtruderP")]
    public class ExtruderPSettings : BaseSettingsWithParent<PrinterSettings>,
        IExtruder
    {
        // Properties

        [ForeignKey("Printer")]

        [DataName("ParentGUID")]
       
        public override System.Guid ParentGUID
        {
            get
            {
                return
                _parentGuid;
            }
            set
            {
                _parentGuid = value;
                // Notifies after every assignment, even an unchanged value. The property name
                // comes from a numeric resource key, not a literal.
                OnPropertyChanged(EmbeddedResources.GetString(12144));
            }
        }

        [DataName("Name")]
        [DataNameOver("NameOver")]
        [Default("FFF Extruder")]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueGeneric.ValueSimple<string>
        Name { get; protected set; }

        [DataName("OffsetX")]
        [DataNameOver("OffsetXOver")]
        [Default(
        0d)]
        [MinValue(-10000d)]
        [MaxValue(10000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueGeneric.ValueMaxMin<
        double>
        OffsetX
        { get; protected set; }

        [DataName("OffsetY")]
        [DataNameOver("OffsetYOver")]
        [Default(
        0d)]
        [MinValue(-10000d)]
        [MaxValue(10000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueGeneric.ValueMaxMin<
        double>
        OffsetY
        { get; protected set; }

        [DataName("OffsetZ")]
        [DataNameOver("OffsetZOver")]
        [Default(
        0d)]
        [MinValue(-10000d)]
        [MaxValue(10000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueGeneric.ValueMaxMin<
        double>
        OffsetZ
        { get; protected set; }

        /// <summary>
        /// The default of 0.4 differs from ExtruderCSettings' 0.7, but the range of 0.1 to 4 is the
        /// same.
        /// </summary>
        [DataName("NozzleDiameter")]
        [DataNameOver("NozzleDiameterOver")]
        [Default(
        0.4)]
        [MinValue(
        0.1)]
        [MaxValue(
        4d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueGeneric.ValueMaxMin<
        double>
        NozzleDiameter
        { get; protected set; }
        /// <summary>
        /// Recomputed on each read as NozzleDiameter.Total times 1000, cast to int with truncation
        /// toward zero. The default of 0.4 gives 400. JsonIgnore keeps it out of JSON.
        /// </summary>
        [JsonIgnore]
        public int NozzleDiameterUM
        {
            get
            {
                return (
                int)(
                NozzleDiameter.Total *
                1000);
            }
        }

        /// <summary>
        /// The default here is 0.8, while ExtruderCSettings uses 1 within the same range.
        /// </summary>
        [DataName("HeatupSpeed")]
        [DataNameOver("HeatupSpeedOver")]
        [Default(
        0.8)]
        [MinValue(
        0.1)]
        [MaxValue(
        100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueGeneric.ValueMaxMin<
        double>
        HeatupSpeed
        {
            get;
            protected
            set;
        }

        [DataName("HasFan")]
        [DataNameOver("HasFanOver")]
        [Default(
        true)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueGeneric.ValueSimple<
        bool>
        HasFan
        { get; protected set; }

        [DataName("FanIndex")]
        [DataNameOver("FanIndexOver")]
        [Default(
        0)]
        [MinValue(
        0)]
        [MaxValue(255)]
        [Edition(Edition.OPEN)]
        [JsonProperty] public ValueGeneric.ValueMaxMin<
        int>
        FanIndex
        { get; protected set; }

        /// <summary>
        /// isTemp is forwarded unchanged; its meaning lives in the base class.
        /// </summary>
        public ExtruderPSettings(System.Guid parentGuid, bool isTemp) : base(parentGuid, isTemp) { }

        /// <summary>
        /// Create a settings instance from a <see cref="DataRow"/>
        /// </summary>
        /// <param name="dataRow"></param>
        public ExtruderPSettings(DataRow dataRow) : base(dataRow) { }

        /// <summary>
        /// The base copies from settings before the body runs, and then ParentGUID is replaced with
        /// newParentGuid. The copy is therefore attached to the new parent and raises a change
        /// notification.
        /// </summary>
        public ExtruderPSettings(ExtruderPSettings settings, System.Guid newParentGuid) : base(settings)
        {
            ParentGUID = newParentGuid;
        }

        /// <summary>
        /// Used by serializers, which then fill the JsonProperty members through their protected
        /// setters.
        /// </summary>
        public ExtruderPSettings() { }
    }
}
