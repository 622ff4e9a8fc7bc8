/*
 * Holds seven infill-solid settings. Each one is a nullable public property backed by a
 * non-nullable "True" value, so JSON and other callers can pass null while the stored value is
 * always concrete. Every setter runs a matching Validate method, which turns null or out-of-range
 * input into the default from SInfillPS.Default. The setter then skips the write when the result
 * matches the current value within a tolerance. Only real changes raise PropertyChanged, named
 * after the public property. Equality compares the stored values, not the nullable wrappers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Settings.ValidValues;

namespace Settings.Memento
{
    /// <summary>
    /// The nullable properties are the serialized and interface-facing form. The True properties
    /// are what consumers should read when they need a plain value.
    /// </summary>
    public class InfillPlasticSolidSettingsMemento : IInfillPlasticSolidSettingsMemento, System.ComponentModel.INotifyPropertyChanged
    {
        public InfillPlasticSolidSettingsMemento()
        {
        }

        /// <summary>
        /// Each assignment goes through this object's setter, so a null or out-of-range value from
        /// another implementation of the interface is replaced by its default rather than copied as
        /// is.
        /// </summary>
        public InfillPlasticSolidSettingsMemento(IInfillPlasticSolidSettingsMemento memento)
        {
            EWCoeff = memento.EWCoeff;
            AngleStep = memento.AngleStep;
            DoThinSolidOnEdges = memento.DoThinSolidOnEdges;
            StartingAngle = memento.StartingAngle;
            Speed = memento.Speed;
            ExtendIntoPerimeter = memento.ExtendIntoPerimeter;
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
        }

        /// <summary>
        /// Json.NET calls this constructor. A setting absent from the JSON arrives as null and,
        /// through the setters, ends up as its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public InfillPlasticSolidSettingsMemento(double? ewCoeff,
         double? extendxtrusionMultiplierP,
         int? speed,
         double? extendIntoPerimeter,
         double? startingAngle,
         double? angleStep,
         bool? doThinSolidOnEdges)
        {
            EWCoeff = ewCoeff;
            ExtendIntoPerimeter = extendIntoPerimeter;
            DoThinSolidOnEdges = doThinSolidOnEdges;
            ExtrusionMultiplierP = extendxtrusionMultiplierP;
            Speed = speed;
            AngleStep = angleStep;
            StartingAngle = startingAngle;
        }

        /// <summary>
        /// The stored value is left out of JSON, so only the nullable EWCoeff is written. That
        /// keeps a single serialized name per setting.
        /// </summary>
        [JsonIgnore]
        public double TrueEWCoeff { get; private set; }
        [JsonProperty]
        public double? EWCoeff
        {
            // Wraps the stored double, so reading this property never yields null even after null
            // was assigned.
            get { return TrueEWCoeff; }
            set
            {
                // A true result means the cleaned value already equals the stored one, so the
                // setter leaves without writing or notifying.
                if (ValidateEWCoeff(value, out var x))
                    return;

                TrueEWCoeff = x;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A value outside the Min–Max range is not clamped to the nearest bound; it is reset to
        /// the default. An input above the maximum gives the default, not the maximum. Null also
        /// gives the default.
        /// </summary>
        private bool ValidateEWCoeff(double? x, out double y)
        {
            y = x ?? SInfillPS.Default.EWCoeff;
            if (y > SInfillPS.Default.EWCoeffMax) y = SInfillPS.Default.EWCoeff;

            if (y < SInfillPS.Default.EWCoeffMin) y = SInfillPS.Default.EWCoeff;

            // Changes smaller than the tolerance are dropped silently. If the stored value is 1.0,
            // assigning 1.00005 returns true here and 1.0 is kept.
            return Math.Abs(TrueEWCoeff - y) < 0.0001;
        }

        public double TrueExtrusionMultiplierP
        {
            get;
            private set;
        }
        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get { return TrueExtrusionMultiplierP; }
            set
            {
                if (ValidateExtrusionMultiplierP(value, out var x))
                    return;

                TrueExtrusionMultiplierP = x;
                OnPropertyChanged();
            }
        }

        private bool ValidateExtrusionMultiplierP(double? x, out double y)
        {
            y = x ?? SInfillPS.Default.ExtrusionMultiplierP;
            if (y > SInfillPS.Default.ExtrusionMultiplierPMax) y = SInfillPS.Default.ExtrusionMultiplierP;

            if (y < SInfillPS.Default.ExtrusionMultiplierPMin) y = SInfillPS.Default.ExtrusionMultiplierP;

            // Same rule as EWCoeff: null or out-of-range gives the default, and a difference under
            // 0.0001 counts as no change.
            return Math.Abs(TrueExtrusionMultiplierP - y) < 0.0001;
        }

        [JsonIgnore]
        public int TrueSpeed
        {
            get;
            private set;
        }
        [JsonProperty]
        public int? Speed
        {
            get { return TrueSpeed; }
            set
            {
                if (ValidateSpeed(value, out var x))
                    return;

                TrueSpeed = x;
                OnPropertyChanged();
            }
        }

        private bool ValidateSpeed(int? x, out int y)
        {
            y = x ?? SInfillPS.Default.Speed;
            if (y > SInfillPS.Default.SpeedMax) y = SInfillPS.Default.Speed;

            if (y < SInfillPS.Default.SpeedMin) y = SInfillPS.Default.Speed;

            // Integers compare exactly, so any different in-range speed is stored and notified.
            return TrueSpeed == y;
        }

        [JsonIgnore]
        public double TrueExtendIntoPerimeter { get; private set; }
        [JsonProperty]
        public double? ExtendIntoPerimeter
        {
            get { return TrueExtendIntoPerimeter; }
            set
            {
                if (ValidateExtendIntoPerimeter(value, out var x))
                    return;

                TrueExtendIntoPerimeter = x;
                OnPropertyChanged();
            }
        }

        private bool ValidateExtendIntoPerimeter(double? x, out double y)
        {
            y = x ?? SInfillPS.Default.ExtendIntoPerimeter;
            if (y > SInfillPS.Default.ExtendIntoPerimeterMax) y = SInfillPS.Default.ExtendIntoPerimeter;

            if (y < SInfillPS.Default.ExtendIntoPerimeterMin) y = SInfillPS.Default.ExtendIntoPerimeter;

            // Zero-like starting state matters: on a new object every True value is 0, so
            // assigning a cleaned value that is also 0 raises no event.
            return Math.Abs(TrueExtendIntoPerimeter - y) < 0.0001;
        }
        [JsonIgnore]
        public double TrueStartingAngle { get; private set; }
        [JsonProperty]
        public double? StartingAngle
        {
            get { return TrueStartingAngle; }
            set
            {
                if (ValidateStartingAngle(value, out var x))
                    return;

                TrueStartingAngle = x;
                OnPropertyChanged();
            }
        }

        private bool ValidateStartingAngle(double? x, out double y)
        {
            y = x ?? SInfillPS.Default.StartingAngle;
            if (y > SInfillPS.Default.StartingAngleMax) y = SInfillPS.Default.StartingAngle;

            if (y < SInfillPS.Default.StartingAngleMin) y = SInfillPS.Default.StartingAngle;

            // The angle settings use a looser tolerance of 0.001. Assigning 45.0005 over a stored
            // 45 is ignored.
            return Math.Abs(TrueStartingAngle - y) < 0.001;
        }

        [JsonIgnore]
        public double TrueAngleStep { get; private set; }
        [JsonProperty]
        public double? AngleStep
        {
            get { return TrueAngleStep; }
            set
            {
                if (ValidateAngleStep(value, out var x))
                    return;
                TrueAngleStep = x;
                OnPropertyChanged();
            }
        }

        private bool ValidateAngleStep(double? x, out double y)
        {
            y = x ?? SInfillPS.Default.AngleStep;
            if (y > SInfillPS.Default.AngleStepMax) y = SInfillPS.Default.AngleStep;

            if (y < SInfillPS.Default.AngleStepMin) y = SInfillPS.Default.AngleStep;

            // As with the starting angle, an out-of-range step falls back to the default rather
            // than to the closest limit.
            return Math.Abs(TrueAngleStep - y) < 0.001;
        }

        [JsonIgnore]
        public bool TrueDoThinSolidOnEdges { get; private set; }
        [JsonProperty]
        public bool? DoThinSolidOnEdges
        {
            get { return TrueDoThinSolidOnEdges; }
            set
            {
                if (ValidateDoThinSolidOnEdges(value, out var x))
                    return;

                TrueDoThinSolidOnEdges = x;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A bool has no range to check, so only null is replaced by the default.
        /// </summary>
        private bool ValidateDoThinSolidOnEdges(bool? x, out bool y)
        {
            y = x ?? SInfillPS.Default.DoThinSolidOnEdges;
            return TrueDoThinSolidOnEdges == y;
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, so an EWCoeff change is reported as
        /// "EWCoeff", not "TrueEWCoeff".
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string x = null)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null reference.
            var y = PropertyChanged;

            if (y == null) return;

            y(this, new System.ComponentModel.PropertyChangedEventArgs(x));
        }

        /// <summary>
        /// Each assignment runs through its setter, so only settings not already at their defaults
        /// raise PropertyChanged, in the order listed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            EWCoeff = SInfillPS.Default.EWCoeff;
            AngleStep = SInfillPS.Default.AngleStep;
            ExtendIntoPerimeter = SInfillPS.Default.ExtendIntoPerimeter;
            DoThinSolidOnEdges = SInfillPS.Default.DoThinSolidOnEdges;
            ExtrusionMultiplierP = SInfillPS.Default.ExtrusionMultiplierP;
            Speed = SInfillPS.Default.Speed;
            StartingAngle = SInfillPS.Default.StartingAngle;
        }

        [ExcludeFromCodeCoverage]
        protected bool Equals(InfillPlasticSolidSettingsMemento other)
        {
            // This uses exact double equality, not the setter tolerances. Two instances whose
            // stored angles differ by 0.0005 are unequal, even though assigning one value over the
            // other would be ignored.
            return TrueEWCoeff.Equals(other.TrueEWCoeff) && TrueExtendIntoPerimeter.Equals(other.TrueExtendIntoPerimeter)
                                                         && TrueSpeed == other.TrueSpeed &&
                                                         TrueStartingAngle.Equals(other.TrueStartingAngle) &&
                                                         TrueAngleStep.Equals(other.TrueAngleStep) &&
                                                         TrueDoThinSolidOnEdges == other.TrueDoThinSolidOnEdges &&
                                                         TrueExtrusionMultiplierP.Equals(other.TrueExtrusionMultiplierP);
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Comparing exact runtime types means an instance of a derived class never equals an
            // instance of this class, even with identical values.
            if (obj.GetType() != GetType())
                return false;

            return Equals((InfillPlasticSolidSettingsMemento) obj);
        }
    }
}
