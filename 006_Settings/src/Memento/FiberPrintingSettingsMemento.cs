/*
 * Holds one set of fiber-printing settings, and exposes each setting twice: as a nullable property
 * that is serialized to JSON, and as a non-nullable "True" property with a private setter that
 * holds the value. Each nullable setter calls a private IsUnchanged check. That check swaps null
 * for the SF.Default value and swaps any value outside the SF.Default Min/Max range for the
 * default as well. It then compares the result with the stored value, and only a real change is
 * stored and raises PropertyChanged. The three constructors and SetDefault all assign through
 * these setters, so every stored value passes the same check. Equality compares the stored "True"
 * values.
 */
using Newtonsoft.Json;
using Settings.ValidValues;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Aura.Models.Enums;

namespace Settings.Memento
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that bound views are told about each accepted change,
    /// named by the public nullable property.
    /// </summary>
    public class FiberPrintingSettingsMemento : IFiberPrintingSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// Stored value behind DoZHopAfterCut; it is kept out of JSON so that only the nullable
        /// form is written.
        /// </summary>
        [JsonIgnore]
        public bool TrueDoZHopAfterCut { get; private set; }

        /// <summary>
        /// The getter converts the stored bool, so reading it never gives null even when null was
        /// last assigned.
        /// </summary>
        [JsonProperty]
        public bool? DoZHopAfterCut
        {
            get => TrueDoZHopAfterCut;
            set
            {
                // The check hands back the normalized value through its out parameter, so the
                // setter stores exactly what was compared.
                if (IsUnchangedDoZHopAfterCut(value, out var memento)) return;
                TrueDoZHopAfterCut = memento;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// A bool has no range, so only null is replaced. For example, assigning null when the
        /// default is true and the stored value is false gives y = true; that is unequal, so true
        /// is stored and an event fires.
        /// </summary>
        private bool IsUnchangedDoZHopAfterCut(bool? x, out bool y) => (y = x ?? SF.Default.DoZHopAfterCut) == TrueDoZHopAfterCut;

        /// <summary>
        /// Stored value behind ExtrusionMultiplierP, compared in the protected Equals with exact
        /// double equality rather than the 0.0001 tolerance used for the other doubles.
        /// </summary>
        public double TrueExtrusionMultiplierP { get; private set; }

        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get => TrueExtrusionMultiplierP;
            set
            {
                if (IsUnchangedExtrusionMultiplierP(value, out var memento)) return;
                TrueExtrusionMultiplierP = memento;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// An out-of-range value is replaced by the default, not clamped to the nearer limit. For
        /// example, with a range of 0.5 to 2 and a default of 1, an input of 3 becomes 1 rather
        /// than 2. The comparison uses a tolerance, so with 1.0 stored, an input of 1.00005 counts
        /// as unchanged and nothing is stored or raised.
        /// </summary>
        private bool IsUnchangedExtrusionMultiplierP(double? x, out double y)
        {
            // The assignment inside the condition first resolves null to the default, so a null
            // input is also range-checked as that default.
            if ((y = x ?? SF.Default.ExtrusionMultiplierP) < SF.Default.ExtrusionMultiplierPMin)
                y = SF.Default.ExtrusionMultiplierP;
            else if (y > SF.Default.ExtrusionMultiplierPMax)
                y = SF.Default.ExtrusionMultiplierP;
            return Math.Abs(TrueExtrusionMultiplierP - y) < 0.0001;
        }

        [JsonIgnore]
        public int TrueStartMaxSpeed { get; private set; }

        [JsonProperty]
        public int? StartMaxSpeed
        {
            get => TrueStartMaxSpeed;
            set
            {
                if (IsUnchangedStartMaxSpeed(value, out var memento)) return;
                TrueStartMaxSpeed = memento;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Integer settings follow the same null and range replacement but use exact equality, so
        /// any differing whole number inside the range is stored.
        /// </summary>
        private bool IsUnchangedStartMaxSpeed(int? x, out int y)
        {
            // The bounds are inclusive: a value equal to StartMaxSpeedMin or StartMaxSpeedMax is
            // kept as given.
            if ((y = x ?? SF.Default.StartMaxSpeed) < SF.Default.StartMaxSpeedMin)
                y = SF.Default.StartMaxSpeed;
            else if (y > SF.Default.StartMaxSpeedMax)
                y = SF.Default.StartMaxSpeed;
            return y == TrueStartMaxSpeed;
        }

        [JsonIgnore]
        public int TrueStartMinSpeed { get; private set; }

        [JsonProperty]
        public int? StartMinSpeed
        {
            get => TrueStartMinSpeed;
            set
            {
                if (IsUnchangedStartMinSpeed(value, out var memento)) return;
                TrueStartMinSpeed = memento;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Each speed check compares only against its own stored value. Nothing here enforces an
        /// order between the paired Min and Max speed settings, such as StartMinSpeed against
        /// StartMaxSpeed.
        /// </summary>
        private bool IsUnchangedStartMinSpeed(int? x, out int y)
        {
            if ((y = x ?? SF.Default.StartMinSpeed) < SF.Default.StartMinSpeedMin)
                y = SF.Default.StartMinSpeed;
            else if (y > SF.Default.StartMinSpeedMax)
                y = SF.Default.StartMinSpeed;
            return y == TrueStartMinSpeed;
        }

        [JsonIgnore]
        public int TrueStartMinLimitSpeed { get; private set; }

        [JsonProperty]
        public int? StartMinLimitSpeed
        {
            get => TrueStartMinLimitSpeed;
            set
            {
                // The out value is already normalized, so a rejected out-of-range input still
                // changes the setting to the default if the stored value differed.
                if (IsUnchangedStartMinLimitSpeed(value, out var i)) return;
                TrueStartMinLimitSpeed = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedStartMinLimitSpeed(int? x, out int y)
        {
            if ((y = x ?? SF.Default.StartMinLimitSpeed) < SF.Default.StartMinLimitSpeedMin)
                y = SF.Default.StartMinLimitSpeed;
            else if (y > SF.Default.StartMinLimitSpeedMax)
                y = SF.Default.StartMinLimitSpeed;
            return y == TrueStartMinLimitSpeed;
        }

        [JsonIgnore]
        public int TrueNormalMaxSpeed { get; private set; }

        [JsonProperty]
        public int? NormalMaxSpeed
        {
            get => TrueNormalMaxSpeed;
            set
            {
                if (IsUnchangedNormalMaxSpeed(value, out var i)) return;
                TrueNormalMaxSpeed = i;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The normal-phase speeds use the same pattern, with their own NormalMaxSpeedMin and
        /// NormalMaxSpeedMax bounds from SF.Default.
        /// </summary>
        private bool IsUnchangedNormalMaxSpeed(int? x, out int y)
        {
            if ((y = x ?? SF.Default.NormalMaxSpeed) < SF.Default.NormalMaxSpeedMin)
                y = SF.Default.NormalMaxSpeed;
            else if (y > SF.Default.NormalMaxSpeedMax)
                y = SF.Default.NormalMaxSpeed;
            return y == TrueNormalMaxSpeed;
        }

        [JsonIgnore]
        public int TrueNormalMinSpeed { get; private set; }

        [JsonProperty]
        public int? NormalMinSpeed
        {
            get => TrueNormalMinSpeed;
            set
            {
                if (IsUnchangedNormalMinSpeed(value, out var i)) return;
                TrueNormalMinSpeed = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedNormalMinSpeed(int? x, out int y)
        {
            if ((y = x ?? SF.Default.NormalMinSpeed) < SF.Default.NormalMinSpeedMin)
                y = SF.Default.NormalMinSpeed;
            else if (y > SF.Default.NormalMinSpeedMax)
                y = SF.Default.NormalMinSpeed;
            return y == TrueNormalMinSpeed;
        }

        [JsonIgnore]
        public int TrueNormalMinLimitSpeed { get; private set; }

        [JsonProperty]
        public int? NormalMinLimitSpeed
        {
            get => TrueNormalMinLimitSpeed;
            set
            {
                if (IsUnchangedNormalMinLimitSpeed(value, out var i)) return;
                TrueNormalMinLimitSpeed = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedNormalMinLimitSpeed(int? x, out int y)
        {
            if ((y = x ?? SF.Default.NormalMinLimitSpeed) < SF.Default.NormalMinLimitSpeedMin)
                y = SF.Default.NormalMinLimitSpeed;
            else if (y > SF.Default.NormalMinLimitSpeedMax)
                y = SF.Default.NormalMinLimitSpeed;
            return y == TrueNormalMinLimitSpeed;
        }

        [JsonIgnore]
        public int TrueFinishMaxSpeed { get; private set; }

        [JsonProperty]
        public int? FinishMaxSpeed
        {
            get => TrueFinishMaxSpeed;
            set
            {
                if (IsUnchangedFinishMaxSpeed(value, out var i)) return;
                TrueFinishMaxSpeed = i;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Finish-phase speeds repeat the int pattern, with bounds taken from the matching Finish
        /// entries of SF.Default.
        /// </summary>
        private bool IsUnchangedFinishMaxSpeed(int? x, out int y)
        {
            if ((y = x ?? SF.Default.FinishMaxSpeed) < SF.Default.FinishMaxSpeedMin)
                y = SF.Default.FinishMaxSpeed;
            else if (y > SF.Default.FinishMaxSpeedMax)
                y = SF.Default.FinishMaxSpeed;
            return y == TrueFinishMaxSpeed;
        }

        [JsonIgnore]
        public int TrueFinishMinSpeed { get; private set; }

        [JsonProperty]
        public int? FinishMinSpeed
        {
            get => TrueFinishMinSpeed;
            set
            {
                if (IsUnchangedFinishMinSpeed(value, out var i)) return;
                TrueFinishMinSpeed = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedFinishMinSpeed(int? x, out int y)
        {
            if ((y = x ?? SF.Default.FinishMinSpeed) < SF.Default.FinishMinSpeedMin)
                y = SF.Default.FinishMinSpeed;
            else if (y > SF.Default.FinishMinSpeedMax)
                y = SF.Default.FinishMinSpeed;
            return y == TrueFinishMinSpeed;
        }

        [JsonIgnore]
        public int TrueFinishMinLimitSpeed { get; private set; }

        [JsonProperty]
        public int? FinishMinLimitSpeed
        {
            get => TrueFinishMinLimitSpeed;
            set
            {
                if (IsUnchangedFinishMinLimitSpeed(value, out var i)) return;
                TrueFinishMinLimitSpeed = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedFinishMinLimitSpeed(int? x, out int y)
        {
            if ((y = x ?? SF.Default.FinishMinLimitSpeed) < SF.Default.FinishMinLimitSpeedMin)
                y = SF.Default.FinishMinLimitSpeed;
            else if (y > SF.Default.FinishMinLimitSpeedMax)
                y = SF.Default.FinishMinLimitSpeed;
            return y == TrueFinishMinLimitSpeed;
        }

        [JsonIgnore]
        public double TrueMinRadius { get; private set; }

        [JsonProperty]
        public double? MinRadius
        {
            get => TrueMinRadius;
            set
            {
                if (IsUnchangedMinRadius(value, out var i)) return;
                TrueMinRadius = i;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The length, radius and coefficient checks use the same 0.0001 tolerance that the
        /// protected Equals applies to these fields. A value accepted as unchanged here therefore
        /// also compares equal there.
        /// </summary>
        private bool IsUnchangedMinRadius(double? x, out double y)
        {
            if ((y = x ?? SF.Default.MinRadius) < SF.Default.MinRadiusMin)
                y = SF.Default.MinRadius;
            else if (y > SF.Default.MinRadiusMax)
                y = SF.Default.MinRadius;
            return Math.Abs(y - TrueMinRadius) < 0.0001;
        }

        [JsonIgnore]
        public double TrueMaxArcSegmentLength { get; private set; }

        [JsonProperty]
        public double? MaxArcSegmentLength
        {
            get => TrueMaxArcSegmentLength;
            set
            {
                if (IsUnchangedMaxArcSegmentLength(value, out var i)) return;
                TrueMaxArcSegmentLength = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedMaxArcSegmentLength(double? x, out double y)
        {
            if ((y = x ?? SF.Default.MaxArcSegmentLength) < SF.Default.MaxArcSegmentLengthMin)
                y = SF.Default.MaxArcSegmentLength;
            else if (y > SF.Default.MaxArcSegmentLengthMax)
                y = SF.Default.MaxArcSegmentLength;
            return Math.Abs(y - TrueMaxArcSegmentLength) < 0.0001;
        }

        [JsonIgnore]
        public double TrueStartLength { get; private set; }

        [JsonProperty]
        public double? StartLength
        {
            get => TrueStartLength;
            set
            {
                if (IsUnchangedStartLength(value, out var i)) return;
                TrueStartLength = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedStartLength(double? x, out double y)
        {
            if ((y = x ?? SF.Default.StartLength) < SF.Default.StartLengthMin)
                y = SF.Default.StartLength;
            else if (y > SF.Default.StartLengthMax)
                y = SF.Default.StartLength;
            return Math.Abs(y - TrueStartLength) < 0.0001;
        }

        [JsonIgnore]
        public double TrueSlowLength { get; private set; }

        [JsonProperty]
        public double? SlowLength
        {
            get => TrueSlowLength;
            set
            {
                if (IsUnchangedSlowLength(value, out var i)) return;
                TrueSlowLength = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedSlowLength(double? x, out double y)
        {
            if ((y = x ?? SF.Default.SlowLength) < SF.Default.SlowLengthMin)
                y = SF.Default.SlowLength;
            else if (y > SF.Default.SlowLengthMax)
                y = SF.Default.SlowLength;
            return Math.Abs(y - TrueSlowLength) < 0.0001;
        }

        [JsonIgnore]
        public double TrueTensionLength { get; private set; }

        [JsonProperty]
        public double? TensionLength
        {
            get => TrueTensionLength;
            set
            {
                if (IsUnchangedTensionLength(value, out var i)) return;
                TrueTensionLength = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedTensionLength(double? x, out double y)
        {
            if ((y = x ?? SF.Default.TensionLength) < SF.Default.TensionLengthMin)
                y = SF.Default.TensionLength;
            else if (y > SF.Default.TensionLengthMax)
                y = SF.Default.TensionLength;
            return Math.Abs(y - TrueTensionLength) < 0.0001;
        }

        [JsonIgnore]
        public double TruePlasticAfterCutCoeff { get; private set; }

        [JsonProperty]
        public double? PlasticAfterCutCoeff
        {
            get => TruePlasticAfterCutCoeff;
            set
            {
                if (IsUnchangedPlasticAfterCutCoeff(value, out var i)) return;
                TruePlasticAfterCutCoeff = i;
                NotifyPropertyChanged();
            }
        }

        private bool IsUnchangedPlasticAfterCutCoeff(double? x, out double y)
        {
            if ((y = x ?? SF.Default.PlasticAfterCutCoeff) < SF.Default.PlasticAfterCutCoeffMin)
                y = SF.Default.PlasticAfterCutCoeff;
            else if (y > SF.Default.PlasticAfterCutCoeffMax)
                y = SF.Default.PlasticAfterCutCoeff;
            return Math.Abs(y - TruePlasticAfterCutCoeff) < 0.0001;
        }

        /// <summary>
        /// Stored order value behind FiberPrintOrder; it has no Min or Max, so any enum value given
        /// is kept.
        /// </summary>
        [JsonIgnore]
        public FiberPrintOrder TrueFiberPrintOrder { get; private set; }

        [JsonProperty]
        public FiberPrintOrder? FiberPrintOrder
        {
            get => TrueFiberPrintOrder;
            set
            {
                // The early return compares the stored enum with the nullable input. A null input
                // never matches, so assigning null always stores the default and raises an event,
                // even when the default is already stored.
                if (TrueFiberPrintOrder == value) return;
                // Null is the only input that is replaced here; there is no range check for the
                // enum.
                TrueFiberPrintOrder = value ?? SF.Default.FiberPrintOrder;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Builds a copy by reading each nullable property of another memento and assigning it
        /// through this class's setters, so the copied values are normalized again against
        /// SF.Default. No handler can be attached yet, so the notifications raised during
        /// construction reach no one.
        /// </summary>
        public FiberPrintingSettingsMemento(IFiberPrintingSettingsMemento memento)
        {
            // The order of these assignments does not change the result, because each check reads
            // only the stored value of its own setting.
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
            DoZHopAfterCut = memento.DoZHopAfterCut;
            PlasticAfterCutCoeff = memento.PlasticAfterCutCoeff;
            MaxArcSegmentLength = memento.MaxArcSegmentLength;
            MinRadius = memento.MinRadius;
            StartLength = memento.StartLength;
            SlowLength = memento.SlowLength;
            TensionLength = memento.TensionLength;
            FinishMaxSpeed = memento.FinishMaxSpeed;
            FinishMinSpeed = memento.FinishMinSpeed;
            FinishMinLimitSpeed = memento.FinishMinLimitSpeed;
            NormalMaxSpeed = memento.NormalMaxSpeed;
            NormalMinSpeed = memento.NormalMinSpeed;
            NormalMinLimitSpeed = memento.NormalMinLimitSpeed;
            StartMaxSpeed = memento.StartMaxSpeed;
            StartMinSpeed = memento.StartMinSpeed;
            StartMinLimitSpeed = memento.StartMinLimitSpeed;
            FiberPrintOrder = memento.FiberPrintOrder;
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing and matches JSON property names
        /// to the parameter names. A key that is missing from the JSON arrives as null, so that
        /// setting takes its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public FiberPrintingSettingsMemento
        (
            double? extrusionMultiplierP,
            bool? doZHopAfterCut,
            int? startMaxSpeed,
            int? startMinSpeed,
            int? startMinLimitSpeed,
            int? normalMaxSpeed,
            int? normalMinSpeed,
            int? normalMinLimitSpeed,
            int? finishMaxSpeed,
            int? finishMinSpeed,
            int? finishMinLimitSpeed,
            double? minRadius,
            double? maxArcSegmentLength,
            double? startLength,
            double? slowLength,
            double? tensionLength,
            double? plasticAfterCutCoeff,
            FiberPrintOrder? fiberPrintOrder
        )
        {
            // Routing the constructor arguments through the setters means that out-of-range values
            // in a saved file are replaced by defaults on load instead of being kept.
            ExtrusionMultiplierP = extrusionMultiplierP;
            DoZHopAfterCut = doZHopAfterCut;
            PlasticAfterCutCoeff = plasticAfterCutCoeff;
            MaxArcSegmentLength = maxArcSegmentLength;
            MinRadius = minRadius;
            StartLength = startLength;
            SlowLength = slowLength;
            TensionLength = tensionLength;
            FinishMaxSpeed = finishMaxSpeed;
            FinishMinSpeed = finishMinSpeed;
            FinishMinLimitSpeed = finishMinLimitSpeed;
            NormalMaxSpeed = normalMaxSpeed;
            NormalMinSpeed = normalMinSpeed;
            NormalMinLimitSpeed = normalMinLimitSpeed;
            StartMaxSpeed = startMaxSpeed;
            StartMinSpeed = startMinSpeed;
            StartMinLimitSpeed = startMinLimitSpeed;
            FiberPrintOrder = fiberPrintOrder;
        }

        /// <summary>
        /// Leaves every stored value at its type's default (zero or false) without going through
        /// the checks, so those values have not been checked against the SF.Default ranges.
        /// </summary>
        public FiberPrintingSettingsMemento() { }

        /// <summary>
        /// Raised once for each accepted change; assignments judged unchanged raise nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, so the event names the public
        /// nullable property, for example StartMaxSpeed, and not its "True" counterpart.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string property = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));

        /// <summary>
        /// Resets every setting by assigning its SF.Default value through the normal setters. The
        /// default is still range-checked, and only settings whose stored value differed raise
        /// PropertyChanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Each default converts implicitly to the nullable property type, so the same
            // IsUnchanged check runs as for any other assignment.
            ExtrusionMultiplierP = SF.Default.ExtrusionMultiplierP;
            MaxArcSegmentLength = SF.Default.MaxArcSegmentLength;
            MinRadius = SF.Default.MinRadius;
            StartMinLimitSpeed = SF.Default.StartMinLimitSpeed;
            TensionLength = SF.Default.TensionLength;
            SlowLength = SF.Default.SlowLength;
            NormalMinLimitSpeed = SF.Default.NormalMinLimitSpeed;
            NormalMaxSpeed = SF.Default.NormalMaxSpeed;
            FiberPrintOrder = SF.Default.FiberPrintOrder;
            NormalMinSpeed = SF.Default.NormalMinSpeed;
            FinishMinLimitSpeed = SF.Default.FinishMinLimitSpeed;
            StartLength = SF.Default.StartLength;
            DoZHopAfterCut = SF.Default.DoZHopAfterCut;
            StartMaxSpeed = SF.Default.StartMaxSpeed;
            FinishMaxSpeed = SF.Default.FinishMaxSpeed;
            StartMinSpeed = SF.Default.StartMinSpeed;
            FinishMinSpeed = SF.Default.FinishMinSpeed;
            PlasticAfterCutCoeff = SF.Default.PlasticAfterCutCoeff;
        }

        /// <summary>
        /// Compares every stored value: integers, the bool and the enum exactly,
        /// ExtrusionMultiplierP with double.Equals, and the six other doubles within 0.0001. It
        /// assumes other is not null; the public override checks for null before calling it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(FiberPrintingSettingsMemento other) =>
            TrueExtrusionMultiplierP.Equals(other.TrueExtrusionMultiplierP) &&
            TrueDoZHopAfterCut == other.TrueDoZHopAfterCut &&
            TrueStartMaxSpeed == other.TrueStartMaxSpeed &&
            TrueStartMinSpeed == other.TrueStartMinSpeed &&
            TrueStartMinLimitSpeed == other.TrueStartMinLimitSpeed &&
            TrueNormalMaxSpeed == other.TrueNormalMaxSpeed &&
            TrueNormalMinSpeed == other.TrueNormalMinSpeed &&
            TrueNormalMinLimitSpeed == other.TrueNormalMinLimitSpeed &&
            TrueFinishMaxSpeed == other.TrueFinishMaxSpeed &&
            TrueFinishMinSpeed == other.TrueFinishMinSpeed &&
            TrueFinishMinLimitSpeed == other.TrueFinishMinLimitSpeed &&
            Math.Abs(TrueMinRadius - other.TrueMinRadius) < 0.0001 &&
            Math.Abs(TruePlasticAfterCutCoeff - other.TruePlasticAfterCutCoeff) < 0.0001 &&
            Math.Abs(TrueSlowLength - other.TrueSlowLength) < 0.0001 &&
            Math.Abs(TrueTensionLength - other.TrueTensionLength) < 0.0001 &&
            Math.Abs(TrueMaxArcSegmentLength - other.TrueMaxArcSegmentLength) < 0.0001 &&
            Math.Abs(TrueStartLength - other.TrueStartLength) < 0.0001 &&
            TrueFiberPrintOrder == other.TrueFiberPrintOrder;

        /// <summary>
        /// Object-level equality that screens out null, the same instance and other runtime types
        /// before running the field-by-field comparison.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a plain FiberPrintingSettingsMemento, even when all the values match.
            if (obj.GetType() != GetType()) return false;
            // The cast cannot fail here, because the type check above has already matched.
            return Equals((FiberPrintingSettingsMemento)obj);
        }
    }
}
