/*
 * Declares a bindable contract for overhang infill: a generation flag, flow multiplier, integer
 * print and fan speeds, and a fan-override flag, each held as a nullable/True pair.
 */
using System.ComponentModel;

namespace Settings.Memento;

public interface IOverhangInfillSettingsMemento : INotifyPropertyChanged
{
    bool? GenerateOverhangInfill { get; set; }
    bool TrueGenerateOverhangInfill { get; }

    double? InfillFlowMultiplier { get; set; }
    double TrueInfillFlowMultiplier { get; }

    int? InfillPrintSpeed { get; set; }
    int TrueInfillPrintSpeed { get; }

    int? InfillFanSpeed { get; set; }
    int TrueInfillFanSpeed { get; }

    bool? NeedOverrideFanSpeed { get; set; }
    bool TrueNeedOverrideFanSpeed { get; }

    void SetDefault();
}
