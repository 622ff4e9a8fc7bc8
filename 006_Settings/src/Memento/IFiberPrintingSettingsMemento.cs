/*
 * Declares a bindable contract for fiber-printing settings in which each setting appears as a
 * pair: a nullable, settable value and a read-only, non-nullable counterpart prefixed True of the
 * same underlying type. Because the contract extends INotifyPropertyChanged, every implementer
 * must expose a PropertyChanged event that listeners can subscribe to. The True members cannot
 * return null, so code reading them needs no null check. SetDefault takes no arguments and returns
 * nothing.
 */
using System.ComponentModel;
using Aura.Models.Enums;

namespace Settings.Memento;

public interface IFiberPrintingSettingsMemento : INotifyPropertyChanged
{
    double? ExtrusionMultiplierP { get; set; }
    double TrueExtrusionMultiplierP { get; }

    bool? DoZHopAfterCut { get; set; }
    bool TrueDoZHopAfterCut { get; }

    int? StartMaxSpeed { get; set; }
    int TrueStartMaxSpeed { get; }

    int? StartMinSpeed { get; set; }
    int TrueStartMinSpeed { get; }

    int? StartMinLimitSpeed { get; set; }
    int TrueStartMinLimitSpeed { get; }

    int? NormalMaxSpeed { get; set; }
    int TrueNormalMaxSpeed { get; }

    int? NormalMinSpeed { get; set; }
    int TrueNormalMinSpeed { get; }

    int? NormalMinLimitSpeed { get; set; }
    int TrueNormalMinLimitSpeed { get; }

    int? FinishMinSpeed { get; set; }
    int TrueFinishMinSpeed { get; }

    int? FinishMaxSpeed { get; set; }
    int TrueFinishMaxSpeed { get; }

    int? FinishMinLimitSpeed { get; set; }
    int TrueFinishMinLimitSpeed { get; }

    double? MinRadius { get; set; }
    double TrueMinRadius { get; }

    double? MaxArcSegmentLength { get; set; }
    double TrueMaxArcSegmentLength { get; }

    double? StartLength { get; set; }
    double TrueStartLength { get; }

    double? SlowLength { get; set; }
    double TrueSlowLength { get; }

    double? TensionLength { get; set; }
    double TrueTensionLength { get; }

    double? PlasticAfterCutCoeff { get; set; }
    double TruePlasticAfterCutCoeff { get; }

    /// <summary>
    /// The property has the same name as its enum type, yet C# still resolves FiberPrintOrder on
    /// the next line to the type.
    /// </summary>
    FiberPrintOrder? FiberPrintOrder { get; set; }
    FiberPrintOrder TrueFiberPrintOrder { get; }

    void SetDefault();
}
