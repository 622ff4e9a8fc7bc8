/*
 * Declares a bindable contract for per-object settings: solid top and bottom layer counts, brim,
 * skirt and support flags, and wipe-tower placement and size. Each nullable, settable value has a
 * read-only, non-nullable True counterpart, and INotifyPropertyChanged supplies the change event.
 */
using System.ComponentModel;

namespace Settings.Memento;

public interface IGlobalVariableSettingsMemento : INotifyPropertyChanged
{
    int? InfillSTopLayerCount { get; set; }
    int? InfillSBottomLayerCount { get; set; }
    int TrueInfillSTopLayerCount { get; }
    int TrueInfillSBottomLayerCount { get; }

    bool? GenerateBrim { get; set; }
    bool TrueGenerateBrim { get; }

    bool? GenerateSkirt { get; set; }
    bool TrueGenerateSkirt { get; }

    bool? GenerateSupport { get; set; }
    bool TrueGenerateSupport { get; }

    bool? GenerateWipeTower { get; set; }
    bool TrueGenerateWipeTower { get; }

    double? WipeTowerPosX { get; set; }
    double TrueWipeTowerPosX { get; }

    double? WipeTowerPosY { get; set; }
    double TrueWipeTowerPosY { get; }

    double? WipeTowerWidth { get; set; }
    double TrueWipeTowerWidth { get; }

    double? WipeTowerLength { get; set; }
    double TrueWipeTowerLength { get; }

    int? WTLoopsCount { get; set; }
    int TrueWTLoopsCount { get; }

    /// <summary>
    /// The non-nullable counterpart of WTBrimLoopsCount is named TrueBrimWTLoopsCount, so search
    /// for that name, not TrueWTBrimLoopsCount.
    /// </summary>
    int? WTBrimLoopsCount { get; set; }
    int TrueBrimWTLoopsCount { get; }

    void SetDefault();
}
