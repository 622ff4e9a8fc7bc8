/*
 * Read-only overhang perimeter switch, flow multiplier and print speed.
 */
namespace Settings.Entities.Overhang {
	public interface IOverhangInsetSettings {
		bool GenerateOverhangPerimeters { get; }

		double PerimetersFlowMultiplier { get; }
		int PerimetersPrintSpeed { get; }
	}
}
