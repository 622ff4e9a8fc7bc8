/*
 * An extruder's configuration is copied from a memento when the object is built. After that the
 * offsets, fan data and material stay fixed, while temperature, heat-up speed and nozzle diameter
 * can still be set. Two extrusion counters run alongside: UpdateExtrusionAmountPlastic feeds the
 * current amount, and ResetExtrusionPlastic folds it into the total. Equality and hashing look
 * only at configuration values, never at the counters or Temperature.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Settings.Material;
using Settings.Memento;

namespace Settings.Printer
{
    public class ExtruderP : IExtruderP, IExtruder
    {
        private int _extruderIndex;
        private readonly IMaterialP _material;
        private readonly int _fanIndex;
        private int _temperature;
        private double _heatupSpeed;
        private readonly IExtruderPMemento _extruderPMemento;

        /// <summary>
        /// Setting the index zeroes both extrusion counters, even when the new value equals the old
        /// one, so any accumulated amounts are lost.
        /// </summary>
        public int ExtruderIndex
        {
            get => _extruderIndex;
            set
            {
                _extruderIndex = value;
                ExtrusionAmountPlastic = 0;
                TotalExtrusionAmountPlastic = 0;
            }
        }
        public double OffsetX { get; private set; }
        public double OffsetY { get; private set; }
        public double OffsetZ { get; private set; }

        [ExcludeFromCodeCoverage]
        public double NozzleDiameter { get; set; }
        /// <summary>
        /// The int cast truncates toward zero, so 0.4 mm gives 400. A product that lands just below
        /// a whole number in floating point drops by one micrometre.
        /// </summary>
        public int NozzleDiameterUM => (int)(NozzleDiameter * 1000);
        public double ExtrusionAmountPlastic { get; private set; }
        public double TotalExtrusionAmountPlastic { get; private set; }

        public IMaterialP Material => _material;
        public bool HasFan { get; private set; }
        public int FanIndex => _fanIndex;

        public int Temperature
        {
            get => _temperature;
            set => _temperature = value;
        }


        public double HeatupSpeed
        {
            get => _heatupSpeed;
            set => _heatupSpeed = value;
        }

        public IExtruderPMemento ExtruderPMemento => _extruderPMemento;

        /// <summary>
        /// The private constructor runs first and zeroes the counters; the ExtruderIndex setter
        /// below zeroes them again. The memento is kept by reference, not copied.
        /// </summary>
        public ExtruderP(IMaterialP materialP, IExtruderPMemento extruder) : this()
        {
            ExtruderIndex = extruder.TrueExtruderIndex;
            _material = materialP;
            OffsetX = extruder.TrueOffsetX;
            OffsetY = extruder.TrueOffsetY;
            OffsetZ = extruder.TrueOffsetZ;
            HeatupSpeed = extruder.TrueHeatupSpeed;
            NozzleDiameter = extruder.TrueNozzleDiameter;
            HasFan = extruder.TrueHasFan;
            _fanIndex = extruder.TrueFanIndex;
            _extruderPMemento = extruder;
        }

        private ExtruderP()
        {
            ExtrusionAmountPlastic = 0;
            TotalExtrusionAmountPlastic = 0;
        }

        [ExcludeFromCodeCoverage]
        public void UpdateExtrusionAmountPlastic(double deltaExtrusionAmountMm)
        {
            ExtrusionAmountPlastic += deltaExtrusionAmountMm;
        }

        [ExcludeFromCodeCoverage]
        public void ResetExtrusionPlastic()
        {
            TotalExtrusionAmountPlastic += ExtrusionAmountPlastic;
            ExtrusionAmountPlastic = 0;
        }

        [ExcludeFromCodeCoverage]
        public void ResetExtrusionPlasticFull()
        {
            ExtrusionAmountPlastic = 0;
            TotalExtrusionAmountPlastic = 0;
        }

        [ExcludeFromCodeCoverage]
        protected bool Equals(ExtruderP other)
        {
            return _extruderIndex == other._extruderIndex
                && OffsetX.Equals(other.OffsetX)
                && OffsetY.Equals(other.OffsetY)
                && OffsetZ.Equals(other.OffsetZ)
                && HeatupSpeed.Equals(other.HeatupSpeed)
                && NozzleDiameter.Equals(other.NozzleDiameter)
                && object.Equals(Material, other.Material)
                && HasFan == other.HasFan
                && FanIndex == other.FanIndex;
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The runtime types must match exactly, so an instance of a derived class never equals
            // an ExtruderP.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((ExtruderP)obj);
        }

        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            // The fields are folded in with a multiply-by-397 and XOR at each step. This uses the
            // same fields as Equals, so objects that compare equal get equal hashes.
            return (((((((_extruderIndex * 397 ^ OffsetX.GetHashCode()) * 397 ^ OffsetY.GetHashCode()) * 397 ^ OffsetZ.GetHashCode()) * 397 ^ NozzleDiameter.GetHashCode()) * 397 ^ HeatupSpeed.GetHashCode()) * 397 ^ (Material == null ? 0 : Material.GetHashCode())) * 397 ^ HasFan.GetHashCode()) * 397 ^ FanIndex;
        }

        public static ExtruderPEqualityComparer ExtruderComparer = new ExtruderPEqualityComparer();

        [ExcludeFromCodeCoverage]
        public class ExtruderPEqualityComparer : IEqualityComparer<IExtruderP>
        {
            public bool Equals(IExtruderP x, IExtruderP y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x == null)
                {
                    return false;
                }
                if (y == null)
                {
                    return false;
                }
                if (x.GetType() != y.GetType())
                {
                    return false;
                }
                return x.ExtruderIndex == y.ExtruderIndex
                    && x.OffsetX.Equals(y.OffsetX)
                    && x.OffsetY.Equals(y.OffsetY)
                    && x.OffsetZ.Equals(y.OffsetZ)
                    && x.NozzleDiameter.Equals(y.NozzleDiameter)
                    && x.HasFan.Equals(y.HasFan)
                    && x.HeatupSpeed.Equals(y.HeatupSpeed)
                    && x.FanIndex.Equals(y.FanIndex);
            }
            public int GetHashCode(IExtruderP obj)
            {
                // The fields are mixed in a different order from the outer GetHashCode, so the
                // same extruder usually hashes differently under the two schemes. Material is
                // excluded here, matching this comparer's Equals.
                return ((((((obj.ExtruderIndex * 397 ^ obj.OffsetX.GetHashCode()) * 397 ^ obj.OffsetY.GetHashCode()) * 397 ^ obj.OffsetZ.GetHashCode()) * 397 ^ obj.NozzleDiameter.GetHashCode()) * 397 ^ obj.FanIndex.GetHashCode()) * 397 ^ obj.HeatupSpeed.GetHashCode()) * 397 ^ obj.HasFan.GetHashCode();
            }
        }
    }
}
