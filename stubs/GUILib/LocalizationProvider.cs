// Stands in for the GUI library's localization provider (GUILib, not served), which fetches a
// translated string by dictionary and key. There are no translations here: every lookup gives
// its key back, so a unit looked up as ("Unit", "mm") reads "mm".
namespace GUILib.Localization
{
    public class LocalizationProvider
    {
        public static LocalizationProvider Instance { get; } = new LocalizationProvider();

        public string GetString(string dictionary, string key)
        {
            return key;
        }
    }
}
