/*
 * Parameters for the Inset0 plastic perimeter: a writable Generate switch, then read-only loop
 * count, extrusion, width, speed and trim values, and the plastic extruder.
 */
using Settings.Printer;

namespace Settings.Entities.Inset {
	public interface IInset0PlasticSettings {
		bool Generate { get; set; }

		int LoopsCount { get; }
		double ExtrusionFilamentPerMM { get; }
		double ExtrusionFilamentPerMMFL { get; }
		double ExtrusionFilamentNoSolidPerMMFL { get; }
		double EWCoeff { get; }
		int EWUMFL { get; }
		int EWUM { get; }
		int SpeedFL { get; }
		int Speed { get; }
		double TrimGapRatio { get; }
		IExtruderP Extruder { get; }
	}
}
