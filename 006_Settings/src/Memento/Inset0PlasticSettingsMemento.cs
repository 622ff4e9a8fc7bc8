/*
 * Stores five plastic inset settings, each in a private field exposed twice: a non-nullable True
 * property for reading and a nullable property that callers and JSON write through. Each nullable
 * setter calls a matching IsSame check. That check replaces null or out-of-range input with the
 * SInset0.Default value, and the setter then stores the result and raises PropertyChanged only
 * when it differs from what is already held. The constructors and SetDefault all assign through
 * those setters, so every path gets the same fallback to defaults.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Settings.Entities.Inset;
using Settings.ValidValues;

namespace Settings.Memento
{
    public class Inset0PlasticSettingsMemento : IInset0PlasticSettingsMemento, INotifyPropertyChanged
    {
        private double _ewCoeff;

        /// <summary>
        /// Kept out of JSON so only the nullable EWCoeff is written, and reading it back goes
        /// through the setter's range check.
        /// </summary>
        [JsonIgnore]
        public double TrueEWCoeff
        {
            get => _ewCoeff;
            private set => _ewCoeff = value;
        }
        
        [JsonProperty]
        public double? EWCoeff
        {
            // Never yields null, because the stored double converts implicitly to double?, so
            // serialized output always carries a concrete number.
            get => TrueEWCoeff;
            set
            {
                // For example, if the stored coefficient is 1.0 and an in-range 1.00005 is
                // assigned, the gap is under 0.0001, so nothing is stored and no event fires.
                if (IsSameEWCoeff(value, out var trueValue))
                {
                    return;
                }

                TrueEWCoeff = trueValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameEWCoeff(double? x, out double y)
        {
            // Null falls back to the default, and a value outside the inclusive Min..Max bounds is
            // replaced by the default rather than clamped, so a value just above Max becomes the
            // default, not Max.
            y = x ?? SInset0.Default.EWCoeff;
            if (y < SInset0.Default.EWCoeffMin || y > SInset0.Default.EWCoeffMax)
            {
                y = SInset0.Default.EWCoeff;
            }

            // The result only reports whether the normalized value matches the current one within
            // 0.0001; y is set either way so the caller can store it.
            return Math.Abs(TrueEWCoeff - y) < 0.0001;
        }

        private double _extrusionMultiplierP;
        public double TrueExtrusionMultiplierP
        {
            get => _extrusionMultiplierP;
            private set => _extrusionMultiplierP = value;
        }
        
        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get => TrueExtrusionMultiplierP;
            set
            {
                if (IsSameExtrusionMultiplierP(value, out var trueValue))
                {
                    return;
                }

                TrueExtrusionMultiplierP = trueValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameExtrusionMultiplierP(double? x, out double y)
        {
            y = x ?? SInset0.Default.ExtrusionMultiplierP;
            if (y < SInset0.Default.ExtrusionMultiplierPMin || y > SInset0.Default.ExtrusionMultiplierPMax)
            {
                y = SInset0.Default.ExtrusionMultiplierP;
            }

            return Math.Abs(TrueExtrusionMultiplierP - y) < 0.0001;
        }

        private int _speed;
        
        [JsonIgnore]
        public int TrueSpeed
        {
            get => _speed;
            private set => _speed = value;
        }

        [JsonProperty]
        public int? Speed
        {
            get => TrueSpeed;
            set
            {
                if (IsSameSpeed(value, out var trueValue))
                {
                    return;
                }
                
                TrueSpeed = trueValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameSpeed(int? x, out int y)
        {
            y = x ?? SInset0.Default.Speed;
            if (y < SInset0.Default.SpeedMin || y > SInset0.Default.SpeedMax)
            {
                y = SInset0.Default.Speed;
            }

            // Speed is an integer, so this comparison is exact instead of using the 0.0001
            // tolerance of the double settings.
            return TrueSpeed == y;
        }

        private double _outerContourExpansion;
        
        [JsonIgnore]
        public double TrueOuterContourExpansion
        {
            get => _outerContourExpansion;
            private set => _outerContourExpansion = value;
        }

        [JsonProperty]
        public double? OuterContourExpansion
        {
            get => TrueOuterContourExpansion;
            set
            {
                if (IsSameOuterContourExpansion(value, out var trueValue))
                {
                    return;
                }

                TrueOuterContourExpansion = trueValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameOuterContourExpansion(double? x, out double y)
        {
            y = x ?? SInset0.Default.OuterContourExpansion;
            if (y < SInset0.Default.OuterContourExpansionMin || y > SInset0.Default.OuterContourExpansionMax)
            {
                y = SInset0.Default.OuterContourExpansion;
            }

            return Math.Abs(TrueOuterContourExpansion - y) < 0.0001;
        }

        private double _holesExpansion;
        
        [JsonIgnore]
        public double TrueHolesExpansion
        {
            get => _holesExpansion;
            private set => _holesExpansion = value;
        }

        [JsonProperty]
        public double? HolesExpansion
        {
            get => TrueHolesExpansion;
            set
            {
                if (IsSameHolesExpansion(value, out var trueValue))
                {
                    return;
                }

                TrueHolesExpansion = trueValue;
                OnPropertyChanged();
            }
        }

        private bool IsSameHolesExpansion(double? x, out double y)
        {
            y = x ?? SInset0.Default.HolesExpansion;
            if (y < SInset0.Default.HolesExpansionMin || y > SInset0.Default.HolesExpansionMax)
            {
                y = SInset0.Default.HolesExpansion;
            }

            return Math.Abs(TrueHolesExpansion - y) < 0.0001;
        }

        [ExcludeFromCodeCoverage]
        public Inset0PlasticSettingsMemento(IInset0PlasticSettingsMemento memento)
        {
            // Assigning through the setters turns null or out-of-range source values into
            // defaults; no listener can be attached yet, so the raised events reach nobody.
            EWCoeff = memento.EWCoeff;
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
            HolesExpansion = memento.HolesExpansion;
            OuterContourExpansion = memento.OuterContourExpansion;
            Speed = memento.Speed;
        }
        
        [ExcludeFromCodeCoverage]
        public Inset0PlasticSettingsMemento()
        {
        }
        
        /// <summary>
        /// Newtonsoft.Json matches these parameters by name to the JSON properties, and a missing
        /// property arrives as null and therefore becomes the default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public Inset0PlasticSettingsMemento(
            double? ewCoeff, 
            double? extrusionMultiplierP, 
            int? speed, 
            double? outerContourExpansion, 
            double? holesExpansion)
        {
            EWCoeff = ewCoeff;
            Speed = speed;
            OuterContourExpansion = outerContourExpansion;
            HolesExpansion = holesExpansion;
            ExtrusionMultiplierP = extrusionMultiplierP;
        }

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Defaults go through the same setters, so listeners are notified only for settings
            // that actually change.
            EWCoeff = SInset0.Default.EWCoeff;
            ExtrusionMultiplierP = SInset0.Default.ExtrusionMultiplierP;
            OuterContourExpansion = SInset0.Default.OuterContourExpansion;
            HolesExpansion = SInset0.Default.HolesExpansion;
            Speed = SInset0.Default.Speed;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The local copy guards against the last subscriber detaching between the null check
            // and the call.
            var handler = PropertyChanged;
            if (handler is null)
            {
                return;
            }

            // CallerMemberName fills propertyName with the nullable property's name, such as
            // EWCoeff, not the True property's name.
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
        
        [ExcludeFromCodeCoverage]
        protected bool Equals(Inset0PlasticSettingsMemento other)
        {
            // EWCoeff and Speed compare exactly, while the other three doubles allow a 0.0001
            // difference; for example, hole expansions of 0.2 and 0.20005 count as equal.
            return TrueEWCoeff.Equals(other.TrueEWCoeff) && TrueSpeed == other.TrueSpeed &&
                   Math.Abs(TrueHolesExpansion - other.TrueHolesExpansion) < 0.0001 &&
                   Math.Abs(TrueOuterContourExpansion - other.TrueOuterContourExpansion) < 0.0001 &&
                   Math.Abs(TrueExtrusionMultiplierP - other.TrueExtrusionMultiplierP) < 0.0001;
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

            // An exact runtime type is required, so a derived instance never equals a base
            // instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Inset0PlasticSettingsMemento) obj);
        }
    }
}
