/*
 * Declares a bindable contract for solid plastic infill. Each nullable, settable value is paired
 * with a read-only, non-nullable True member, and INotifyPropertyChanged provides change
 * notification.
 */
using System.ComponentModel;

namespace Settings.Memento
{
    public interface IInfillPlasticSolidSettingsMemento : INotifyPropertyChanged
    {
        double? EWCoeff { get; set; }
        double TrueEWCoeff { get; }

        double? ExtrusionMultiplierP { get; set; }
        double TrueExtrusionMultiplierP { get; }

        int? Speed { get; set; }
        int TrueSpeed { get; }

        double? ExtendIntoPerimeter { get; set; }
        double TrueExtendIntoPerimeter { get; }

        double? StartingAngle { get; set; }
        double TrueStartingAngle { get; }

        double? AngleStep { get; set; }
        double TrueAngleStep { get; }

        /// <summary>
        /// The nullable flag has three states, and its True counterpart reduces them to two.
        /// </summary>
        bool? DoThinSolidOnEdges { get; set; }
        bool TrueDoThinSolidOnEdges { get; }

        void SetDefault();
    }
}
