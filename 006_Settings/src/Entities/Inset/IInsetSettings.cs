/*
 * Holds one writable switch, ExpandThinWalls, marked [Advanced].
 */
namespace Settings.Entities.Inset {
	public interface IInsetSettings {
		[Advanced]
		bool ExpandThinWalls { get; set; }
	}
}
