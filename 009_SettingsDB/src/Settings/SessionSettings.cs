/*
 * Holds one session's choices as nullable GUID links: a printer, a profile, and ten role-specific
 * slot records that all point into the SlotExtruderMaterial table. A session can start empty from
 * a temp flag, be filled from a DataRow by the base container, or copy the GUIDs out of an
 * ISessionModel. Every setter stores the new value and raises a change notification only when the
 * value really differs, so unchanged assignments are silent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;

using SettingsDB.Attributes;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;

using LM.Enums;

namespace SettingsDB.Settings
{
    /// <summary>
    /// The table name and each property's DataName column and ForeignKey target are declared
    /// through attributes. The string passed to OnPropertyChanged in each setter is the property's
    /// own name, so renaming a property means renaming its string as well, or listeners will be
    /// told about a name that no longer exists.
    /// </summary>
    [TableName("Session")]
    public class SessionSettings : BaseSettingsContainer
    {
        #region Settings
        [ForeignKey("Printer"), DataName("PrinterGuid")]
        public Guid? PrinterGuid
        {
            get { return _printerGuid; }
            // Guid? uses lifted equality. If the value goes from null to null, or from G to the
            // same G, the setter returns before any event. If it goes from null to G, or from G to
            // null, the field changes and "PrinterGuid" is raised once.
            set
            {
                if (_printerGuid == value) return;
                _printerGuid = value;
                OnPropertyChanged("PrinterGuid");
            }
        }
        protected Guid? _printerGuid;

        [ForeignKey("Profile"), DataName("ProfileGuid")]
        public Guid? ProfileGuid
        {
            get { return _profileGuid; }
            set
            {
                if (_profileGuid == value) return;
                _profileGuid = value;
                OnPropertyChanged("ProfileGuid");
            }
        }
        protected Guid? _profileGuid;

        /// <summary>
        /// All ten slot properties, from Inset0SlotGuid down to InfillFiberSlotGuid, target the
        /// same SlotExtruderMaterial table. The role a slot plays in a session is therefore carried
        /// only by which column holds its GUID, not by anything in the referenced row.
        /// </summary>
        [ForeignKey("SlotExtruderMaterial"), DataName("Inset0SlotGuid")]
        public Guid? Inset0SlotGuid
        {
            get { return _inset0SlotGuid; }
            set
            {
                if (_inset0SlotGuid == value) return;
                _inset0SlotGuid = value;
                OnPropertyChanged("Inset0SlotGuid");
            }
        }
        protected Guid? _inset0SlotGuid;

        [ForeignKey("SlotExtruderMaterial"), DataName("InsetPlasticSlotGuid")]
        public Guid? InsetPlasticSlotGuid
        {
            get { return _insetPlasticSlotGuid; }
            set
            {
                if (_insetPlasticSlotGuid == value) return;
                _insetPlasticSlotGuid = value;
                OnPropertyChanged("InsetPlasticSlotGuid");
            }
        }
        protected Guid? _insetPlasticSlotGuid;

        [ForeignKey("SlotExtruderMaterial"), DataName("InfillSolidSlotGuid")]
        public Guid? InfillSolidSlotGuid
        {
            get { return _infillSolidSlotGuid; }
            set
            {
                if (_infillSolidSlotGuid == value) return;
                _infillSolidSlotGuid = value;
                OnPropertyChanged("InfillSolidSlotGuid");
            }
        }
        protected Guid? _infillSolidSlotGuid;

        [ForeignKey("SlotExtruderMaterial"), DataName("InfillPlasticCellularSlotGuid")]
        public Guid? InfillPlasticCellularSlotGuid
        {
            get { return _infillPlasticCellularSlotGuid; }
            set
            {
                if (_infillPlasticCellularSlotGuid == value) return;
                _infillPlasticCellularSlotGuid = value;
                OnPropertyChanged("InfillPlasticCellularSlotGuid");
            }
        }
        protected Guid? _infillPlasticCellularSlotGuid;

        [ForeignKey("SlotExtruderMaterial"), DataName("SupportSlotGuid")]
        public Guid? SupportSlotGuid
        {
            get { return _supportSlotGuid; }
            set
            {
                if (_supportSlotGuid == value) return;
                _supportSlotGuid = value;
                OnPropertyChanged("SupportSlotGuid");
            }
        }
        protected Guid? _supportSlotGuid;

        [ForeignKey("SlotExtruderMaterial"), DataName("InterfaceSupportSlotGuid")]
        public Guid? InterfaceSupportSlotGuid
        {
            get { return _interfaceSupportSlotGuid; }
            set
            {
                if (_interfaceSupportSlotGuid == value) return;
                _interfaceSupportSlotGuid = value;
                OnPropertyChanged("InterfaceSupportSlotGuid");
            }
        }
        protected Guid? _interfaceSupportSlotGuid;

        [ForeignKey("SlotExtruderMaterial"), DataName("BrimSlotGuid")]
        public Guid? BrimSlotGuid
        {
            get { return _brimSlotGuid; }
            set
            {
                if (_brimSlotGuid == value) return;
                _brimSlotGuid = value;
                OnPropertyChanged("BrimSlotGuid");
            }
        }
        protected Guid? _brimSlotGuid;

        [ForeignKey("SlotExtruderMaterial"), DataName("SkirtSlotGuid")]
        public Guid? SkirtSlotGuid
        {
            get { return _skirtSlotGuid; }
            set
            {
                if (_skirtSlotGuid == value) return;
                _skirtSlotGuid = value;
                OnPropertyChanged("SkirtSlotGuid");
            }
        }
        protected Guid? _skirtSlotGuid;

        [ForeignKey("SlotExtruderMaterial"), DataName("InsetFiberSlotGuid")]
        public Guid? InsetFiberSlotGuid
        {
            get { return _insetFiberSlotGuid; }
            set
            {
                if (_insetFiberSlotGuid == value) return;
                _insetFiberSlotGuid = value;
                OnPropertyChanged("InsetFiberSlotGuid");
            }
        }
        protected Guid? _insetFiberSlotGuid;

        [ForeignKey("SlotExtruderMaterial"), DataName("InfillFiberSlotGuid")]
        public Guid? InfillFiberSlotGuid
        {
            get { return _infillFiberSlotGuid; }
            set
            {
                if (_infillFiberSlotGuid == value) return;
                _infillFiberSlotGuid = value;
                OnPropertyChanged("InfillFiberSlotGuid");
            }
        }
        protected Guid? _infillFiberSlotGuid;
        #endregion
        
        #region Constructors

        /// <summary>
        /// Only the temp flag goes to the base, and no GUID is assigned here, so all twelve links
        /// start as null.
        /// </summary>
        public SessionSettings(bool isTemp) : base(isTemp)
        { }

        /// <summary>
        /// Any reading of column values from the row is left to the base container; this class adds
        /// no row handling of its own.
        /// </summary>
        public SessionSettings(DataRow row) : base(row)
        { }

        /// <summary>
        /// Each source reference goes through ?. so a missing printer, profile or slot becomes a
        /// null GUID instead of throwing. A null sessionModel itself still throws a
        /// NullReferenceException on the first line. The values are assigned through the setters
        /// while the fields are still null, so only the non-null links raise change events. For
        /// example, a model with just Printer and SupportSlot set fires exactly two notifications.
        /// </summary>
        public SessionSettings(ISessionModel sessionModel, bool isTemp) : base(isTemp)
        {
            PrinterGuid = sessionModel.Printer?.GUID;
            ProfileGuid = sessionModel.Profile?.GUID;
            Inset0SlotGuid = sessionModel.Inset0Slot?.GUID;
            InsetPlasticSlotGuid = sessionModel.InsetPlasticSlot?.GUID;
            InfillSolidSlotGuid = sessionModel.InfillSolidSlot?.GUID;
            InfillPlasticCellularSlotGuid = sessionModel.InfillPlasticCellularSlot?.GUID;
            SupportSlotGuid = sessionModel.SupportSlot?.GUID;
            InterfaceSupportSlotGuid = sessionModel.InterfaceSupportSlot?.GUID;
            BrimSlotGuid = sessionModel.BrimSlot?.GUID;
            SkirtSlotGuid = sessionModel.SkirtSlot?.GUID;
            InsetFiberSlotGuid = sessionModel.InsetFiberSlot?.GUID;
            InfillFiberSlotGuid = sessionModel.InfillFiberSlot?.GUID;
        }
        #endregion
    }
}
