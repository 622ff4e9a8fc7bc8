/*
 * Declares a bindable contract for overhang perimeters: a generation flag, flow multiplier and
 * integer print speed, each held as a nullable/True pair.
 */
using System.ComponentModel;

namespace Settings.Memento;

public interface IOverhangInsetSettingsMemento : INotifyPropertyChanged
{
    bool? GenerateOverhangPerimeters { get; set; }
    bool TrueGenerateOverhangPerimeters { get; }

    double? PerimetersFlowMultiplier { get; set; }
    double TruePerimetersFlowMultiplier { get; }

    int? PerimetersPrintSpeed { get; set; }
    int TruePerimetersPrintSpeed { get; }

    void SetDefault();
}
