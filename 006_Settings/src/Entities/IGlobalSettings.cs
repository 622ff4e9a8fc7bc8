/*
 * Session-wide slicing options: first-layer and macro-layer measurements, travel and retraction
 * switches, and a minimum layer time for slowing.
 */
namespace Settings.Entities {
	public interface IGlobalSettings {
		
		double FLEWCoeffToNormal { get; }
		double FLThickness { get; }
		int FLThicknessUM { get; }
		int FLSpeed { get; }
		double MacroLayerHeight { get; }
		int MacroLayerHeightUM { get; }
		double TrimGapRatio { get; }

		/// <summary>
		/// Only DoZHopWhenRetract and DoAvoidCrossingPerimeters are writable; every other member is
		/// read-only.
		/// </summary>
		bool DoZHopWhenRetract { get; set; }

		bool DoAvoidCrossingPerimeters { get; set; }
		bool GenerateWipeTower { get; }
		bool DoRetractOnlyWhenCrossingPerimeters { get; }
		bool DoRetractOnLayerChange { get; }

		bool DoCoastBeforeRetract { get; }
		bool DoWipeNozzle { get; }

		double MinLayerTimeForSlowing { get; }
	}
}
