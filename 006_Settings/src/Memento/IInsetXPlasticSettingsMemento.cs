/*
 * Declares a bindable contract for inner plastic perimeters: width coefficient, multiplier and
 * integer speed, each held as a nullable/True pair.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface IInsetXPlasticSettingsMemento : INotifyPropertyChanged
    {
        double? EWCoeff { get; set; }
        double TrueEWCoeff { get; }

        double? ExtrusionMultiplierP { get; set; }
        double TrueExtrusionMultiplierP { get; }

        int? Speed { get; set; }
        int TrueSpeed { get; }

        void SetDefault();
    }
}
