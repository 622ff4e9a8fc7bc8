/*
 * Models one extruder that lays down both plastic and fiber. It holds settings copied from a
 * memento at construction, plus running counters for extruded plastic and fiber. Update methods
 * add deltas to the current counters. Plain resets fold the current amount into the total, and
 * Full resets clear both. Assigning a material or an extruder index zeroes the matching counters.
 * Two equality notions coexist: the instance Equals compares settings and materials but no
 * counters, while the static comparer compares settings and counters but not materials.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Settings.Material;
using Settings.Memento;

namespace Settings.Printer
{
    public class ExtruderPF : IExtruderPF, IExtruder
    {
        private int _extruderIndex;
        private double _offsetX;
        private double _offsetY;
        private double _offsetZ;
        private double _heatupSpeed;
        /// <summary>
        /// Readonly, like the extended radius and the fan index, so these are written only in the
        /// constructor and have no setter.
        /// </summary>
        private readonly double _nozzleContactRadius;
        private readonly double _nozzleContactRadiusExtended;
        private double _cutDistance;
        private double _extraLengthF;
        private string _cutCode;
        private double _extrusionAmountPlastic;
        private double _extrusionAmountFiber;
        private double _totalExtrusionAmountPlastic;
        /// <summary>
        /// Nullable, though every assignment in the shown code uses 0 or a sum. If it were null,
        /// ResetExtrusionFiber would keep it null, because adding to a null double? yields null.
        /// </summary>
        private double? _totalExtrusionAmountFiber;
        private bool _hasFan;
        private readonly int _fanIndex;
        private int _temperature;
        private IMaterialP _materialP;
        private IMaterialF _materialF;

        
        public int ExtruderIndex
        {
            get { return _extruderIndex; }
            set
            {
                // Changing the index zeroes only the plastic counters; the fiber counters are
                // kept.
                _extruderIndex = value;
                ExtrusionAmountPlastic = 0;
                TotalExtrusionAmountPlastic = 0;
            }
        }

        public double OffsetX
        {
            get { return _offsetX; }
            private set { _offsetX = value; }
        }

        
        public double OffsetY
        {
            get { return _offsetY; }
            private set { _offsetY = value; }
        }

        public double OffsetZ
        {
            get { return _offsetZ; }
            private set { _offsetZ = value; }
        }

        /// <summary>
        /// in mm
        /// </summary>
        [ExcludeFromCodeCoverage]
        public double CutDistance
        {
            get { return _cutDistance; }
            set { _cutDistance = value; }
        }

        /// <summary>
        /// Multiplies millimetres by 1000 and truncates toward zero: 2.5 gives 2500, and 0.0004
        /// gives 0.
        /// </summary>
        public int CutDistanceUM => (int) (CutDistance * 1000);

        public double ExtraLengthF
        {
            get { return _extraLengthF; }
            private set { _extraLengthF = value;}
        }

        /// <summary>
        /// in seconds
        /// </summary>
        [ExcludeFromCodeCoverage]
        public double FiberDelay { get; set; }
        
        /// <summary>
        /// Multiplies seconds by 1000 and truncates: 0.25 gives 250, and 0.0009 gives 0.
        /// </summary>
        public int FiberDelayUM => (int)(FiberDelay * 1000);
        
        /// <summary>
        /// in mm/min
        /// </summary>
        public double HeatupSpeed
        {
            get { return _heatupSpeed; }
            set { _heatupSpeed = value; }
        }

        public string CutCode
        {
            get { return _cutCode; }
            private set { _cutCode = value;}
        }

        /// <summary>
        /// Outline diameter that is considered unusual polymer bed contact (like maintenance extrusions).
        /// </summary>
        public double NozzleContactRadius => _nozzleContactRadius;

        /// <summary>
        /// Same scaling as CutDistanceUM: a radius of 1.2 gives 1200.
        /// </summary>
        public int NozzleContactRadiusUM => (int)(NozzleContactRadius * 1000);

        /// <summary>
        /// Outline diameter that is still close to the bed (retargeting, cleaning).
        /// Retargeting is currently ignored.
        /// </summary>
        public double NozzleContactRadiusExtended => _nozzleContactRadiusExtended;

        /// <summary>
        /// Same scaling: 3.75 gives 3750.
        /// </summary>
        public int NozzleContactRadiusExtendedUM => (int)(NozzleContactRadiusExtended * 1000);
        
        /// <summary>
        /// E value for plastic material (modified through GCode).
        /// </summary>
        public double ExtrusionAmountPlastic
        {
            get { return _extrusionAmountPlastic; }
            private set { _extrusionAmountPlastic = value;}
        }

        /// <summary>
        /// Length in mm of currently extruded fiber, continuously growing.
        /// </summary>
        public double ExtrusionAmountFiber
        {
            get { return _extrusionAmountFiber; }
            private set { _extrusionAmountFiber = value; }
        }
        
        /// <summary>
        /// E value that was consumed after changing the material.
        /// </summary>
        public double TotalExtrusionAmountPlastic
        {
            get { return _totalExtrusionAmountPlastic; }
            private set { _totalExtrusionAmountPlastic = value;}
        }

        /// <summary>
        /// Length in mm, since last variable reset. Only start-relevant.
        /// </summary>
        public double? TotalExtrusionAmountFiber
        {
            get { return _totalExtrusionAmountFiber; }
            private set { _totalExtrusionAmountFiber = value; }
        }

        public bool HasFan
        {
            get { return _hasFan; }
            private set { _hasFan = value; }
        }

        public int FanIndex => _fanIndex;

        [ExcludeFromCodeCoverage]
        public int Temperature { get { return _temperature; } set { _temperature = value; } }

        public IMaterialP MaterialP
        {
            get { return _materialP; }
            set
            { 
                // Setting any material, even the same one again, zeroes both the current and the
                // total plastic counters, so the earlier consumption is lost.
                _materialP = value;
                TotalExtrusionAmountPlastic = 0;
                ExtrusionAmountPlastic = 0;
            }
        }

        public IMaterialF MaterialF
        {
            get { return _materialF; }
            set
            {
                // Setting the fiber material zeroes both fiber counters and leaves the plastic
                // counters untouched.
                _materialF = value;
                TotalExtrusionAmountFiber = 0;
                ExtrusionAmountFiber = 0;
            }
        }

        /// <summary>
        /// Chains to the private constructor, which zeroes all four counters, then copies the
        /// memento's settings. ExtruderIndex and both material setters zero counters again, so
        /// every counter ends at 0 whatever the order. The readonly radii and fan index are written
        /// straight to their fields because they have no setters. A null memento throws
        /// NullReferenceException at the first member access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ExtruderPF(IMaterialP materialP, IMaterialF materialF, IExtruderPFMemento extruder) : this()
        {
            ExtruderIndex = extruder.TrueExtruderIndex;
            MaterialP = materialP;
            MaterialF = materialF;
            OffsetX = extruder.TrueOffsetX;
            OffsetY = extruder.TrueOffsetY;
            OffsetZ = extruder.TrueOffsetZ;
            HeatupSpeed = extruder.TrueHeatupSpeed;
            CutDistance = extruder.TrueCutDistance;
            ExtraLengthF = extruder.TrueExtraLengthF;
            FiberDelay = extruder.FiberDelay;
            CutCode = extruder.CutCode;
            _nozzleContactRadius = extruder.TrueNozzleContactRadius;
            _nozzleContactRadiusExtended = extruder.TrueNozzleContactRadiusExtended;
            HasFan = extruder.TrueHasFan;
                _fanIndex = extruder.TrueFanIndex;
        }

        /// <summary>
        /// Reachable only by chaining from the public constructor; it gives the counters a defined
        /// zero start before any setter runs.
        /// </summary>
        private ExtruderPF()
        {
            ExtrusionAmountPlastic = 0;
            TotalExtrusionAmountPlastic = 0;
            TotalExtrusionAmountFiber = 0;
            ExtrusionAmountFiber = 0;
        }
        
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// E value, as defined by G-Code, in mm3.
        /// </summary>
        /// <param name="deltaExtrusionAmount"></param>
        public void UpdateExtrusionAmountPlastic(double deltaExtrusionAmount)
        {
            // Deltas accumulate with no clamping or checking, so a negative delta can take the
            // amount below zero.
            ExtrusionAmountPlastic += deltaExtrusionAmount;
        }

        /// <summary>
        /// Length of currently extruded fiber, in mm (not mm3).
        /// </summary>
        /// <param name="deltaExtrusionAmountMm"></param>
        [ExcludeFromCodeCoverage]
        public void UpdateExtrusionAmountFiber(double deltaExtrusionAmountMm)
        {
            // Adds the length unchecked, in the same way as the plastic counter.
            ExtrusionAmountFiber += deltaExtrusionAmountMm;
        }

        [ExcludeFromCodeCoverage]
        public void ResetExtrusionPlastic()
        {
            // Folds the current amount into the total before clearing it. For example, a current
            // amount of 12.5 and a total of 30 end as 0 and 42.5.
            TotalExtrusionAmountPlastic += ExtrusionAmountPlastic;
            ExtrusionAmountPlastic = 0;
        }
        
        /// <summary>
        /// Resets fiber extrusion amount.
        /// Adds them to total amount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void ResetExtrusionFiber()
        {
            // Same fold for fiber: a current amount of 4 and a total of 10 become 0 and 14.
            TotalExtrusionAmountFiber += ExtrusionAmountFiber;
            ExtrusionAmountFiber = 0;
        }

        /// <summary>
        /// Fully resets extrusion. Will lead to issues when changing extruders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void ResetExtrusionPlasticFull()
        {
            // Unlike ResetExtrusionPlastic, this discards the current amount instead of adding it
            // to the total.
            ExtrusionAmountPlastic = 0;
            TotalExtrusionAmountPlastic = 0;
        }
        
        /// <summary>
        /// Fully resets fiber extrusion.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void ResetExtrusionFiberFull()
        {
            // Clears both fiber counters, leaving the fiber total at 0 rather than null.
            ExtrusionAmountFiber = 0;
            TotalExtrusionAmountFiber = 0;
        }

        #region Equality Members

        /// <summary>
        /// Compares the index, the materials through their own Equals, and every setting, but none
        /// of the four counters. Two extruders with the same setup but different extruded amounts
        /// are therefore equal. Both nozzle radii match within 0.0001, while the other doubles must
        /// match exactly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(ExtruderPF other)
        {
            // CutCode is compared with string.Equals, so a null CutCode compares without throwing.
            return _extruderIndex == other._extruderIndex && Equals(_materialP, other._materialP) &&
                   Equals(_materialF, other._materialF) && OffsetX.Equals(other.OffsetX) &&
                   OffsetY.Equals(other.OffsetY) && OffsetZ.Equals(other.OffsetZ) &&
                   HeatupSpeed.Equals(other.HeatupSpeed) &&
                   CutDistance.Equals(other.CutDistance) && ExtraLengthF.Equals(other.ExtraLengthF) &&
                   FiberDelay.Equals(other.FiberDelay) &&
                   string.Equals(CutCode, other.CutCode) && HasFan == other.HasFan && Math.Abs(NozzleContactRadius - other.NozzleContactRadius) < 0.0001 &&
                   FanIndex == other.FanIndex && Math.Abs(NozzleContactRadiusExtended - other.NozzleContactRadiusExtended) < 0.0001;
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals an
            // ExtruderPF, even when every field matches.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ExtruderPF) obj);
        }

        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running value by 397 and XORs in the next member's
                // hash. The unchecked block lets the multiplication wrap on overflow instead of
                // throwing. Null materials contribute 0.
                int hashCode = _extruderIndex;
                hashCode = (hashCode * 397) ^ (_materialP != null ? _materialP.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_materialF != null ? _materialF.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ OffsetX.GetHashCode();
                hashCode = (hashCode * 397) ^ OffsetY.GetHashCode();
                hashCode = (hashCode * 397) ^ OffsetZ.GetHashCode();
                hashCode = (hashCode * 397) ^ HeatupSpeed.GetHashCode();
                hashCode = (hashCode * 397) ^ CutDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ ExtraLengthF.GetHashCode();
                hashCode = (hashCode * 397) ^ FiberDelay.GetHashCode();
                // A null CutCode contributes 0.
                hashCode = (hashCode * 397) ^ (CutCode != null ? CutCode.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ HasFan.GetHashCode();
                hashCode = (hashCode * 397) ^ NozzleContactRadius.GetHashCode();
                hashCode = (hashCode * 397) ^ NozzleContactRadiusExtended.GetHashCode();
                hashCode = (hashCode * 397) ^ FanIndex;
                return hashCode;
            }
        }
        #endregion
        #region ExtruderPF Equality

        /// <summary>
        /// Static comparer for IExtruderPF values, for example as a dictionary or set key. It is
        /// shared through a single instance created once.
        /// </summary>
        public static IEqualityComparer<IExtruderPF> ExtruderPFComparer => ExtruderPFComparerInstance;

        private static readonly IEqualityComparer<IExtruderPF> ExtruderPFComparerInstance = new ExtruderPFEqualityComparer();

        [ExcludeFromCodeCoverage]
        private sealed class ExtruderPFEqualityComparer : IEqualityComparer<IExtruderPF>
        {
            public bool Equals(IExtruderPF x, IExtruderPF y)
            {
                // Identical references, including two nulls, are equal. After that, one null side
                // or differing runtime types make the result false.
                if (ReferenceEquals(x, y)) return true;
                if (x == null) return false;
                if (y == null) return false;
                if (x.GetType() != y.GetType()) return false;
                // Unlike the instance Equals, this includes the four extrusion counters and leaves
                // out both materials. It compares the nozzle radii exactly, without the 0.0001
                // tolerance.
                return x.ExtruderIndex == y.ExtruderIndex && x.OffsetX.Equals(y.OffsetX) &&
                       x.OffsetY.Equals(y.OffsetY) && x.OffsetZ.Equals(y.OffsetZ) &&
                       x.CutDistance.Equals(y.CutDistance) && x.ExtraLengthF.Equals(y.ExtraLengthF) &&
                       x.HeatupSpeed.Equals(y.HeatupSpeed) &&
                       x.FiberDelay.Equals(y.FiberDelay) && string.Equals(x.CutCode, y.CutCode) &&
                       x.NozzleContactRadius.Equals(y.NozzleContactRadius) &&
                       x.NozzleContactRadiusExtended.Equals(y.NozzleContactRadiusExtended) &&
                       x.ExtrusionAmountPlastic.Equals(y.ExtrusionAmountPlastic) &&
                       x.ExtrusionAmountFiber.Equals(y.ExtrusionAmountFiber) &&
                       x.TotalExtrusionAmountPlastic.Equals(y.TotalExtrusionAmountPlastic) &&
                       x.TotalExtrusionAmountFiber.Equals(y.TotalExtrusionAmountFiber) &&
                       x.HasFan == y.HasFan && x.FanIndex == y.FanIndex;
            }

            /// <summary>
            /// Hashes the members that the comparer's Equals compares, using the same 397 combine.
            /// A null TotalExtrusionAmountFiber hashes as 0, and a null x throws
            /// NullReferenceException.
            /// </summary>
            public int GetHashCode(IExtruderPF x)
            {
                unchecked
                {
                    int hashCode = x.ExtruderIndex;
                    hashCode = (hashCode * 397) ^ x.OffsetX.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.OffsetY.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.OffsetZ.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.HeatupSpeed.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.CutDistance.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.ExtraLengthF.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.FiberDelay.GetHashCode();
                    hashCode = (hashCode * 397) ^ (x.CutCode != null ? x.CutCode.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ x.NozzleContactRadius.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.NozzleContactRadiusExtended.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.ExtrusionAmountPlastic.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.ExtrusionAmountFiber.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.TotalExtrusionAmountPlastic.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.TotalExtrusionAmountFiber.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.HasFan.GetHashCode();
                    hashCode = (hashCode * 397) ^ x.FanIndex;
                    return hashCode;
                }
            }
        }

        #endregion
    }
}
