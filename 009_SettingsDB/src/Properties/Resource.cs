/*
 * Holds the English texts the store shows when a save fails or the database file cannot be opened,
 * each returned as a fixed string by a property.
 */
namespace SettingsDB.Properties
{
    /// <summary>
    /// Messages of the settings store.
    /// </summary>
    internal static class Resource
    {
        internal static string ErrorUpdateSettigns => "The settings were not saved: the database row was changed or removed meanwhile.";

        internal static string DataBaseWasNotOpened => "The database file could not be opened: its version is newer than this program's or it could not be migrated.";
    }
}
