/*
 * Declares a bindable contract for the outermost plastic perimeter. It adds contour and hole
 * expansion to the width, multiplier and speed pairs found in the other plastic perimeter
 * contract.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface IInset0PlasticSettingsMemento : INotifyPropertyChanged
    {
        double? EWCoeff { get; set; }
        double TrueEWCoeff { get; }

        double? ExtrusionMultiplierP { get; set; }
        double TrueExtrusionMultiplierP { get; }

        int? Speed { get; set; }
        int TrueSpeed { get; }

        double? OuterContourExpansion { get; set; }
        double TrueOuterContourExpansion { get; }

        double? HolesExpansion { get; set; }
        double TrueHolesExpansion { get; }

        void SetDefault();
    }
}
