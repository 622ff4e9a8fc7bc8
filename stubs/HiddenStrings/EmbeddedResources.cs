// Stands in for a hidden-string table (strings kept out of the source and fetched by number).
// It decodes nothing: every number gives string.Empty.
namespace SettingsDB
{
    public static class EmbeddedResources
    {
        public static string GetString(int id)
        {
            return string.Empty;
        }
    }
}
