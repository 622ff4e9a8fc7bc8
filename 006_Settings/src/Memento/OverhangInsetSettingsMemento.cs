/*
 * Holds three overhang-perimeter settings as an object that can be written to JSON and that
 * reports its own changes. Each value is set through a nullable public property. Its setter
 * replaces null or out-of-range input with the matching SOverhangInset.Default value and stores
 * the result in a private field. It raises PropertyChanged only when the stored value actually
 * changes. The constructors and SetDefault all assign through these setters, so every path applies
 * the same substitution, while the non-nullable True* properties give callers the stored values
 * without nulls.
 */
using Newtonsoft.Json;
using Settings.Stores;
using Settings.ValidValues;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Settings.Memento
{
    /// <summary>
    /// With opt-in serialization only members marked JsonProperty are written, so the three
    /// nullable properties alone make up the JSON shape.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class OverhangInsetSettingsMemento : IOverhangInsetSettingsMemento, INotifyPropertyChanged
    {
        private bool _generateOverhangPerimeters;
        private double _perimetersFlowMultiplier;
        private int _perimetersPrintSpeed;

        [JsonIgnore]
        public bool TrueGenerateOverhangPerimeters
        {
            get => _generateOverhangPerimeters;
            private set => _generateOverhangPerimeters = value;
        }

        [JsonProperty]
        public bool? GenerateOverhangPerimeters
        {
            get => TrueGenerateOverhangPerimeters;
            set
            {
                // A null value never equals a bool, so null always falls through here and is
                // replaced by the default.
                if (TrueGenerateOverhangPerimeters == value) return;
                TrueGenerateOverhangPerimeters = value ?? SOverhangInset.Default.GenerateOverhangPerimeters;
                NotifyPropertyChanged();
            }
        }

        [JsonIgnore]
        public double TruePerimetersFlowMultiplier => _perimetersFlowMultiplier;

        [JsonProperty]
        public double? PerimetersFlowMultiplier
        {
            get => _perimetersFlowMultiplier;
            set
            {
                // Returns early when the sanitised value matches the stored one, so repeated
                // writes of the same value raise no event.
                if (ValidateSPerimetersFlowMultiplier(value, out double x)) return;
                _perimetersFlowMultiplier = x;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Returns true when the sanitised value is within 0.0001 of the stored field, not when the
        /// input is valid; for example, a stored 1.0 and an input of 1.00005 count as unchanged.
        /// Out-of-range input becomes the default rather than being clamped to the nearest bound.
        /// </summary>
        private bool ValidateSPerimetersFlowMultiplier(double? v, out double valid)
        {
            valid = v ?? SOverhangInset.Default.PerimetersFlowMultiplier;
            if (valid > SOverhangInset.Default.PerimetersFlowMultiplierMax) valid = SOverhangInset.Default.PerimetersFlowMultiplier;
            else if (valid < SOverhangInset.Default.PerimetersFlowMultiplierMin) valid = SOverhangInset.Default.PerimetersFlowMultiplier;
            return Math.Abs(_perimetersFlowMultiplier - valid) < 0.0001;
        }

        [JsonIgnore]
        public int TruePerimetersPrintSpeed => _perimetersPrintSpeed;

        [JsonProperty]
        public int? PerimetersPrintSpeed
        {
            get => _perimetersPrintSpeed;
            set
            {
                if (ValidateSPerimetersPrintSpeed(value, out int x)) return;
                _perimetersPrintSpeed = x;
                NotifyPropertyChanged();
            }
        }

        private bool ValidateSPerimetersPrintSpeed(int? v, out int valid)
        {
            valid = v ?? SOverhangInset.Default.PerimetersPrintSpeed;
            if (valid > SOverhangInset.Default.PerimetersPrintSpeedMax) valid = SOverhangInset.Default.PerimetersPrintSpeed;
            else if (valid < SOverhangInset.Default.PerimetersPrintSpeedMin) valid = SOverhangInset.Default.PerimetersPrintSpeed;
            // Exact integer equality decides whether the setter skips storing and notifying.
            return _perimetersPrintSpeed == valid;
        }

        public OverhangInsetSettingsMemento()
        {
        }

        [ExcludeFromCodeCoverage]
        public OverhangInsetSettingsMemento(IOverhangInsetSettingsMemento memento)
        {
            GenerateOverhangPerimeters = memento.GenerateOverhangPerimeters;
            PerimetersFlowMultiplier = memento.PerimetersFlowMultiplier;
            PerimetersPrintSpeed = memento.PerimetersPrintSpeed;
        }

        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public OverhangInsetSettingsMemento(bool? generateOverhangPerimeters, double? perimetersFlowMultiplier, int? perimetersPrintSpeed)
        {
            GenerateOverhangPerimeters = generateOverhangPerimeters;
            PerimetersFlowMultiplier = perimetersFlowMultiplier;
            PerimetersPrintSpeed = perimetersPrintSpeed;
        }

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            GenerateOverhangPerimeters = SOverhangInset.Default.GenerateOverhangPerimeters;
            PerimetersFlowMultiplier = SOverhangInset.Default.PerimetersFlowMultiplier;
            PerimetersPrintSpeed = SOverhangInset.Default.PerimetersPrintSpeed;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string name = null)
        {
            // Copying the delegate first keeps the invoke from hitting null if the last subscriber
            // detaches between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        [ExcludeFromCodeCoverage]
        protected bool Equals(OverhangInsetSettingsMemento other)
        {
            // The nullable getters never return null, so these comparisons act on the stored field
            // values.
            return GenerateOverhangPerimeters == other.GenerateOverhangPerimeters &&
                   PerimetersFlowMultiplier.Equals(other.PerimetersFlowMultiplier) &&
                   PerimetersPrintSpeed == other.PerimetersPrintSpeed;
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Comparing runtime types means an instance of a derived class never equals a
            // base-class instance.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((OverhangInsetSettingsMemento) obj);
        }
    }
}
