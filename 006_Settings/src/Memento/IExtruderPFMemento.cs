/*
 * Editable settings for a composite plastic-and-fiber extruder: index, offsets, cut, extra length,
 * heating, fan and nozzle contact radii. Most values are nullable with a read-only True
 * counterpart, and the type exposes both changing and changed notifications.
 */
using System.ComponentModel;

namespace Settings.Memento {
	public interface IExtruderPFMemento : INotifyPropertyChanged, IExtruderMemento, ISettingsMemento, INotifyPropertyChanging {
		int? ExtruderIndex { get; set; }
		int TrueExtruderIndex { get; }

		double? OffsetX { get; set; }
		double TrueOffsetX { get; }

		double? OffsetY { get; set; }
		double TrueOffsetY { get; }

		double? OffsetZ { get; set; }
		double TrueOffsetZ { get; }



		/// <summary>
		/// NozzleCDiameter, CutCode and FiberDelay have no True pair, unlike most settings here.
		/// </summary>
		double NozzleCDiameter { get; set; }

		double? CutDistance { get; set; }
		double TrueCutDistance { get; }

		double? ExtraLengthF { get; set; }
		double TrueExtraLengthF { get; }

		double? HeatupSpeed { get; set; }
		double TrueHeatupSpeed { get; }

		double FiberDelay { get; }

		int? FanIndex { get; set; }
		int TrueFanIndex { get; }

		bool? HasFan { get; set; }
		bool TrueHasFan { get; }

		string CutCode { get; set; }

		double? NozzleContactRadius { get; set; }
		double TrueNozzleContactRadius { get; }

		double? NozzleContactRadiusExtended { get; set; }
		double TrueNozzleContactRadiusExtended { get; }
		void SetDefault();
	}
}
