/*
 * Describes one printer slot as a child of a PrinterSettings record. It stores its parent link, an
 * integer slot index and a slot type, and attributes map each one to Slots table columns.
 */
using System;
using Aura.Models.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;

using SettingsDB.Attributes;
using SettingsDB.ValueGeneric;
using SettingsDB.Enums;

using Newtonsoft.Json;

namespace SettingsDB.Settings
{
    [TableName("Slots")]
    public class SlotSettings : BaseSettingsWithParent<PrinterSettings>
    {
        #region Settings

        [ForeignKey("Printer"), DataName("ParentGUID")]
        public override Guid ParentGUID
        {
            get => _parentGuid;
            // This setter has no equality check, so every assignment raises "ParentGUID" even when
            // the value is unchanged.
            set
            {
                _parentGuid = value;
                OnPropertyChanged("ParentGUID");
            }
        }

        /// <summary>
        /// The attributes declare a default of 0 and a range of 0 to 256, and DataNameOver names a
        /// second column, SlotIndexOver, next to SlotIndex.
        /// </summary>
        [DataName("SlotIndex"), DataNameOver("SlotIndexOver")]
        [Default(0)]
        [MinValue(0), MaxValue(256)]
        [JsonProperty]
        public ValueMaxMin<int> SlotIndex { get; protected set; }

        [DataName("SlotType"), DataNameOver("SlotTypeOver")]
        [Default(0)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<SlotType> SlotType { get; protected set; }

        #endregion Settings

        #region Construct

        public SlotSettings(Guid parentGuid, bool isTemp) : base(parentGuid, isTemp) { }

        public SlotSettings(DataRow row) : base(row) { }

        /// <summary>
        /// The base constructor receives the whole source record, and then the parent link is
        /// overwritten, so the copy belongs to newParentGuid.
        /// </summary>
        public SlotSettings(SlotSettings settings, Guid newParentGuid) : base(settings)
        {
            ParentGUID = newParentGuid;
        }

        public SlotSettings() : base() { }

        #endregion Construct
    }
}
