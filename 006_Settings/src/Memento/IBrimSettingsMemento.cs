/*
 * Editable brim values as nullables, each with a non-nullable True counterpart, plus SetDefault
 * and change notification.
 */
using System.ComponentModel;

namespace Settings.Memento {
	public interface IBrimSettingsMemento : INotifyPropertyChanged {
		double? EWCoeff { get; set; }
		double TrueEWCoeff { get; }

		double? ExtrusionMultiplierP { get; set; }
		double TrueExtrusionMultiplierP { get; }

		int? Loops { get; set; }
		int TrueLoops { get; }
		void SetDefault();
	}
}
