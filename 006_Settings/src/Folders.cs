/*
 * Flag set of storage folder kinds; values combine, e.g. USER | PLASTIC = 6.
 */
namespace Settings {
	[System.Flags]
	public enum Folders {
		DEFAULT = 1,
		USER = 2,
		PLASTIC = 4,
		FIBERS = 8,
		MATERIALS = 16,
		PRINTERS = 32,
		PROFILES = 64,
		SESSIONS = 128
	}
}
