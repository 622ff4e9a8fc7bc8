/*
 * Declares a bindable contract for fiber perimeters: width, fiber extrusion percent and speed
 * coefficient, each held as a nullable/True pair.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface IInsetXFiberSettingsMemento : INotifyPropertyChanged
    {
        double? EW { get; set; }
        double TrueEW { get; }

        double? ExtrusionFiberRegularPercent { get; set; }
        double TrueExtrusionFiberRegularPercent { get; }

        double? SpeedCoefficient { get; set; }
        double TrueSpeedCoefficient { get; }

        void SetDefault();
    }
}
