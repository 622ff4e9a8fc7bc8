/*
 * Read-only plastic cellular infill parameters: density percent, extrusion, speeds, cell type,
 * starting angle and angle step, and the plastic extruder.
 */
using Settings.Printer;
using Aura.Models.Enums;

namespace Settings.Entities.Infill {
	public interface IInfillPlasticCellularSettings {
		double ExtrusionFilamentPerMM { get; }
		double ExtrusionFilamentPerMMFL { get; }

		int Percent { get; }
		double EWCoeff { get; }
		int EWUM { get; }
		int SpeedFL { get; }
		int Speed { get; }
		InfillType CellularType { get; }
		double StartingAngle { get; }
		double AngleStep { get; }

		IExtruderP Extruder { get; }
	}
}
