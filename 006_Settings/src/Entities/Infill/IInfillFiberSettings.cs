/*
 * Fiber infill on/off switch, pattern choices and the composite extruder (IExtruderPF) it uses;
 * all members are read-only.
 */
using Settings.Printer;
using Aura.Models.Enums;

namespace Settings.Entities.Infill {
	public interface IInfillFiberSettings {
		
		bool GenerateFiberInfill { get; }
		FiberInfillType FiberInfillType { get; }
		AnisogridRibPlacement AnisogridRibPlacement { get; }
		
		IExtruderPF Extruder { get; }
	}
}
