/*
 * Read-only overhang infill switch, flow multiplier, print and fan speeds, and a fan-override
 * flag.
 */
namespace Settings.Entities.Overhang {
	public interface IOverhangInfillSettings {
		bool GenerateOverhangInfill { get; }

		double InfillFlowMultiplier { get; }
		int InfillPrintSpeed { get; }
		int InfillFanSpeed { get; }

		bool NeedOverrideFanSpeed { get; }
	}
}
