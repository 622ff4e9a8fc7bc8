/*
 * Plastic settings for the InsetX perimeters: a writable Generate switch, read-only extrusion,
 * width and speed values, and counts of plastic loops outside fiber, inside fiber and with plastic
 * only.
 */
using Settings.Printer;

namespace Settings.Entities.Inset {
	public interface IInsetXPlasticSettings {
		bool Generate { get; set; }

		double ExtrusionFilamentPerMM { get; }
		double ExtrusionFilamentPerMMFL { get; }
		double ExtrusionFilamentNoSolidPerMMFL { get; }
		double EWCoeff { get; }
		int EWUMFL { get; }
		int EWUM { get; }

		int SpeedFL { get; }
		int Speed { get; }
		int OuterPlasticWhenFiberCount { get; }
		int InnerPlasticWhenFiberCount { get; }
		int OnlyPlasticCount { get; }
		double TrimGapRatio { get; }
		IExtruderP Extruder { get; }
	}
}
