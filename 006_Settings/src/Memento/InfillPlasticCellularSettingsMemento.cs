/*
 * Stores six infill settings (extrusion width coefficient, extrusion multiplier, speed, infill
 * type, starting angle and angle step) as a memento that can be serialized to JSON and that raises
 * change notifications. Each setting has a private field, a non-nullable True* accessor with a
 * private setter, and a nullable public property that Json.NET reads and writes. Every public
 * setter resolves its input before storing it and raises PropertyChanged only when the stored
 * value actually changes. The constructors and SetDefault all assign through these public setters,
 * so they apply the same resolution rules.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Settings.Entities.Infill;
using static Settings.ValidValues.SInfillPC;
using System.Diagnostics.CodeAnalysis;
using Aura.Models.Enums;

namespace Settings.Memento
{
    /// <summary>
    /// The public nullable properties accept null, but their getters never return null because they
    /// read the non-nullable True* values.
    /// </summary>
    public class InfillPlasticCellularSettingsMemento : IInfillPlasticCellularSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at 0, like the other numeric fields, until a constructor or setter assigns it.
        /// </summary>
        private double _ewCoeff;
        [JsonIgnore]
        public double TrueEWCoeff
        {
            get
            {
                return _ewCoeff;
            }
            private set
            {
                _ewCoeff = value;
            }
        }

        [JsonProperty]
        public double? EWCoeff
        {
            get
            {
                return TrueEWCoeff;
            }
            set
            {
                // The value is stored and the notification raised only when the resolved value
                // differs from the stored one by more than the tolerance.
                if (!IsUnchangedEWCoeff(value, out var finalValue))
                {
                    TrueEWCoeff = finalValue;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Resolves an incoming value: null becomes Default.EWCoeff. A value outside [EWCoeffMin,
        /// EWCoeffMax] also becomes the default, not the nearer bound, so a value just above the
        /// maximum falls back to Default.EWCoeff.
        /// </summary>
        private bool IsUnchangedEWCoeff(double? value, out double finalValue)
        {
            finalValue = value ?? Default.EWCoeff;
            if (finalValue < Default.EWCoeffMin)
            {
                finalValue = Default.EWCoeff;
            }
            else if (finalValue > Default.EWCoeffMax)
            {
                finalValue = Default.EWCoeff;
            }

            // With a tolerance of 0.0001, a stored 1.0 and an incoming 1.00005 differ by 0.00005
            // and count as unchanged, so 1.0 stays and no event fires.
            return Math.Abs(TrueEWCoeff - finalValue) < 0.0001;
        }

        private double _extrusionMultiplierP;
        public double TrueExtrusionMultiplierP
        {
            get
            {
                return _extrusionMultiplierP;
            }
            private set
            {
                _extrusionMultiplierP = value;
            }
        }

        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get
            {
                return TrueExtrusionMultiplierP;
            }
            set
            {
                if (!IsUnchangedExtrusionMultiplierP(value, out var finalValue))
                {
                    TrueExtrusionMultiplierP = finalValue;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Resolves the extrusion multiplier in the same way: null or out-of-range input becomes
        /// Default.ExtrusionMultiplierP, and the result is compared with a 0.0001 tolerance.
        /// </summary>
        private bool IsUnchangedExtrusionMultiplierP(double? value, out double finalValue)
        {
            finalValue = value ?? Default.ExtrusionMultiplierP;
            if (finalValue < Default.ExtrusionMultiplierPMin)
            {
                finalValue = Default.ExtrusionMultiplierP;
            }
            else if (finalValue > Default.ExtrusionMultiplierPMax)
            {
                finalValue = Default.ExtrusionMultiplierP;
            }

            return Math.Abs(TrueExtrusionMultiplierP - finalValue) < 0.0001;
        }

        private int _speed;
        [JsonIgnore]
        public int TrueSpeed
        {
            get
            {
                return _speed;
            }
            private set
            {
                _speed = value;
            }
        }

        [JsonProperty]
        public int? Speed
        {
            get
            {
                return TrueSpeed;
            }
            set
            {
                if (!IsUnchangedSpeed(value, out var finalValue))
                {
                    TrueSpeed = finalValue;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Null or out-of-range speeds become Default.Speed.
        /// </summary>
        private bool IsUnchangedSpeed(int? value, out int finalValue)
        {
            finalValue = value ?? Default.Speed;
            if (finalValue < Default.SpeedMin)
            {
                finalValue = Default.Speed;
            }
            else if (finalValue > Default.SpeedMax)
            {
                finalValue = Default.Speed;
            }

            // Both values are ints, so a difference below 0.0001 means exact equality.
            return Math.Abs(TrueSpeed - finalValue) < 0.0001;
        }

        private InfillType _infillCType;
        [JsonIgnore]
        public InfillType TrueInfillCType
        {
            get
            {
                return _infillCType;
            }
            private set
            {
                _infillCType = value;
            }
        }

        [JsonProperty]
        public InfillType? InfillCType
        {
            get
            {
                return TrueInfillCType;
            }
            set
            {
                // There is no range check for the infill type; only null is replaced, by
                // Default.InfillCType.
                if (TrueInfillCType != value)
                {
                    TrueInfillCType = value ?? Default.InfillCType;
                    NotifyPropertyChanged();
                }
            }
        }

        private double _startingAngle;
        [JsonIgnore]
        public double TrueStartingAngle
        {
            get
            {
                return _startingAngle;
            }
            private set
            {
                _startingAngle = value;
            }
        }

        [JsonProperty]
        public double? StartingAngle
        {
            get
            {
                return TrueStartingAngle;
            }
            set
            {
                if (!IsUnchangedStartingAngle(value, out var finalValue))
                {
                    TrueStartingAngle = finalValue;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Resolves the starting angle: null or a value outside [StartingAngleMin,
        /// StartingAngleMax] becomes Default.StartingAngle, with the same 0.0001 tolerance.
        /// </summary>
        private bool IsUnchangedStartingAngle(double? value, out double finalValue)
        {
            finalValue = value ?? Default.StartingAngle;
            if (finalValue < Default.StartingAngleMin)
            {
                finalValue = Default.StartingAngle;
            }
            else if (finalValue > Default.StartingAngleMax)
            {
                finalValue = Default.StartingAngle;
            }

            return Math.Abs(TrueStartingAngle - finalValue) < 0.0001;
        }

        private double _angleStep;
        [JsonIgnore]
        public double TrueAngleStep
        {
            get
            {
                return _angleStep;
            }
            private set
            {
                _angleStep = value;
            }
        }

        [JsonProperty]
        public double? AngleStep
        {
            get
            {
                return TrueAngleStep;
            }
            set
            {
                if (!IsUnchangedAngleStep(value, out var finalValue))
                {
                    TrueAngleStep = finalValue;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Resolves the angle step: null or a value outside [AngleStepMin, AngleStepMax] becomes
        /// Default.AngleStep, with the same 0.0001 tolerance.
        /// </summary>
        private bool IsUnchangedAngleStep(double? value, out double finalValue)
        {
            finalValue = value ?? Default.AngleStep;
            if (finalValue < Default.AngleStepMin)
            {
                finalValue = Default.AngleStep;
            }
            else if (finalValue > Default.AngleStepMax)
            {
                finalValue = Default.AngleStep;
            }

            return Math.Abs(TrueAngleStep - finalValue) < 0.0001;
        }

        [ExcludeFromCodeCoverage]
        public InfillPlasticCellularSettingsMemento()
        {
        }

        /// <summary>
        /// Copies through the public setters, so every value from the source memento is resolved
        /// again against this type's defaults and ranges.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfillPlasticCellularSettingsMemento(IInfillPlasticCellularSettingsMemento memento)
        {
            EWCoeff = memento.EWCoeff;
            Speed = memento.Speed;
            InfillCType = memento.InfillCType;
            StartingAngle = memento.StartingAngle;
            AngleStep = memento.AngleStep;
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
        }

        /// <summary>
        /// Json.NET matches these parameters to JSON property names. A property missing from the
        /// JSON arrives as null and resolves to its default, and an out-of-range value resolves to
        /// its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public InfillPlasticCellularSettingsMemento(double? ewCoeff, double? extrusionMultiplierP, int? speed, InfillType? infillCType, double? startingAngle, double? angleStep)
        {
            EWCoeff = ewCoeff;
            Speed = speed;
            InfillCType = infillCType;
            StartingAngle = startingAngle;
            AngleStep = angleStep;
            ExtrusionMultiplierP = extrusionMultiplierP;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the name of the calling property, such as "EWCoeff", not the
        /// True* name. The handler is copied to a local first so the null check and the call use
        /// the same delegate.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each assignment goes through its setter, so only the settings not already at their
        /// default raise PropertyChanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            EWCoeff = Default.EWCoeff;
            Speed = Default.Speed;
            InfillCType = Default.InfillCType;
            StartingAngle = Default.StartingAngle;
            AngleStep = Default.AngleStep;
            ExtrusionMultiplierP = Default.ExtrusionMultiplierP;
        }

        [ExcludeFromCodeCoverage]
        protected bool Equals(InfillPlasticCellularSettingsMemento other)
        {
            // Compares the stored True* values exactly, without the 0.0001 tolerance the setters
            // use, so values 0.00005 apart are unequal here even though a setter would treat them
            // as unchanged.
            return TrueEWCoeff.Equals(other.TrueEWCoeff) && TrueSpeed == other.TrueSpeed && TrueInfillCType == other.TrueInfillCType && TrueStartingAngle.Equals(other.TrueStartingAngle) && TrueAngleStep.Equals(other.TrueAngleStep) && TrueExtrusionMultiplierP.Equals(other.TrueExtrusionMultiplierP);
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the same runtime type, so an instance of a derived type never equals an
            // instance of this type.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((InfillPlasticCellularSettingsMemento)obj);
        }
    }
}
