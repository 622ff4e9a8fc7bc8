/*
 * Holds three validated print settings (an EW coefficient, an extrusion multiplier and a speed)
 * and reports changes through INotifyPropertyChanged. Each nullable public property funnels its
 * input through a matching helper that replaces null or out-of-range values with the
 * SInsetP.Default value. The setter writes the field and raises PropertyChanged only when the
 * result differs from the stored value. The copy constructor, the JSON constructor and SetDefault
 * all assign through these setters, so every value they supply is checked the same way.
 */
using System;
using System.ComponentModel;
using Settings.ValidValues;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Settings.Memento
{
    public class InsetXPlasticSettingsMemento: IInsetXPlasticSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing value; the True* accessors expose it as a non-nullable value.
        /// </summary>
        private double _EWCoeff;
        [JsonIgnore]
        public double TrueEWCoeff => _EWCoeff;
        [JsonProperty]
        public double? EWCoeff
        {
            get { return _EWCoeff; }
            set
            {
                // The helper returns true when the normalised value already matches the stored
                // one, so the setter returns without writing and raises no event.
                if (SetIfValidEWCoeff(value, out double outValue)) return;
                _EWCoeff = outValue;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Out-of-range input is reset to the default, not clamped to the nearest limit. For
        /// example, with EWCoeffMax at 2, assigning 5 stores SInsetP.Default.EWCoeff rather than 2.
        /// </summary>
        private bool SetIfValidEWCoeff(double? x, out double y)
        {
            bool res;
            y = x ?? SInsetP.Default.EWCoeff;
            if (y < SInsetP.Default.EWCoeffMin) y = SInsetP.Default.EWCoeff;
            else if (y > SInsetP.Default.EWCoeffMax) y = SInsetP.Default.EWCoeff;
            // Compares against the current field within 0.0001, which absorbs floating-point
            // noise.
            res = Math.Abs(_EWCoeff - y) < 0.0001;
            return res;
        }

        private double _ExtrusionMultiplierP;
        public double TrueExtrusionMultiplierP
        {
            get { return _ExtrusionMultiplierP; }
            private set { _ExtrusionMultiplierP = value; }
        }

        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get { return TrueExtrusionMultiplierP; }
            set
            {
                if (SetIfValidExtrusionMultiplierP(value, out double outValue)) return;
                TrueExtrusionMultiplierP = outValue;
                OnPropertyChanged();
            }
        }

        private bool SetIfValidExtrusionMultiplierP(double? x, out double y)
        {
            bool res;
            y = x ?? SInsetP.Default.ExtrusionMultiplierP;
            if (y < SInsetP.Default.ExtrusionMultiplierPMin) y = SInsetP.Default.ExtrusionMultiplierP;
            else if (y > SInsetP.Default.ExtrusionMultiplierPMax) y = SInsetP.Default.ExtrusionMultiplierP;
            res = Math.Abs(TrueExtrusionMultiplierP - y) < 0.0001;
            return res;
        }

        private int _Speed;
        [JsonIgnore]
        public int TrueSpeed => _Speed;

        [JsonProperty]
        public int? Speed
        {
            get { return _Speed; }
            set
            {
                if (SetIfValidSpeed(value, out int outValue)) return;
                _Speed = outValue;
                OnPropertyChanged();
            }
        }

        private bool SetIfValidSpeed(int? x, out int y)
        {
            bool res;
            y = x ?? SInsetP.Default.Speed;
            if (y < SInsetP.Default.SpeedMin) y = SInsetP.Default.Speed;
            else if (y > SInsetP.Default.SpeedMax) y = SInsetP.Default.Speed;
            // Speed is an int, so this tolerance check amounts to plain equality.
            res = Math.Abs(_Speed - y) < 0.0001;
            return res;
        }


        /// <summary>
        /// Goes through the setters, so values copied from another memento are validated again.
        /// </summary>
        public InsetXPlasticSettingsMemento(IInsetXPlasticSettingsMemento memento)
        {
            EWCoeff = memento.EWCoeff;
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
            Speed = memento.Speed;
        }

        /// <summary>
        /// Newtonsoft matches these parameter names to the JSON properties when deserialising.
        /// </summary>
        [JsonConstructor]
        [ExcludeFromCodeCoverage]
        public InsetXPlasticSettingsMemento(double? ewCoeff, double? extrusionMultiplierP, int? speed
            )
        {
            EWCoeff = ewCoeff;
            ExtrusionMultiplierP = extrusionMultiplierP;
            Speed = speed;
        }

        /// <summary>
        /// Fields stay at 0 with no validation and no event until a property is assigned.
        /// </summary>
        public InsetXPlasticSettingsMemento() { }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name of the property setter that calls this method.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Each assignment raises PropertyChanged only for values that were not already at
            // their default.
            EWCoeff = SInsetP.Default.EWCoeff;
            ExtrusionMultiplierP = SInsetP.Default.ExtrusionMultiplierP;
            Speed = SInsetP.Default.Speed;
        }

        [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
        protected bool Equals(InsetXPlasticSettingsMemento other)
        {
            // Compares the stored values exactly, without the 0.0001 tolerance that the setters
            // use.
            return (TrueEWCoeff.Equals(other.EWCoeff)
                && TrueSpeed == other.TrueSpeed
                && TrueExtrusionMultiplierP.Equals(other.TrueExtrusionMultiplierP));
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((InsetXPlasticSettingsMemento) obj);
        }

    }
}
