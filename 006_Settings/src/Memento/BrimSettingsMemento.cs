/*
 * Holds three brim settings (an extrusion-width coefficient, a loop count and an extrusion
 * multiplier), each as a nullable public property over a non-nullable stored value. Each setter
 * passes its input through a matching validator, which replaces null or out-of-range input with
 * the default from SBrim.Default. The setter stores the result and raises PropertyChanged only
 * when it differs from the stored value. Constructors and SetDefault all go through these setters,
 * and JSON serialization covers only the three nullable properties.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Settings.ValidValues;

namespace Settings.Memento
{
    /// <summary>
    /// Brim
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class BrimSettingsMemento : IBrimSettingsMemento, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// EW COeff of brim
        /// </summary>
        [JsonIgnore]
        public double TrueEWCoeff { get; private set; }

        /// <summary>
        /// EW Coeff.
        /// </summary>
        [JsonProperty]
        public double? EWCoeff
        {
            get => TrueEWCoeff;
            set
            {
                // The validator returns true when the checked value matches the stored one, so an
                // unchanged value is neither stored nor announced.
                if (ValidateEWCoeff(value, out var v)) return;
                TrueEWCoeff = v;
                TriggerPropertyChanged();
            }
        }

        private bool ValidateEWCoeff(double? x, out double y)
        {
            // Null falls back to the default. A value above Max or below Min is not clamped to
            // that bound but replaced by the default, so both bounds count as valid.
            y = x ?? SBrim.Default.EWCoeff;
            if (y > SBrim.Default.EWCoeffMax)
            {
                y = SBrim.Default.EWCoeff;
            }
            if (y < SBrim.Default.EWCoeffMin)
            {
                y = SBrim.Default.EWCoeff;
            }
            // Values closer than 0.0001 count as equal; for example, stored 1.0 and input 1.00005
            // give true, and the setter then does nothing.
            return Math.Abs(TrueEWCoeff - y) < 0.0001;
        }

        /// <summary>
        /// Extrusion mulitiplier of brim
        /// </summary>
        public double TrueExtrusionMultiplierP { get; private set; }
        
        /// <summary>
        /// Extrusion mulitiplier.
        /// </summary>
        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get => TrueExtrusionMultiplierP;
            set
            {
                if (ValidateExtrusionMultiplierP(value, out var v)) return;
                TrueExtrusionMultiplierP = v;
                TriggerPropertyChanged();
            }
        }

        private bool ValidateExtrusionMultiplierP(double? x, out double y)
        {
            y = x ?? SBrim.Default.ExtrusionMultiplierP;
            if (y > SBrim.Default.ExtrusionMultiplierPMax)
            {
                y = SBrim.Default.ExtrusionMultiplierP;
            }
            if (y < SBrim.Default.ExtrusionMultiplierPMin)
            {
                y = SBrim.Default.ExtrusionMultiplierP;
            }
            return Math.Abs(TrueExtrusionMultiplierP - y) < 0.0001;
        }

        /// <summary>
        /// # of Brim loops
        /// </summary>
        [JsonIgnore]
        public int TrueLoops { get; private set; }

        /// <summary>
        /// Loops
        /// </summary>
        [JsonProperty]
        public int? Loops
        {
            get => TrueLoops;
            set
            {
                if (ValidateLoops(value, out var v)) return;
                TrueLoops = v;
                TriggerPropertyChanged();
            }
        }

        private bool ValidateLoops(int? x, out int y)
        {
            // Follows the same rule as the other validators; for example, an input above LoopsMax
            // yields the default Loops count rather than LoopsMax.
            y = x ?? SBrim.Default.Loops;
            if (y < SBrim.Default.LoopsMin)
            {
                y = SBrim.Default.Loops;
            }
            if (y > SBrim.Default.LoopsMax)
            {
                y = SBrim.Default.Loops;
            }
            // With integers this tolerance amounts to exact equality, since any difference is at
            // least 1.
            return Math.Abs(TrueLoops - y) < 0.0001;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public BrimSettingsMemento()
        {
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="memento">IBrimSettingsMemento.cs</param>
        [ExcludeFromCodeCoverage]
        public BrimSettingsMemento(IBrimSettingsMemento memento)
        {
            // Each assignment goes through the validating setter, so a null or invalid value in
            // the source becomes the default here.
            EWCoeff = memento.EWCoeff;
            Loops = memento.Loops;
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
        }

        /// <summary>
        /// Utility constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public BrimSettingsMemento(double? ewCoeff, int? loops, 
            double? extrusionMultiplierP)
        {
            // Json.NET builds instances through this constructor, so deserialized values are
            // validated the same way; a field missing from the JSON arrives as null and becomes
            // the default.
            EWCoeff = ewCoeff;
            Loops = loops;
            ExtrusionMultiplierP = extrusionMultiplierP;
        }

        /// <summary>
        /// Set's all properties to default
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Setters skip values equal to the stored ones, so only settings that actually change
            // raise PropertyChanged.
            EWCoeff = SBrim.Default.EWCoeff;
            Loops = SBrim.Default.Loops;
            ExtrusionMultiplierP = SBrim.Default.ExtrusionMultiplierP;
        }

        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void TriggerPropertyChanged([CallerMemberName] string name = null)
        {
            // CallerMemberName fills in the calling setter's property name, for example "Loops",
            // so listeners receive the public nullable property's name.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Check for equality
        /// </summary>
        /// <param name="other">BrimSettingsMemento.cs</param>
        /// <returns>Returns true if brims are equal</returns>
        [ExcludeFromCodeCoverage]
        protected bool Equals(BrimSettingsMemento other)
        {
            // Compares the stored values exactly, without the 0.0001 tolerance that the setters
            // use.
            return TrueEWCoeff.Equals(other.TrueEWCoeff) && TrueLoops == other.TrueLoops && 
                   TrueExtrusionMultiplierP.Equals(other.TrueExtrusionMultiplierP);
        }

        /// <summary>
        /// Check for equality
        /// </summary>
        /// <param name="obj">obj.cs</param>
        /// <returns>Returns true if brims are equal</returns>
        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance, even with identical values.
            return obj.GetType() == GetType() && Equals((BrimSettingsMemento)obj);
        }
    }
}
