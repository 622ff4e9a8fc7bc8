// Stands in for a hidden-string table (strings kept out of the source and fetched by number).
// It decodes nothing: every number gives string.Empty.
namespace Settings
{
    public static class at
    {
        public static string ayr(int id)
        {
            return string.Empty;
        }
    }
}
