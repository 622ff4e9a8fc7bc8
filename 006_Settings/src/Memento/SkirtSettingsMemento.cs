/*
 * Stores three skirt settings: a distance, a loop count and an extrusion multiplier. Each nullable
 * property setter first normalises its value in a matching TryValidate helper: null becomes the
 * default, and values outside the min/max range also fall back to the default. The helper returns
 * true when the normalised value equals the stored one, so the setter stores the value and raises
 * PropertyChanged only on a real change. The constructors and SetDefault all assign through these
 * setters, so copied or deserialised values are normalised the same way.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using static Settings.ValidValues.SSkirt;

namespace Settings.Memento
{
    public class SkirtSettingsMemento : ISkirtSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// The backing fields start at 0 and are changed only by the setters.
        /// </summary>
        private double _extrusionMultiplierP;
        private double _distance;
        private int _loops;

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
                // A true result means the normalised value matches the stored one, so both the
                // store and the notification are skipped.
                if (TryValidateExtrusionMultiplierP(value, out var v))
                    return;
                TrueExtrusionMultiplierP = v;
                OnPropertyChanged();
            }
        }
        private bool TryValidateExtrusionMultiplierP(double? x, out double y)
        {
            // If x is above ExtrusionMultiplierPMax, y becomes Default.ExtrusionMultiplierP;
            // assigning it again later then returns true and raises nothing.
            y = x ?? Default.ExtrusionMultiplierP;
            if (y < Default.ExtrusionMultiplierPMin || y > Default.ExtrusionMultiplierPMax)
                y = Default.ExtrusionMultiplierP;
            // The 0.0001 tolerance treats values that differ only by floating-point noise as
            // unchanged.
            return Math.Abs(TrueExtrusionMultiplierP - y) < 0.0001;
        }

        [JsonIgnore]
        public double TrueDistance => _distance;

        [JsonProperty]
        public double? Distance
        {
            get => _distance;
            set
            {
                if (TryValidateDistance(value, out var v))
                    return;
                _distance = v;
                OnPropertyChanged();
            }
        }
        private bool TryValidateDistance(double? x, out double y)
        {
            y = x ?? Default.Distance;
            // The checks run in the opposite order to the other helpers, but the effect is the
            // same: any value outside the range becomes Default.Distance.
            if (y > Default.DistanceMax || y < Default.DistanceMin)
                y = Default.Distance;
            return Math.Abs(_distance - y) < 0.0001;
        }

        [JsonIgnore]
        public int TrueLoops => _loops;

        [JsonProperty]
        public int? Loops
        {
            get => TrueLoops;
            set
            {
                if (TryValidateLoops(value, out var v))
                    return;
                _loops = v;
                OnPropertyChanged();
            }
        }
        private bool TryValidateLoops(int? x, out int y)
        {
            y = x ?? Default.Loops;
            if (y < Default.LoopsMin || y > Default.LoopsMax)
                y = Default.Loops;
            // Both values are ints, so a difference below 0.0001 means they are exactly equal.
            return Math.Abs(_loops - y) < 0.0001;
        }

        [ExcludeFromCodeCoverage]
        public SkirtSettingsMemento(ISkirtSettingsMemento iss)
        {
            // Copying through the setters re-validates each value from the source.
            Distance = iss.Distance;
            Loops = iss.Loops;
            ExtrusionMultiplierP = iss.ExtrusionMultiplierP;
        }

        /// <summary>
        /// The fields stay 0 here, with no defaults applied and no range check.
        /// </summary>
        public SkirtSettingsMemento()
        {
        }

        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public SkirtSettingsMemento(double? distance, int? loops, double? extrusionMultiplierP)
        {
            Distance = distance;
            Loops = loops;
            ExtrusionMultiplierP = extrusionMultiplierP;
        }

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // PropertyChanged fires only for the properties that were not already at their
            // defaults.
            Distance = Default.Distance;
            Loops = Default.Loops;
            ExtrusionMultiplierP = Default.ExtrusionMultiplierP;
        }

        public event PropertyChangedEventHandler PropertyChanged;


        private void OnPropertyChanged([CallerMemberName] string name = null) 
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        /// <summary>
        /// Compares the stored values exactly, without the 0.0001 tolerance the setters use.
        /// </summary>
        protected bool Equals(SkirtSettingsMemento other)
        {
            if (!TrueDistance.Equals(other.TrueDistance))
                return false;
            if (TrueLoops != other.TrueLoops)
                return false;
            return TrueExtrusionMultiplierP.Equals(other.TrueExtrusionMultiplierP);
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the same runtime type keeps a derived instance from comparing equal to a
            // base one.
            if (obj.GetType() != GetType()) return false;
            return Equals((SkirtSettingsMemento) obj);
        }

    }
}
