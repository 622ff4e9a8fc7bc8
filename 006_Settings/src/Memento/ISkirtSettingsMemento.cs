/*
 * Skirt settings memento that uses the nullable-plus-True pattern for the extrusion multiplier,
 * distance and loop count, with a SetDefault method.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface ISkirtSettingsMemento : INotifyPropertyChanged
    {
        #region Skirt
        double? ExtrusionMultiplierP { get; set; }
        double TrueExtrusionMultiplierP { get; }
        double? Distance { get; set; }
        double TrueDistance { get; }
        int? Loops { get; set; }
        int TrueLoops { get; }
        void SetDefault();
        #endregion
    }
}
