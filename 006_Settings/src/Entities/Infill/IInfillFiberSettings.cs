using Settings.Printer;

namespace Settings.Entities.Infill {
	/// <summary>
	/// SOLID is the only non-cellular fibre layout.
	/// </summary>
	public enum FiberInfillType {
		SOLID,
		CELLULAR_RHOMBIC,
		CELLULAR_ISOGRID,
		CELLULAR_ANISOGRID
	}

	/// <summary>
	/// Used only with the anisogrid layout.
	/// </summary>
	public enum AnisogridRibPlacement {
		NEAR_APEX,
		MIDDLE
	}
	
	/// <summary>
	/// Selects whether fibre infill is printed, its layout, and the composite extruder that prints
	/// it.
	/// </summary>
	public interface IInfillFiberSettings {
		
		bool GenerateFiberInfill { get; }
		FiberInfillType FiberInfillType { get; }
		AnisogridRibPlacement AnisogridRibPlacement { get; }
		
		IExtruderPF Extruder { get; }
	}
}
