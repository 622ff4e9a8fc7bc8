/*
 * A height range with a layup rule and a priority. Settable MM heights have read-only UM twins,
 * Priority is nullable beside TruePriority, and the type exposes INotifyPropertyChanged.
 */
using System.ComponentModel;
using Settings.Memento;

namespace Settings.LayupData {
	public interface IRegionData : INotifyPropertyChanged {
		double StartHeightMM { get; set; }
		int StartHeightUM { get; }

		double EndHeightMM { get; set; }
		int EndHeightUM { get; }

		ILayupRule LayupRule { get; set; }

		int TruePriority { get; }
		int? Priority { get; set; }

		double HeightMM { get; }
		int HeightUM { get; }

		IRegionData Clone();

	}
}
