/*
 * Holds five infill fiber solid settings. Each nullable property setter resolves its input through
 * a matching check method: null or out-of-range values become the default from Default, and the
 * result goes into a non-null True* backing property. PropertyChanged is raised only when the
 * stored value moves by at least 0.0001. Only the nullable properties are serialized to JSON, and
 * the JsonConstructor rebuilds an instance through those same setters.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

#nullable enable
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using static Settings.ValidValues.SInfillFSolid;


namespace Settings.Memento
{
    public class InfillXFiberSolidSettingsMemento : IInfillXFiberSolidSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// Copies through the setters, so the source values are re-validated. No handler can be
        /// attached yet, so no events reach anyone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfillXFiberSolidSettingsMemento(IInfillXFiberSolidSettingsMemento memento)
        {
            EW = memento.EW;
            ExtrusionFiberRegularPercent = memento.ExtrusionFiberRegularPercent;
            SpeedCoefficient = memento.SpeedCoefficient;
            MinSegmentLength = memento.MinSegmentLength;
            ExtendIntoPerimeters = memento.ExtendIntoPerimeters;
        }

        /// <summary>
        /// The backing values start at 0.0. A first assignment that resolves to within 0.0001 of
        /// zero counts as unchanged, so it raises no event.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfillXFiberSolidSettingsMemento() { }

        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public InfillXFiberSolidSettingsMemento(double? ew, double? extrusionFiberRegularPercent,
            double? speedCoefficient, double? minSegmentLength, double? extendIntoPerimeters)
        {
            EW = ew;
            ExtrusionFiberRegularPercent = extrusionFiberRegularPercent;
            SpeedCoefficient = speedCoefficient;
            MinSegmentLength = minSegmentLength;
            ExtendIntoPerimeters = extendIntoPerimeters;
        }

        /// <summary>
        /// Always holds a resolved value. The EW getter wraps it, so reading EW never yields null.
        /// </summary>
        [JsonIgnore]
        public double TrueEW { get; private set; }

        [JsonProperty]
        public double? EW
        {
            get => TrueEW;
            set
            {
                // A true result means the resolved value matches the stored one, so the setter
                // leaves the value alone and raises no event.
                if (CheckValueValues(value, out var tempValue)) return;
                TrueEW = tempValue;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A value outside the range is replaced by Default.EW, not pulled to the nearest bound.
        /// For example, TrueEW is 0.4 and 0.40005 is assigned: it resolves to 0.40005, the
        /// difference of 0.00005 is below 0.0001, so true is returned and 0.4 is kept.
        /// </summary>
        private bool CheckValueValues(double? x, out double y)
        {
            y = x ?? Default.EW;
            if (y < Default.EWMin || y > Default.EWMax)
                y = Default.EW;

            return Math.Abs(TrueEW - y) < 0.0001;
        }

        [JsonIgnore]
        public double TrueExtrusionFiberRegularPercent { get; private set; }

        [JsonProperty]
        public double? ExtrusionFiberRegularPercent
        {
            get => TrueExtrusionFiberRegularPercent;
            set
            {
                if (CheckExtrusionFiberRegularPercentValues(value, out var tempValue)) return;
                TrueExtrusionFiberRegularPercent = tempValue;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null or out-of-range input resolves to Default.ExtrusionFiberRegularPercent. Returns
        /// true when that differs from the stored value by less than 0.0001.
        /// </summary>
        private bool CheckExtrusionFiberRegularPercentValues(double? x, out double y)
        {
            y = x ?? Default.ExtrusionFiberRegularPercent;
            if (y < Default.ExtrusionFiberRegularPercentMin || y > Default.ExtrusionFiberRegularPercentMax)
                y = Default.ExtrusionFiberRegularPercent;

            return Math.Abs(TrueExtrusionFiberRegularPercent - y) < 0.0001;
        }

        [JsonIgnore]
        public double TrueSpeedCoefficient { get; private set; }

        [JsonProperty]
        public double? SpeedCoefficient
        {
            get => TrueSpeedCoefficient;
            set
            {
                if (CheckSpeedCoefficientValues(value, out var tempValue)) return;
                TrueSpeedCoefficient = tempValue;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Uses the PrintingSpeedCoefficient default and bounds from Default, although the property
        /// is named SpeedCoefficient.
        /// </summary>
        private bool CheckSpeedCoefficientValues(double? x, out double y)
        {
            y = x ?? Default.PrintingSpeedCoefficient;
            if (y < Default.PrintingSpeedCoefficientMin || y > Default.PrintingSpeedCoefficientMax)
                y = Default.PrintingSpeedCoefficient;

            return Math.Abs(TrueSpeedCoefficient - y) < 0.0001;
        }

        [JsonIgnore]
        public double TrueMinSegmentLength { get; private set; }

        [JsonProperty]
        public double? MinSegmentLength
        {
            get => TrueMinSegmentLength;
            set
            {
                if (CheckName(value, out var tempValue)) return;
                TrueMinSegmentLength = tempValue;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Despite its name, validates MinSegmentLength against its Default bounds and falls back
        /// to Default.MinSegmentLength.
        /// </summary>
        private bool CheckName(double? x, out double y)
        {
            y = x ?? Default.MinSegmentLength;
            if (y < Default.MinSegmentLengthMin || y > Default.MinSegmentLengthMax)
                y = Default.MinSegmentLength;

            return Math.Abs(TrueMinSegmentLength - y) < 0.0001;
        }

        [JsonIgnore]
        public double TrueExtendIntoPerimeters { get; private set; }

        [JsonProperty]
        public double? ExtendIntoPerimeters
        {
            get => TrueExtendIntoPerimeters;
            set
            {
                if (CheckPerimetersValues(value, out var tempValue)) return;
                TrueExtendIntoPerimeters = tempValue;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validates ExtendIntoPerimeters the same way, against its own Default bounds.
        /// </summary>
        private bool CheckPerimetersValues(double? x, out double y)
        {
            y = x ?? Default.ExtendIntoPerimeters;
            if (y < Default.ExtendIntoPerimetersMin || y > Default.ExtendIntoPerimetersMax)
                y = Default.ExtendIntoPerimeters;

            return Math.Abs(TrueExtendIntoPerimeters - y) < 0.0001;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling setter's property, such as "EW", so listeners see
        /// the nullable property's name rather than TrueEW.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null!)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Assigns through the setters, so only the settings whose stored value actually changes
        /// raise PropertyChanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            EW = Default.EW;
            ExtrusionFiberRegularPercent = Default.ExtrusionFiberRegularPercent;
            SpeedCoefficient = Default.PrintingSpeedCoefficient;
            MinSegmentLength = Default.MinSegmentLength;
            ExtendIntoPerimeters = Default.ExtendIntoPerimeters;
        }

        /// <summary>
        /// Compares the True* values with exact double equality, unlike the setters' 0.0001
        /// tolerance. Two values that differ by 0.00005 make the instances unequal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(InfillXFiberSolidSettingsMemento other)
        {
            return TrueEW.Equals(other.TrueEW)
                && TrueExtrusionFiberRegularPercent.Equals(other.TrueExtrusionFiberRegularPercent)
                && TrueSpeedCoefficient.Equals(other.TrueSpeedCoefficient)
                && TrueMinSegmentLength.Equals(other.TrueMinSegmentLength)
                && TrueExtendIntoPerimeters.Equals(other.TrueExtendIntoPerimeters);
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means an instance of a derived type never equals a base
            // instance, even with identical values.
            if (obj.GetType() != GetType()) return false;
            return Equals((InfillXFiberSolidSettingsMemento)obj);
        }
    }
}
