/*
 * Editable plastic extruder settings: index, XYZ offsets, nozzle diameter, heat-up speed and fan.
 * Every value is nullable and paired with a read-only, non-nullable True counterpart, and
 * SetDefault is also provided.
 */
using System.ComponentModel;

namespace Settings.Memento {
	public interface IExtruderPMemento : INotifyPropertyChanged, IExtruderMemento, ISettingsMemento, INotifyPropertyChanging {
		int? ExtruderIndex { get; set; }
		int TrueExtruderIndex { get; }

		double? OffsetX { get; set; }
		double TrueOffsetX { get; }

		double? OffsetY { get; set; }
		double TrueOffsetY { get; }

		double? OffsetZ { get; set; }
		double TrueOffsetZ { get; }

		double? NozzleDiameter { get; set; }
		double TrueNozzleDiameter { get; }

		double? HeatupSpeed { get; set; }
		double TrueHeatupSpeed { get; }

		bool? HasFan { get; set; }
		bool TrueHasFan { get; }

		int? FanIndex { get; set; }
		int TrueFanIndex { get; }

		void SetDefault();
	}
}
