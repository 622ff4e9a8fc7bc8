/*
 * Read-only skirt parameters, with the distance given both as Distance and as DistanceUM, and the
 * plastic extruder.
 */
using Settings.Printer;

namespace Settings.Entities.Skirt {
	public interface ISkirtSettings {
		bool GenerateSkirt { get; }
		double ExtrusionFilamentPerMM { get; }
		int EWUM { get; }
		int Speed { get; }
		double Distance { get; }
		int DistanceUM { get; }
		int Loops { get; }
		IExtruderP Extruder { get; }
	}
}
