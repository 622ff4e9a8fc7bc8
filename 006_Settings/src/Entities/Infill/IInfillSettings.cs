/*
 * Infill on/off switch, which is writable, plus a read-only micro-layer height.
 */
namespace Settings.Entities.Infill {
	public interface IInfillSettings {
		bool Generate { get; set; }

		int MicroLayerHeightUM { get; }
	}
}
