/*
 * Declares a bindable contract for global print settings, covering layer ratios, FL values, travel
 * and retraction flags, and slowing. Each setting is a nullable, settable value paired with a
 * read-only True counterpart of the same underlying type that cannot be null. Extending
 * INotifyPropertyChanged obliges every implementer to provide a PropertyChanged event for
 * listeners. SetDefault is the only method and takes no arguments.
 */
using System.ComponentModel;

namespace Settings.Memento;

public interface IGlobalSettingsMemento : INotifyPropertyChanged
{
    /// <summary>
    /// A nullable bool has three states (true, false and null), while its True counterpart can only
    /// be true or false.
    /// </summary>
    bool? AllowGenerateFiber { get; set; }
    bool TrueAllowGenerateFiber { get; }

    double? MacroLayerHeight { get; set; }
    double TrueMacroLayerHeight { get; }

    /// <summary>
    /// The ratio settings are typed int, so they hold only whole numbers, whereas FL coefficients
    /// below are double.
    /// </summary>
    int? Inset0RatioToMacro { get; set; }
    int TrueInset0RatioToMacro { get; }

    int? InsetXPRatioToMacro { get; set; }
    int TrueInsetXPRatioToMacro { get; }

    int? InfillRatioToMacro { get; set; }
    int TrueInfillRatioToMacro { get; }

    int? SupportThickRatioToMacro { get; set; }
    int TrueSupportThickRatioToMacro { get; }

    double? FLEWCoeffToNormal { get; set; }
    double TrueFLEWCoeffToNormal { get; }

    double? FLThickness { get; set; }
    double TrueFLThickness { get; }

    int? FLSpeed { get; set; }
    int TrueFLSpeed { get; }

    double? FLExtrusionMultiplierP { get; set; }
    double TrueFLExtrusionMultiplierP { get; }

    double? TrimGapRatio { get; set; }
    double TrueTrimGapRatio { get; }

    bool? DoZHop { get; set; }
    bool TrueDoZHop { get; }

    bool? DoAvoidCrossingPerimeters { get; set; }
    bool TrueDoAvoidCrossingPerimeters { get; }

    double? AvoidCrossingInnerOffsetCoeff { get; set; }
    double TrueAvoidCrossingInnerOffsetCoeff { get; }

    double? AvoidCrossingOuterOffsetCoeff { get; set; }
    double TrueAvoidCrossingOuterOffsetCoeff { get; }

    bool? DoRetractOnlyWhenCrossingPerimeters { get; set; }
    bool TrueDoRetractOnlyWhenCrossingPerimeters { get; }

    bool? DoRetractOnLayerChange { get; set; }
    bool TrueDoRetractOnLayerChange { get; }

    bool? DoCoastAtEnd { get; set; }
    bool TrueDoCoastAtEnd { get; }

    bool? DoWipeNozzle { get; set; }
    bool TrueDoWipeNozzle { get; }

    int? MinLayerTimeForSlowing { get; set; }
    int TrueMinLayerTimeForSlowing { get; }

    void SetDefault();
}
