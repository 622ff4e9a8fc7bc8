/*
 * Read-only view of the brim parameters a consumer needs, including the plastic extruder
 * (IExtruderP) that prints the brim.
 */
using Settings.Printer;

namespace Settings.Entities.Brim {
	
	public interface IBrimSettings {
		bool GenerateBrim { get; }
		double ExtrusionFilamentPerMM { get; }
		double EWCoeff { get; }
		int EWUM { get; }
		int LineSpacingUM { get; }
		int Speed { get; }
		int Loops { get; }
		double TrimGapRatio { get; }
		IExtruderP Extruder { get; }
	}
}
