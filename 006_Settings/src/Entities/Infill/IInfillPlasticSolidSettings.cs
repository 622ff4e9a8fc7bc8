/*
 * Read-only plastic solid infill parameters. FL variants sit beside the regular extrusion, width
 * and speed values, along with counts of solid top and bottom layers, the starting angle and step,
 * and the plastic extruder.
 */
using Settings.Printer;

namespace Settings.Entities.Infill {
	public interface IInfillPlasticSolidSettings {
		double ExtrusionFilamentPerMM { get; }
		double ExtrusionFilamentPerMMFL { get; }
		double EWCoeff { get; }
		int EWUMFL { get; }
		int EWUM { get; }

		int SpeedFL { get; }
		int Speed { get; }
		double ExtendIntoPerimeter { get; }
		int ExtendIntoPerimeterUM { get; }
		int SolidTopLayerCount { get; }
		int SolidBottomLayerCount { get; }
		double StartingAngle { get; }
		double AngleStep { get; }
		IExtruderP Extruder { get; }
	}
}
