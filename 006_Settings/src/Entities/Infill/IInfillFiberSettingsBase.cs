/*
 * Read-only extrusion, width, speed and segment values for fiber infill. Lengths come as a double
 * with a UM twin, as in MinSegmentLength and MinSegmentLengthUM.
 */
namespace Settings.Entities.Infill {
	public interface IInfillFiberSettingsBase {
		double ExtrusionFiberPerMM { get; }
		double ExtrusionFilamentPerMM { get; }
		double ExtrusionFilamentPerMMFL { get; }

		double ExtrusionFiberRegularPercent { get; }
		int EWUM { get; }
		double SpeedCoefficient { get; }

		double MinSegmentLength { get; }
		int MinSegmentLengthUM { get; }
		double ExtendIntoPerimeters { get; }
		int ExtendIntoPerimetersUM { get; }
	}
}
