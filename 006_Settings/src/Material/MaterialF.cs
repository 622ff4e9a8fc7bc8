/*
 * Builds an immutable material description from a memento by copying its "True"-prefixed values,
 * and derives integer micrometre views of some millimetre lengths. Instances compare by value:
 * three distance fields match within 0.0001, and every other field must match exactly. The hash
 * code mixes every field in the same order the equality check reads them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Settings.Memento;

namespace Settings.Material
{
    //Convert DTO (format) object into Domain Object
    public sealed class MaterialF : IMaterialF
    {
        public string Name { get; private set; }
        public string FiberType { get; private set; }
        public double FiberDiameter { get; private set; }
        /// <summary>
        /// The cast truncates toward zero instead of rounding, so 1.7549 mm gives 1754, not 1755.
        /// </summary>
        public int FiberDiameterUM => (int)(FiberDiameter * 1000);
        public int ExtraSpeedF { get; private set; }
        public double ZHopF { get; private set; }
        /// <summary>
        /// Truncates like FiberDiameterUM, so 0.4009 mm gives 400.
        /// </summary>
        public int ZHopFUM => (int)(ZHopF * 1000);
        public double ZHopFPauseAdhesion { get; private set; }

        public double EndPolygonEmptyDistanceMM { get; private set; }

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer, with ties going to even, unlike the casts
        /// above. A product of 2.7 gives 3 here, where a cast would give 2. A value outside the
        /// Int32 range throws OverflowException.
        /// </summary>
        public int EndPolygonEmptyDistanceUM => Convert.ToInt32(EndPolygonEmptyDistanceMM * 1000);

        /// <summary>
        /// These two getter-only properties can be set only in the constructor.
        /// </summary>
        public bool DoPlasticRetract { get; }

        public int FanSpeed { get; }
        
        public double LinearDensity { get; private set; }
        public double CostPerSpool { get; private set; }
        public double LengthPerSpool { get; private set; }
        public string Description { get; private set; }
        public int Version { get; private set; }
        public bool IsBelmetoApproved { get; private set; }
        
        /// <summary>
        /// Every value comes from the memento's resolved "True" members, apart from Name, FiberType
        /// and Description. A null memento throws NullReferenceException on the first member read.
        /// </summary>
        public MaterialF(IMaterialFMemento material)
        {
            Name = material.Name;
            FiberType = material.FiberType;
            FiberDiameter = material.TrueFiberDiameter;
            ExtraSpeedF = material.TrueExtraSpeedF;
            ZHopF = material.TrueZHopF;
            ZHopFPauseAdhesion = material.TrueZHopFPauseAdhesion;
            EndPolygonEmptyDistanceMM = material.TrueEndPolygonEmptyDistanceMM;
            DoPlasticRetract = material.TrueDoPlasticRetract;
            FanSpeed = material.TrueFanSpeed;
            LinearDensity = material.TrueLinearDensity;
            CostPerSpool = material.TrueCostPerSpool;
            LengthPerSpool = material.TrueLengthPerSpool;
            Description = material.Description;
            Version = material.TrueVersion;
            IsBelmetoApproved = material.TrueIsBelmetoApproved;
        }

        [ExcludeFromCodeCoverage]
        private bool Equals(MaterialF other)
        {
            // ZHopF, ZHopFPauseAdhesion and EndPolygonEmptyDistanceMM count as equal when they
            // differ by less than 0.0001, so 0.20000 and 0.20005 match. The other doubles use
            // exact Equals.
            return string.Equals(Name, other.Name)
                   && string.Equals(FiberType, other.FiberType)
                   && FiberDiameter.Equals(other.FiberDiameter)
                   && ExtraSpeedF == other.ExtraSpeedF
                   && Math.Abs(ZHopF - other.ZHopF) < 0.0001
                   && Math.Abs(ZHopFPauseAdhesion - other.ZHopFPauseAdhesion) < 0.0001
                   && Math.Abs(EndPolygonEmptyDistanceMM - other.EndPolygonEmptyDistanceMM) < 0.0001
                   && DoPlasticRetract == other.DoPlasticRetract
                   && FanSpeed == other.FanSpeed
                   && LinearDensity.Equals(other.LinearDensity)
                   && CostPerSpool.Equals(other.CostPerSpool)
                   && LengthPerSpool.Equals(other.LengthPerSpool)
                   && string.Equals(Description, other.Description)
                   && Version == other.Version
                   && IsBelmetoApproved == other.IsBelmetoApproved;
        }
        
        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            // A null argument is never equal, which keeps the typed comparison from dereferencing
            // null.
            if (ReferenceEquals(null, obj)) return false;
            // The same reference short-circuits to true; any object that is not a MaterialF gives
            // false.
            return ReferenceEquals(this, obj) || obj is MaterialF && Equals((MaterialF) obj);
        }
        
        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            unchecked
            {
                // A null string contributes 0. Each step multiplies the running value by 397 and
                // XORs in the next field, and unchecked lets the multiplication wrap instead of
                // throwing.
                var hashCode = (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (FiberType != null ? FiberType.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ FiberDiameter.GetHashCode();
                hashCode = (hashCode * 397) ^ ExtraSpeedF;
                hashCode = (hashCode * 397) ^ ZHopF.GetHashCode();
                hashCode = (hashCode * 397) ^ ZHopFPauseAdhesion.GetHashCode();
                hashCode = (hashCode * 397) ^ EndPolygonEmptyDistanceMM.GetHashCode();
                hashCode = (hashCode * 397) ^ DoPlasticRetract.GetHashCode();
                hashCode = (hashCode * 397) ^ FanSpeed.GetHashCode();
                hashCode = (hashCode * 397) ^ LinearDensity.GetHashCode();
                hashCode = (hashCode * 397) ^ CostPerSpool.GetHashCode();
                hashCode = (hashCode * 397) ^ LengthPerSpool.GetHashCode();
                hashCode = (hashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Version;
                hashCode = (hashCode * 397) ^ IsBelmetoApproved.GetHashCode();
                return hashCode;
            }
        }
    }
}
