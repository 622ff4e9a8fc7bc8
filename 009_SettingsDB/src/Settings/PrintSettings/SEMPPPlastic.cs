using System.Collections.Generic;
using Aura.Models.Enums;
using Newtonsoft.Json;
using SettingsDB.Models;

namespace SettingsDB.Settings.PrintSettings
{
    /// <summary>
    /// A plastic slot of the print job: its extruder, plastic, slot index and the extruder number
    /// the job gives it.
    /// </summary>
    public class SEMPPPlastic : ISEMPPPlastic
    {
        private ExtruderPSettings _extruder;
        private PlasticSettings _plastic;
        private int _slotIndex;
        private int _extruderIndex;
        private int _temperature;

        [JsonIgnore]
        public IExtruder Extruder
        {
            get { return ExtruderP; }
        }

        [JsonIgnore]
        public IMaterial Material
        {
            get { return Plastic; }
        }

        public ExtruderPSettings ExtruderP
        {
            get { return _extruder; }
            protected set { _extruder = value; }
        }

        public PlasticSettings Plastic
        {
            get { return _plastic; }
            protected set { _plastic = value; }
        }

        public int SlotIndex
        {
            get { return _slotIndex; }
            protected set { _slotIndex = value; }
        }

        public int ExtruderIndex
        {
            get { return _extruderIndex; }
            private set { _extruderIndex = value; }
        }

        /// <summary>
        /// The entities this slot prints in the session (the roles SessionPP gives it).
        /// </summary>
        public EntityType EntityType { get; set; }

        /// <summary>
        /// Compares slots by the extruder they print with, so that slots of one extruder count once.
        /// </summary>
        public static IEqualityComparer<ISEMPPPlastic> ExtruderComparer { get; } = new ExtruderEqualityComparer();

        private sealed class ExtruderEqualityComparer : IEqualityComparer<ISEMPPPlastic>
        {
            public bool Equals(ISEMPPPlastic x, ISEMPPPlastic y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x is null || y is null) return false;
                return x.ExtruderP.GUID == y.ExtruderP.GUID && x.ExtruderP.IsTemp == y.ExtruderP.IsTemp;
            }

            public int GetHashCode(ISEMPPPlastic obj) => obj.ExtruderP.GUID.GetHashCode();
        }

        public int Temperature
        {
            get { return _temperature; }
            set { _temperature = value; }
        }

        public SEMPPPlastic(ISEMModel model, int extruderIndex)
        {
            ExtruderP = (ExtruderPSettings)model.Extruder;
            SlotIndex = model.Slot.SlotIndex.Total;
            ExtruderIndex = extruderIndex;
            Plastic = (PlasticSettings)model.Material;
        }
    }
}
