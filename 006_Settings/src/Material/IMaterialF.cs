/*
 * Read-only fiber material data: name and type, fiber diameter, speeds, z-hop and end-gap
 * distances, plastic-retract and fan options, density, spool and cost figures, and a version.
 */
namespace Settings.Material {
	public interface IMaterialF {
		string Name { get; }
		string FiberType { get; }

		double FiberDiameter { get; }
		int FiberDiameterUM { get; }

		int ExtraSpeedF { get; }
		double ZHopF { get; }
		int ZHopFUM { get; }
		double ZHopFPauseAdhesion { get; }


		double EndPolygonEmptyDistanceMM { get; }
		int EndPolygonEmptyDistanceUM { get; }

		bool DoPlasticRetract { get; }
		int FanSpeed { get; }
		double LinearDensity { get; }
		double CostPerSpool { get; }
		double LengthPerSpool { get; }
		string Description { get; }
		int Version { get; }
		bool IsBelmetoApproved { get; }
	}
}
