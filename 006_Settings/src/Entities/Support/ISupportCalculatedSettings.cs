/*
 * Read-only support values for thick, thin and interface extrusion, widths and self-support
 * distance, with separate extruders for regular support and its interface.
 */
using Settings.Printer;

namespace Settings.Entities.Support {
	public interface ISupportCalculatedSettings {
		double ExtrusionFilamentThickPerMM { get; }
		double ExtrusionFilamentThinPerMM { get; }
		double ExtrusionFilamentInterfacePerMM { get; }
		double ExtrusionFilamentPerMMFL { get; }
		int EWUMRegular { get; }
		int EWUMInterface { get; }
		int EWUMFL { get; }
		int SelfSupportDistanceUM { get; }
		IExtruderP Extruder { get; }
		IExtruderP ExtruderInterface { get; }
	}
}
