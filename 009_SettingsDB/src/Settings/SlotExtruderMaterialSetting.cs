/*
 * Ties one printer slot to what is loaded in it. It holds a required PrinterSlotGuid that points
 * back to the Slots table, plus optional GUIDs for ExtruderP, ExtruderC, Plastic and Composite. A
 * record can be built from a DataRow, copied onto a new parent slot, created empty under a parent
 * GUID, or created bare. Clear removes the four optional links but keeps the slot link. The
 * IsContainerFor overloads check whether this record refers to a given slot, extruder or material,
 * and each one also requires the temp flags to match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;

using SettingsDB.Attributes;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;

namespace SettingsDB.Settings
{
    [TableName("SlotExtruderMaterial")]
    public class SlotExtruderMaterialSetting : BaseSettingsContainer
    {
        #region Settings
        [ForeignKey("Slots"), DataName("PrinterSlotGuid")]
        public Guid PrinterSlotGuid
        {
            get { return _printerSlotGuid; }
            // Unlike the other setters, this one has no equality check, so every assignment raises
            // a notification. Because it is protected, only the constructors here or subclasses
            // can move a record to another slot.
            protected set
            {
                _printerSlotGuid = value;
                OnPropertyChanged("PrinterSlotGuid");
            }
        }
        protected Guid _printerSlotGuid;

        [ForeignKey("ExtruderC"), DataName("ExtruderCGuid")]
        public Guid? ExtruderCGuid
        {
            get { return _extruderCGuid; }
            set
            {
                if (_extruderCGuid == value) return;
                _extruderCGuid = value;
                OnPropertyChanged("ExtruderCGuid");
            }
        }
        protected Guid? _extruderCGuid;

        [ForeignKey("ExtruderP"), DataName("ExtruderPGuid")]
        public Guid? ExtruderPGuid
        {
            get { return _extruderPGuid; }
            set
            {
                if (_extruderPGuid == value) return;
                _extruderPGuid = value;
                OnPropertyChanged("ExtruderPGuid");
            }
        }
        protected Guid? _extruderPGuid;

        [ForeignKey("Plastic"), DataName("PlasticGuid")]
        public Guid? PlasticGuid
        {
            get { return _plasticGuid; }
            set
            {
                if (_plasticGuid == value) return;
                _plasticGuid = value;
                OnPropertyChanged("PlasticGuid");
            }
        }
        protected Guid? _plasticGuid;

        [ForeignKey("Composite"), DataName("CompositeGuid")]
        public Guid? CompositeGuid
        {
            get { return _compositeGuid; }
            set
            {
                if (_compositeGuid == value) return;
                _compositeGuid = value;
                OnPropertyChanged("CompositeGuid");
            }
        }
        protected Guid? _compositeGuid;

        #endregion
        #region Constructors

        public SlotExtruderMaterialSetting(DataRow row) : base(row)
        { }

        /// <summary>
        /// The temp flag comes from the source record and the slot link is replaced by
        /// newParentGuid. The four extruder and material links are copied, so both records then
        /// point to the same extruders and materials.
        /// </summary>
        public SlotExtruderMaterialSetting(SlotExtruderMaterialSetting settings, Guid newParentGuid) : base(settings.IsTemp)
        {
            PrinterSlotGuid = newParentGuid;

            ExtruderPGuid = settings.ExtruderPGuid;
            ExtruderCGuid = settings.ExtruderCGuid;
            PlasticGuid = settings.PlasticGuid;
            CompositeGuid = settings.CompositeGuid;
        }
        public SlotExtruderMaterialSetting(Guid parentGuid, bool isTemp) : base(isTemp)
        {
            PrinterSlotGuid = parentGuid;
        }

        /// <summary>
        /// Leaves PrinterSlotGuid at its default value and all four optional links null.
        /// </summary>
        public SlotExtruderMaterialSetting() : base()
        { }

        /// <summary>
        /// Drops the links to extruders and materials.
        /// </summary>
        public void Clear()
        {
            // PrinterSlotGuid is left untouched, so the cleared record stays attached to its slot.
            // Only links that were non-null raise change events.
            ExtruderPGuid = null;
            ExtruderCGuid = null;
            PlasticGuid = null;
            CompositeGuid = null;
        }

        public bool IsContainerFor(SlotSettings slot)
        {
            // Both the GUID and the temp flag must match. A temp copy of a slot whose GUID equals
            // PrinterSlotGuid returns false when this record is not temp. A null slot throws a
            // NullReferenceException.
            return PrinterSlotGuid == slot.GUID && IsTemp == slot.IsTemp;
        }

        public bool IsContainerFor(List<SlotSettings> slots)
        {
            // An empty list returns false. Any stops at the first matching slot, and a null list
            // makes Where throw.
            var ret = slots.Where(e => PrinterSlotGuid == e.GUID && IsTemp == e.IsTemp);
            return ret.Any();
        }

        public bool IsContainerFor(IExtruder extruder)
        {
            // Either extruder link can match. For example, if ExtruderPGuid is A, ExtruderCGuid is
            // null, the extruder's GUID is A and neither is temp, the result is true. The same
            // extruder marked temp gives false.
            return (ExtruderPGuid == extruder.GUID || ExtruderCGuid == extruder.GUID) && IsTemp == extruder.IsTemp;
        }

        public bool IsContainerFor(IMaterial material)
        {
            // Checks materials the same way extruders are checked: a hit on either PlasticGuid or
            // CompositeGuid counts, but only if the temp flags are equal.
            return (PlasticGuid == material.GUID || CompositeGuid == material.GUID) && IsTemp == material.IsTemp;
        }
        #endregion
    }
}
