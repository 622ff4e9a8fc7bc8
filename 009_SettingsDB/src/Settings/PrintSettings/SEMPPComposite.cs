/*
 * Pairs one slot index with a composite extruder's settings and its composite material, both read
 * from an ISEMModel, plus the separate fiber and plastic extruder indices given by the caller. The
 * interface properties Extruder and Material return the same objects as ExtruderC and Composite. A
 * shared comparer treats two instances as equal when their slot, extruder and material match by
 * GUID and IsTemp.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura.Models;
using SettingsDB.Factory;
using SettingsDB.Models;

namespace SettingsDB.Settings.PrintSettings
{
    public class SEMPPComposite : ISEMPPComposite, ISEMPP
    {
        private ExtruderCSettings _extruder;
        private CompositeSettings _composite;
        private int _slotIndex;
        private int _fiberExtruderIndex;
        private int _plasticExtruderIndex;
        private int _temperature;

        /// <summary>
        /// Ignored by Json.NET, so the extruder and material are serialized once, under ExtruderC
        /// and Composite, not twice.
        /// </summary>
        [JsonIgnore]
        public IExtruder Extruder 
        { 
            get { return ExtruderC; } 
        }

        [JsonIgnore]
        public IMaterial Material
        {
            get { return Composite; }
        }
        public ExtruderCSettings ExtruderC
        {
            get { return _extruder; }
            protected set { _extruder = value; }
        }

        public CompositeSettings Composite
        {
            get { return _composite; }
            protected set { _composite = value; }
        }

        public int SlotIndex
        {
            get { return _slotIndex; }
            protected set { _slotIndex = value; }
        }
        
        public int FiberExtruderIndex
        {
            get { return _fiberExtruderIndex; }
            private set { _fiberExtruderIndex = value; }
        }
        public int PlasticExtruderIndex
        {
            get { return _plasticExtruderIndex; }
            private set { _plasticExtruderIndex = value; }
        }

        /// <summary>
        /// Not set by the constructor, so it stays 0 until assigned.
        /// </summary>
        public int Temperature
        {
            get { return _temperature; }
            set { _temperature = value; }
        }

        public SEMPPComposite(ISEMModel model, int fiberExtruderIndex, int plasticExtruderIndex)
        {
            // Explicit casts: if the model's extruder or material has another runtime type, the
            // constructor throws InvalidCastException.
            ExtruderC = (ExtruderCSettings)model.Extruder;
            SlotIndex = model.Slot.SlotIndex.Total;
            FiberExtruderIndex = fiberExtruderIndex;
            PlasticExtruderIndex = plasticExtruderIndex;
            Composite = (CompositeSettings)model.Material;
        }

        public static IEqualityComparer<ISEMPPComposite> SlotPFComparer => ExtruderPfEqualityComparer;

        private static readonly IEqualityComparer<ISEMPPComposite> ExtruderPfEqualityComparer = new ExtruderPFEqualityComparer();
        [ExcludeFromCodeCoverage]
        protected sealed class ExtruderPFEqualityComparer : IEqualityComparer<ISEMPPComposite>
        {
            public bool Equals(ISEMPPComposite x, ISEMPPComposite y)
            {
                // The same reference, including both null, counts as equal; one null or differing
                // runtime types does not.
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;

                // Compares field values, not references: the extruder and the composite must share
                // both GUID and IsTemp, so a temporary copy with the same GUID still differs.
                return x.SlotIndex == y.SlotIndex
                       && x.ExtruderC.GUID == y.ExtruderC.GUID
                       && x.ExtruderC.IsTemp == y.ExtruderC.IsTemp
                       && x.Composite.GUID == y.Composite.GUID
                       && x.Composite.IsTemp == y.Composite.IsTemp;
            }

            public int GetHashCode(ISEMPPComposite obj)
            {
                unchecked
                {
                    // Mixes the slot index with the two objects' own hash codes by multiplying by
                    // 397 and applying XOR; unchecked lets the product wrap on overflow instead of
                    // throwing.
                    var hashCode = obj.SlotIndex;
                    hashCode = (hashCode * 397) ^ obj.ExtruderC.GetHashCode();
                    hashCode = (hashCode * 397) ^ obj.Composite.GetHashCode();
                    return hashCode;
                }
            }
        }
    }
}
