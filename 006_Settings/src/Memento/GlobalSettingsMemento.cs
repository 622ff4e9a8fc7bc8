/*
 * Holds a fixed set of global settings, each stored as a non-nullable value behind a nullable
 * public property that Newtonsoft.Json reads and writes. Every write goes through that nullable
 * property's setter. The setter turns null into the matching default from
 * ValidValues.SGlobal.Default and, for numbers, replaces anything outside the setting's Min/Max
 * pair with that default. It then skips the write when the value already matches the stored one
 * (the raw value for bools, the normalized value for numbers), and otherwise stores it and raises
 * PropertyChanged. The constructors and SetDefault assign through the same setters, so values from
 * JSON, from another IGlobalSettingsMemento or from the defaults are normalized alike. Equality
 * compares the stored values one by one.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Settings.Memento
{
    /// <summary>
    /// Each setting is a pair: a True-prefixed property with a private setter that the rest of the
    /// code reads, and a nullable JsonProperty wrapper whose getter returns the stored value and
    /// whose setter is the only place the stored value is assigned.
    /// </summary>
    public class GlobalSettingsMemento : IGlobalSettingsMemento, System.ComponentModel.INotifyPropertyChanged
    {
        [JsonIgnore]
        public bool TrueAllowGenerateFiber { get; private set; }
        [JsonProperty]
        public bool? AllowGenerateFiber
        {
            /* Getter for the value */
            get => TrueAllowGenerateFiber;
            /* Check given value type with default if not specified. */
            set
            {
                // Comparing the stored bool with a bool? is lifted, so a null value never counts
                // as equal. Null therefore always falls through, stores the default and raises the
                // event, even when the default is already stored. A non-null value equal to the
                // stored one returns without notifying.
                if (TrueAllowGenerateFiber == value)
                    return;
                TrueAllowGenerateFiber = value ?? ValidValues.SGlobal.Default.GenerateFiber;
                // CallerMemberName fills in "AllowGenerateFiber", the nullable wrapper's name, so
                // listeners never see a True-prefixed name.
                OnPropertyChanged();
            }
        }
        [JsonIgnore]
        public double TrueMacroLayerHeight { get; private set; }
        [JsonProperty]
        public double? MacroLayerHeight
        {
            /* Getter for the value */
            get => TrueMacroLayerHeight;
            /* Check given value type with default if not specified. */
            set
            {
                // A true result from the helper means the normalized value already equals the
                // stored one, so nothing is written and no event fires. For example, with 0.2
                // stored, setting 0.20005 differs by 0.00005, which is under the tolerance, so the
                // stored 0.2 stays.
                if(IsValidMacroLayerHeight(value, out var newMacroLayerHeight))
                    return ;
                TrueMacroLayerHeight = newMacroLayerHeight;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Always sets res to the value the setter would store, even when it returns true. The bool
        /// result compares res against the current stored value, not against the range.
        /// </summary>
        private bool IsValidMacroLayerHeight(double? x, out double res)
        {
            res = x ?? ValidValues.SGlobal.Default.MacroLayerHeight;
            // Out-of-range input is replaced by the default, not clamped to the nearest bound. If
            // the range were 0.1 to 0.4 with a default of 0.2, setting 0.5 would store 0.2 rather
            // than 0.4.
            if (res < ValidValues.SGlobal.Default.MacroLayerHeightMin)
            {
                res = ValidValues.SGlobal.Default.MacroLayerHeight;
            }
            if (res > ValidValues.SGlobal.Default.MacroLayerHeightMax)
            {
                res = ValidValues.SGlobal.Default.MacroLayerHeight;
            }
            // Uses an absolute tolerance of 0.0001, so changes smaller than that are dropped
            // silently and raise no event.
            return System.Math.Abs(TrueMacroLayerHeight - res) < 0.0001;
        }
        
        
        [JsonIgnore]
        public int TrueInset0RatioToMacro { get; private set; }
        [JsonProperty]
        public int? Inset0RatioToMacro
        {
            /* Getter for the value */
            get => TrueInset0RatioToMacro;
            /* Check given value type with default if not specified. */
            set
            {
                // Same flow as the double settings, but the helper compares ints exactly, so any
                // change of at least 1 is stored and notified.
                if(IsValidInset0RatioToMacro(value, out var newInset0RatioToMacro))
                    return ;
                TrueInset0RatioToMacro = newInset0RatioToMacro;
                OnPropertyChanged();
            }
        }
        private bool IsValidInset0RatioToMacro(int? x, out int res)
        {
            // Null falls back to the default before the range checks. The checks then run on the
            // default as well, and an out-of-range default simply resolves to itself.
            res = x ?? ValidValues.SGlobal.Default.Inset0RatioToMacro;
            if (res < ValidValues.SGlobal.Default.Inset0RatioToMacroMin)
            {
                res = ValidValues.SGlobal.Default.Inset0RatioToMacro;
            }
            if (res > ValidValues.SGlobal.Default.Inset0RatioToMacroMax)
            {
                res = ValidValues.SGlobal.Default.Inset0RatioToMacro;
            }
            return TrueInset0RatioToMacro == res;
        }
        
        
        [JsonIgnore]
        public int TrueInsetXPRatioToMacro { get; private set; }
        [JsonProperty]
        public int? InsetXPRatioToMacro
        {
            /* Getter for the value */
            get => TrueInsetXPRatioToMacro;
            /* Check given value type with default if not specified. */
            set
            {
                // The helper below reads the InsetPRatioToMacro default and bounds from
                // ValidValues, so changing those values changes how this property is normalized.
                if(IsValidInsetXPRatioToMacro(value, out var newInsetXPRatioToMacro))
                    return ;
                TrueInsetXPRatioToMacro = newInsetXPRatioToMacro;
                OnPropertyChanged();
            }
        }
        private bool IsValidInsetXPRatioToMacro(int? x, out int res)
        {
            // Both null and out-of-range input end up as InsetPRatioToMacro.
            res = x ?? ValidValues.SGlobal.Default.InsetPRatioToMacro;
            if (res < ValidValues.SGlobal.Default.InsetPRatioToMacroMin)
            {
                res = ValidValues.SGlobal.Default.InsetPRatioToMacro;
            }
            if (res > ValidValues.SGlobal.Default.InsetPRatioToMacroMax)
            {
                res = ValidValues.SGlobal.Default.InsetPRatioToMacro;
            }
            return TrueInsetXPRatioToMacro == res;
        }
        
        
        [JsonIgnore]
        public int TrueInfillRatioToMacro { get; private set; }
        [JsonProperty]
        public int? InfillRatioToMacro
        {
            /* Getter for the value */
            get => TrueInfillRatioToMacro;
            /* Check given value type with default if not specified. */
            set
            {
                if(IsValidInfillRatioToMacro(value, out var newInfillRatioToMacro))
                    return ;
                TrueInfillRatioToMacro = newInfillRatioToMacro;
                OnPropertyChanged();
            }
        }
        private bool IsValidInfillRatioToMacro(int? x, out int res)
        {
            res = x ?? ValidValues.SGlobal.Default.InfillPRatioToMacro;
            // The upper bound is checked first here. The order makes no difference, because both
            // checks fall back to the same default.
            if (res > ValidValues.SGlobal.Default.InfillPRatioToMacroMax)
            {
                res = ValidValues.SGlobal.Default.InfillPRatioToMacro;
            }
            if (res < ValidValues.SGlobal.Default.InfillPRatioToMacroMin)
            {
                res = ValidValues.SGlobal.Default.InfillPRatioToMacro;
            }
            return TrueInfillRatioToMacro == res;
        }
        
        
        [JsonIgnore]
        public int TrueSupportThickRatioToMacro { get; private set; }
        [JsonProperty]
        public int? SupportThickRatioToMacro
        {
            /* Getter for the value */
            get => TrueSupportThickRatioToMacro;
            /* Check given value type with default if not specified. */
            set
            {
                if(IsValidSupportThickRatioToMacro(value, out var newSupportThickRatioToMacro))
                    return ;
                TrueSupportThickRatioToMacro = newSupportThickRatioToMacro;
                OnPropertyChanged();
            }
        }
        private bool IsValidSupportThickRatioToMacro(int? x, out int res)
        {
            // This setting's default and bounds come from the SSThickRatioToMacro entries of
            // ValidValues.
            res = x ?? ValidValues.SGlobal.Default.SSThickRatioToMacro;
            if (res > ValidValues.SGlobal.Default.SSThickRatioToMacroMax)
            {
                res = ValidValues.SGlobal.Default.SSThickRatioToMacro;
            }
            if (res < ValidValues.SGlobal.Default.SSThickRatioToMacroMin)
            {
                res = ValidValues.SGlobal.Default.SSThickRatioToMacro;
            }
            return TrueSupportThickRatioToMacro == res;
        }
        
        
        [JsonIgnore]
        public double TrueFLEWCoeffToNormal { get; private set; }
        [JsonProperty]
        public double? FLEWCoeffToNormal
        {
            /* Getter for the value */
            get => TrueFLEWCoeffToNormal;
            /* Check given value type with default if not specified. */
            set
            {
                if(IsValidFLEWCoeffToNormal(value, out var newFLEWCoeffToNormal))
                    return;
                TrueFLEWCoeffToNormal = newFLEWCoeffToNormal;
                OnPropertyChanged();
            }
        }
        private bool IsValidFLEWCoeffToNormal(double? x, out double res)
        {
            // The normalized value must stay between FLEWCoeffToNormalMin and
            // FLEWCoeffToNormalMax, otherwise FLEWCoeffToNormal is used instead.
            res = x ?? ValidValues.SGlobal.Default.FLEWCoeffToNormal;
            if (res < ValidValues.SGlobal.Default.FLEWCoeffToNormalMin)
            {
                res = ValidValues.SGlobal.Default.FLEWCoeffToNormal;
            }
            if (res > ValidValues.SGlobal.Default.FLEWCoeffToNormalMax)
            {
                res = ValidValues.SGlobal.Default.FLEWCoeffToNormal;
            }
            return System.Math.Abs(TrueFLEWCoeffToNormal - res) < 0.0001;
        }
        
        
        [JsonIgnore]
        public double TrueFLThickness { get; private set; }
        [JsonProperty]
        public double? FLThickness
        {
            /* Getter for the value */
            get => TrueFLThickness;
            /* Check given value type with default if not specified. */
            set
            {
                if(IsValidFLThickness(value, out var newFLThickness))
                    return;
                TrueFLThickness = newFLThickness;
                OnPropertyChanged();
            }
        }
        private bool IsValidFLThickness(double? x, out double res)
        {
            res = x ?? ValidValues.SGlobal.Default.FLThickness;
            // Values above FLThicknessMax or below FLThicknessMin are replaced by the FLThickness
            // default.
            if (res > ValidValues.SGlobal.Default.FLThicknessMax)
            {
                res = ValidValues.SGlobal.Default.FLThickness;
            }
            if (res < ValidValues.SGlobal.Default.FLThicknessMin)
            {
                res = ValidValues.SGlobal.Default.FLThickness;
            }
            return System.Math.Abs(TrueFLThickness - res) < 0.0001;
        }
        
        
        [JsonIgnore]
        public int TrueFLSpeed { get; private set; }
        [JsonProperty]
        public int? FLSpeed
        {
            /* Getter for the value */
            get => TrueFLSpeed;
            /* Check given value type with default if not specified. */
            set
            {
                if(IsValidFLSpeed(value, out var newFLSpeed))
                    return;
                TrueFLSpeed = newFLSpeed;
                OnPropertyChanged();
            }
        }
        private bool IsValidFLSpeed(int? x, out int res)
        {
            res = x ?? ValidValues.SGlobal.Default.FLSpeed;
            if (res > ValidValues.SGlobal.Default.FLSpeedMax)
            {
                res = ValidValues.SGlobal.Default.FLSpeed;
            }
            if (res < ValidValues.SGlobal.Default.FLSpeedMin)
            {
                res = ValidValues.SGlobal.Default.FLSpeed;
            }
            // The subtraction and Math.Abs run on ints, so any nonzero difference is at least 1
            // and the 0.0001 comparison amounts to exact equality.
            return System.Math.Abs(TrueFLSpeed - res) < 0.0001;
        }
        
        public double TrueFLExtrusionMultiplierP { get; private set; }
        [JsonProperty]
        public double? FLExtrusionMultiplierP
        {
            /* Getter for the value */
            get => TrueFLExtrusionMultiplierP;
            /* Check given value type with default if not specified. */
            set
            {
                // Same flow as the other double settings: the helper normalizes the value, and a
                // true result means it is within 0.0001 of what is stored.
                if(IsValidFLExtrusionMultiplierP(value, out var newFLExtrusionMultiplierP))
                    return ;
                TrueFLExtrusionMultiplierP = newFLExtrusionMultiplierP;
                OnPropertyChanged();
            }
        }
        private bool IsValidFLExtrusionMultiplierP(double? x, out double res)
        {
            // Null and values outside FLExtrusionMultiplierPMin to FLExtrusionMultiplierPMax both
            // become the FLExtrusionMultiplierP default.
            res = x ?? ValidValues.SGlobal.Default.FLExtrusionMultiplierP;
            if (res > ValidValues.SGlobal.Default.FLExtrusionMultiplierPMax)
            {
                res = ValidValues.SGlobal.Default.FLExtrusionMultiplierP;
            }
            if (res < ValidValues.SGlobal.Default.FLExtrusionMultiplierPMin)
            {
                res = ValidValues.SGlobal.Default.FLExtrusionMultiplierP;
            }
            return System.Math.Abs(TrueFLExtrusionMultiplierP - res) < 0.0001;
        }
        
        [JsonIgnore]
        public double TrueTrimGapRatio { get; private set; }
        [JsonProperty]
        public double? TrimGapRatio
        {
            /* Getter for the value */
            get => TrueTrimGapRatio;
            /* Check given value type with default if not specified. */
            set
            {
                if(IsValidTrimGapRatio(value, out var newTrimGapRatio))
                    return;
                TrueTrimGapRatio = newTrimGapRatio;
                OnPropertyChanged();
            }
        }
        private bool IsValidTrimGapRatio(double? x, out double res)
        {
            // Normalized like the other doubles, within TrimGapRatioMin and TrimGapRatioMax, with
            // the 0.0001 tolerance deciding whether anything changes.
            res = x ?? ValidValues.SGlobal.Default.TrimGapRatio;
            if (res < ValidValues.SGlobal.Default.TrimGapRatioMin)
            {
                res = ValidValues.SGlobal.Default.TrimGapRatio;
            }
            if (res > ValidValues.SGlobal.Default.TrimGapRatioMax)
            {
                res = ValidValues.SGlobal.Default.TrimGapRatio;
            }
            return System.Math.Abs(TrueTrimGapRatio - res) < 0.0001;
        }
        
        [JsonIgnore]
        public bool TrueDoZHop { get; private set; }
        [JsonProperty]
        public bool? DoZHop
        {
            /* Getter for the value */
            get => TrueDoZHop;
            /* Check given value type with default if not specified. */
            set
            {
                // Same rule as AllowGenerateFiber: a null value always stores the default and
                // notifies, while an equal non-null value is ignored.
                if (TrueDoZHop == value)
                    return;
                TrueDoZHop = value ?? ValidValues.SGlobal.Default.DoZHop;
                OnPropertyChanged();
            }
        }
        
        [JsonIgnore]
        public bool TrueDoAvoidCrossingPerimeters { get; private set; }
        [JsonProperty]
        public bool? DoAvoidCrossingPerimeters
        {
            /* Getter for the value */
            get => TrueDoAvoidCrossingPerimeters;
            /* Check given value type with default if not specified. */
            set
            {
                // A non-null value is stored as given, because the default applies only to null.
                if (TrueDoAvoidCrossingPerimeters == value)
                    return;
                TrueDoAvoidCrossingPerimeters = value ?? ValidValues.SGlobal.Default.DoAvoidCrossingPerimeters;
                OnPropertyChanged();
            }
        }
        
        [JsonIgnore]
        public double TrueAvoidCrossingInnerOffsetCoeff { get; private set; }        
        [JsonProperty]
        public double? AvoidCrossingInnerOffsetCoeff
        {
            /* Getter for the value */
            get => TrueAvoidCrossingInnerOffsetCoeff;
            /* Check given value type with default if not specified. */
            set
            {
                if(IsValidAvoidCrossingInnerOffsetCoeff(value, out var newAvoidCrossingInnerOffsetCoeff))
                    return ;
                TrueAvoidCrossingInnerOffsetCoeff = newAvoidCrossingInnerOffsetCoeff;
                OnPropertyChanged();
            }
        }
        private bool IsValidAvoidCrossingInnerOffsetCoeff(double? x, out double res)
        {
            // The inner coefficient has its own default but shares the
            // AvoidCrossingOffsetCoeffMin/Max bounds with the outer one, so editing those bounds
            // changes both settings.
            res = x ?? ValidValues.SGlobal.Default.AvoidCrossingInnerOffsetCoeff;
            if (res < ValidValues.SGlobal.Default.AvoidCrossingOffsetCoeffMin)
            {
                res = ValidValues.SGlobal.Default.AvoidCrossingInnerOffsetCoeff;
            }
            if (res > ValidValues.SGlobal.Default.AvoidCrossingOffsetCoeffMax)
            {
                res = ValidValues.SGlobal.Default.AvoidCrossingInnerOffsetCoeff;
            }
            return System.Math.Abs(TrueAvoidCrossingInnerOffsetCoeff - res) < 0.0001;
        }
        
        [JsonIgnore]
        public double TrueAvoidCrossingOuterOffsetCoeff { get; private set; }        
        [JsonProperty]
        public double? AvoidCrossingOuterOffsetCoeff
        {
            /* Getter for the value */
            get => TrueAvoidCrossingOuterOffsetCoeff;
            /* Check given value type with default if not specified. */
            set
            {
                if(IsValidAvoidCrossingOuterOffsetCoeff(value, out var newAvoidCrossingOuterOffsetCoeff))
                    return ;
                TrueAvoidCrossingOuterOffsetCoeff = newAvoidCrossingOuterOffsetCoeff;
                OnPropertyChanged();
            }
        }
        private bool IsValidAvoidCrossingOuterOffsetCoeff(double? x, out double res)
        {
            // Checked against the same shared AvoidCrossingOffsetCoeff bounds as the inner
            // coefficient, but falls back to its own AvoidCrossingOuterOffsetCoeff default.
            res = x ?? ValidValues.SGlobal.Default.AvoidCrossingOuterOffsetCoeff;
            if (res > ValidValues.SGlobal.Default.AvoidCrossingOffsetCoeffMax)
            {
                res = ValidValues.SGlobal.Default.AvoidCrossingOuterOffsetCoeff;
            }
            if (res < ValidValues.SGlobal.Default.AvoidCrossingOffsetCoeffMin)
            {
                res = ValidValues.SGlobal.Default.AvoidCrossingOuterOffsetCoeff;
            }
            return System.Math.Abs(TrueAvoidCrossingOuterOffsetCoeff - res) < 0.0001;
        }
        
        [JsonIgnore]
        public bool TrueDoRetractOnlyWhenCrossingPerimeters { get; private set; }
        [JsonProperty]
        public bool? DoRetractOnlyWhenCrossingPerimeters
        {
            /* Getter for the value */
            get => TrueDoRetractOnlyWhenCrossingPerimeters;
            /* Check given value type with default if not specified. */
            set
            {
                // Follows the bool pattern: only null triggers the default, and only a differing
                // or null value raises PropertyChanged.
                if (TrueDoRetractOnlyWhenCrossingPerimeters == value)
                    return;
                TrueDoRetractOnlyWhenCrossingPerimeters = value ?? ValidValues.SGlobal.Default.DoRetractOnlyWhenCrossingPerimeters;
                OnPropertyChanged();
            }
        }
        
        [JsonIgnore]
        public bool TrueDoRetractOnLayerChange { get; private set; }
        [JsonProperty]
        public bool? DoRetractOnLayerChange
        {
            /* Getter for the value */
            get => TrueDoRetractOnLayerChange;
            /* Check given value type with default if not specified. */
            set
            {
                // A repeated write of the same non-null value is ignored here and raises no event.
                if (TrueDoRetractOnLayerChange == value)
                    return;
                TrueDoRetractOnLayerChange = value ?? ValidValues.SGlobal.Default.DoRetractOnLayerChange;
                OnPropertyChanged();
            }
        }
        
        [JsonIgnore]
        public bool TrueDoCoastAtEnd { get; private set; }
        [JsonProperty]
        public bool? DoCoastAtEnd
        {
            /* Getter for the value */
            get => TrueDoCoastAtEnd;
            /* Check given value type with default if not specified. */
            set
            {
                // Null stores DoCoastAtEnd from the defaults and always notifies.
                if (TrueDoCoastAtEnd == value)
                    return;
                TrueDoCoastAtEnd = value ?? ValidValues.SGlobal.Default.DoCoastAtEnd;
                OnPropertyChanged();
            }
        }
        
        [JsonIgnore]
        public bool TrueDoWipeNozzle { get; private set; }
        [JsonProperty]
        public bool? DoWipeNozzle
        {
            /* Getter for the value */
            get => TrueDoWipeNozzle;
            /* Check given value type with default if not specified. */
            set
            {
                // Null stores DoWipeNozzle from the defaults and always notifies, even if that
                // value is already stored.
                if (TrueDoWipeNozzle == value)
                    return;
                TrueDoWipeNozzle = value ?? ValidValues.SGlobal.Default.DoWipeNozzle;
                OnPropertyChanged();
            }
        }
        [JsonIgnore]
        public int TrueMinLayerTimeForSlowing { get; private set; }
        [JsonProperty]
        public int? MinLayerTimeForSlowing
        {
            /* Getter for the value */
            get => TrueMinLayerTimeForSlowing;
            /* Check given value type with default if not specified. */
            set
            {
                // Integer setting with exact comparison: MinLayerTimeForSlowing changes only when
                // the normalized value differs by at least 1.
                if (IsValidMinLayerTimeForSlowing(value, out var newMinLayerTimeForSlowing))
                    return ;
                TrueMinLayerTimeForSlowing = newMinLayerTimeForSlowing;
                OnPropertyChanged();
            }
        }
        private bool IsValidMinLayerTimeForSlowing(int? x, out int res)
        {
            // Null, values below MinLayerTimeForSlowingMin and values above
            // MinLayerTimeForSlowingMax all become the MinLayerTimeForSlowing default.
            res = x ?? ValidValues.SGlobal.Default.MinLayerTimeForSlowing;
            if (res < ValidValues.SGlobal.Default.MinLayerTimeForSlowingMin)
            {
                res = ValidValues.SGlobal.Default.MinLayerTimeForSlowing;
            }
            if (res > ValidValues.SGlobal.Default.MinLayerTimeForSlowingMax)
            {
                res = ValidValues.SGlobal.Default.MinLayerTimeForSlowing;
            }
            return TrueMinLayerTimeForSlowing == res;
        }
        
        /// <summary>
        /// Assigns nothing, so every stored value stays at false or zero and none of the range
        /// checks have run. SetDefault or the setters fill in real values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GlobalSettingsMemento(){}

        /// <summary>
        /// Routes every value through the setters, so the source's values are normalized again.
        /// PropertyChanged has no subscribers yet during construction, so no events are seen.
        /// memento must not be null, because the first property read would throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GlobalSettingsMemento(IGlobalSettingsMemento memento)
        {
            // No setter reads another setting, so the order of these assignments does not affect
            // the result.
            AllowGenerateFiber = memento.AllowGenerateFiber;
            MacroLayerHeight = memento.MacroLayerHeight;
            Inset0RatioToMacro = memento.Inset0RatioToMacro;
            InsetXPRatioToMacro = memento.InsetXPRatioToMacro;
            InfillRatioToMacro = memento.InfillRatioToMacro;
            SupportThickRatioToMacro = memento.SupportThickRatioToMacro;
            FLEWCoeffToNormal = memento.FLEWCoeffToNormal;
            FLThickness = memento.FLThickness;
            FLSpeed = memento.FLSpeed;
            FLExtrusionMultiplierP = memento.FLExtrusionMultiplierP;
            TrimGapRatio = memento.TrimGapRatio;
            DoZHop = memento.DoZHop;
            DoAvoidCrossingPerimeters = memento.DoAvoidCrossingPerimeters;
            AvoidCrossingInnerOffsetCoeff = memento.AvoidCrossingInnerOffsetCoeff;
            AvoidCrossingOuterOffsetCoeff = memento.AvoidCrossingOuterOffsetCoeff;
            DoRetractOnlyWhenCrossingPerimeters = memento.DoRetractOnlyWhenCrossingPerimeters;
            DoRetractOnLayerChange = memento.DoRetractOnLayerChange;
            DoCoastAtEnd = memento.DoCoastAtEnd;
            DoWipeNozzle = memento.DoWipeNozzle;
            MinLayerTimeForSlowing = memento.MinLayerTimeForSlowing;
        }

        /// <summary>
        /// Newtonsoft.Json calls this when deserializing. A JSON key with no value for a parameter
        /// reaches it as null, and the setters turn that null into the setting's default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public GlobalSettingsMemento(bool? allowGenerateFiber,
            double? macroLayerHeight, int? inset0RatioToMacro,
            int? insetXPRatioToMacro, int? infillRatioToMacro,
            int? ssThickRatioToMacro, double? flEWCoeffNormal,
            double? flThickness, int? flSpeed, double? flExtrusionMultiplierP,
            double? trimGapRatio, bool? doZHop, bool? doAvoidCrossingPerimeters,
            double? avoidCrossingInnerOffsetCoeff,
            double? avoidCrossingOuterOffsetCoeff, bool? doRetractOnlyWhenCrossingPerimeters,
            bool? doRetractOnLayerChange, bool? doCoastAtEnd, bool? doWipeNozzle,
            int? minLayerTimeForSlowing)
        {
            // The stored values start at false or zero. An incoming value that normalizes to the
            // same zero is skipped by its setter, yet leaves the same result as storing it.
            AllowGenerateFiber = allowGenerateFiber;
            MacroLayerHeight = macroLayerHeight;
            Inset0RatioToMacro = inset0RatioToMacro;
            InsetXPRatioToMacro = insetXPRatioToMacro;
            InfillRatioToMacro = infillRatioToMacro;
            SupportThickRatioToMacro = ssThickRatioToMacro;
            FLEWCoeffToNormal = flEWCoeffNormal;
            FLThickness = flThickness;
            FLSpeed = flSpeed;
            FLExtrusionMultiplierP = flExtrusionMultiplierP;
            TrimGapRatio = trimGapRatio;
            DoZHop = doZHop;
            DoAvoidCrossingPerimeters = doAvoidCrossingPerimeters;
            AvoidCrossingInnerOffsetCoeff = avoidCrossingInnerOffsetCoeff;
            AvoidCrossingOuterOffsetCoeff = avoidCrossingOuterOffsetCoeff;
            DoRetractOnlyWhenCrossingPerimeters = doRetractOnlyWhenCrossingPerimeters;
            DoRetractOnLayerChange = doRetractOnLayerChange;
            DoCoastAtEnd = doCoastAtEnd;
            DoWipeNozzle = doWipeNozzle;
            MinLayerTimeForSlowing = minLayerTimeForSlowing;
        }
        
        
        //Define a changed properties tracker
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        //Update changes to each property
        private void OnPropertyChanged([CallerMemberName] string x = null)
        {
            // Copying the handler to a local first means a listener that unsubscribes between the
            // null check and the call cannot cause a NullReferenceException.
            var y = PropertyChanged;
            // The event args carry only the property name, so listeners read the new value from
            // the instance itself.
            y?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(x));
        }
        
        [ExcludeFromCodeCoverage]
        /* Set default values for these, and it'll update the view whenever these changed. */
        public void SetDefault()
        {
            // Passing a non-null default lets the bool setters skip an unchanged value, which
            // passing null would not.
            AllowGenerateFiber = ValidValues.SGlobal.Default.GenerateFiber;
            MacroLayerHeight = ValidValues.SGlobal.Default.MacroLayerHeight;
            Inset0RatioToMacro = ValidValues.SGlobal.Default.Inset0RatioToMacro;
            // InsetXPRatioToMacro takes the InsetPRatioToMacro default, matching what its setter
            // uses for null.
            InsetXPRatioToMacro = ValidValues.SGlobal.Default.InsetPRatioToMacro;
            InfillRatioToMacro = ValidValues.SGlobal.Default.InfillPRatioToMacro;
            SupportThickRatioToMacro = ValidValues.SGlobal.Default.SSThickRatioToMacro;
            FLEWCoeffToNormal = ValidValues.SGlobal.Default.FLEWCoeffToNormal;
            FLThickness = ValidValues.SGlobal.Default.FLThickness;
            FLSpeed = ValidValues.SGlobal.Default.FLSpeed;
            FLExtrusionMultiplierP = ValidValues.SGlobal.Default.FLExtrusionMultiplierP;
            TrimGapRatio = ValidValues.SGlobal.Default.TrimGapRatio;
            DoZHop = ValidValues.SGlobal.Default.DoZHop;
            DoAvoidCrossingPerimeters = ValidValues.SGlobal.Default.DoAvoidCrossingPerimeters;
            AvoidCrossingInnerOffsetCoeff = ValidValues.SGlobal.Default.AvoidCrossingInnerOffsetCoeff;
            AvoidCrossingOuterOffsetCoeff = ValidValues.SGlobal.Default.AvoidCrossingOuterOffsetCoeff;
            DoRetractOnlyWhenCrossingPerimeters = ValidValues.SGlobal.Default.DoRetractOnlyWhenCrossingPerimeters;
            DoRetractOnLayerChange = ValidValues.SGlobal.Default.DoRetractOnLayerChange;
            DoCoastAtEnd = ValidValues.SGlobal.Default.DoCoastAtEnd;
            DoWipeNozzle = ValidValues.SGlobal.Default.DoWipeNozzle;
            MinLayerTimeForSlowing = ValidValues.SGlobal.Default.MinLayerTimeForSlowing;
        }
       
        /// <summary>
        /// Compares all stored values. Doubles use double.Equals, which is exact, unlike the
        /// setters' 0.0001 tolerance. So two mementos whose MacroLayerHeight differs by 0.00005
        /// compare unequal, although a setter would treat that difference as no change. other must
        /// not be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(GlobalSettingsMemento other)
        {
            return TrueAllowGenerateFiber == other.TrueAllowGenerateFiber && TrueMacroLayerHeight.Equals(other.TrueMacroLayerHeight) && TrueInset0RatioToMacro == other.TrueInset0RatioToMacro && TrueInsetXPRatioToMacro == other.TrueInsetXPRatioToMacro && TrueInfillRatioToMacro == other.TrueInfillRatioToMacro && TrueSupportThickRatioToMacro == other.TrueSupportThickRatioToMacro && TrueFLEWCoeffToNormal.Equals(other.TrueFLEWCoeffToNormal) && TrueFLThickness.Equals(other.TrueFLThickness) && TrueFLSpeed == other.TrueFLSpeed && TrueFLExtrusionMultiplierP.Equals(other.TrueFLExtrusionMultiplierP) && TrueTrimGapRatio.Equals(other.TrueTrimGapRatio) && TrueDoZHop == other.TrueDoZHop && TrueDoAvoidCrossingPerimeters == other.TrueDoAvoidCrossingPerimeters && TrueAvoidCrossingInnerOffsetCoeff.Equals(other.TrueAvoidCrossingInnerOffsetCoeff) && TrueAvoidCrossingOuterOffsetCoeff.Equals(other.TrueAvoidCrossingOuterOffsetCoeff) && TrueDoRetractOnlyWhenCrossingPerimeters == other.TrueDoRetractOnlyWhenCrossingPerimeters && TrueDoRetractOnLayerChange == other.TrueDoRetractOnLayerChange && TrueDoCoastAtEnd == other.TrueDoCoastAtEnd && TrueDoWipeNozzle == other.TrueDoWipeNozzle && TrueMinLayerTimeForSlowing == other.TrueMinLayerTimeForSlowing;
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            // Null is never equal, and the same reference is always equal without comparing
            // fields.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a derived type never equals
            // a plain GlobalSettingsMemento. This also makes the cast below safe.
            if (obj.GetType() != GetType()) return false;
            return Equals((GlobalSettingsMemento)obj);
        }
    }
}
