/*
 * Declares a bindable contract for solid fiber infill that has the same five nullable/True pairs
 * as the cellular fiber contract but no rib-placement setting. INotifyPropertyChanged provides
 * change notification.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface IInfillXFiberSolidSettingsMemento : INotifyPropertyChanged
    {
        double? EW { get; set; }
        double TrueEW { get; }

        double? ExtrusionFiberRegularPercent { get; set; }
        double TrueExtrusionFiberRegularPercent { get; }

        double? SpeedCoefficient { get; set; }
        double TrueSpeedCoefficient { get; }

        double? MinSegmentLength { get; set; }
        double TrueMinSegmentLength { get; }

        double? ExtendIntoPerimeters { get; set; }
        double TrueExtendIntoPerimeters { get; }


        void SetDefault();
    }
}
