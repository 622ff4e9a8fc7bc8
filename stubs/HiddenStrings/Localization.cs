// Stands in for a hidden-string table (strings kept out of the source and fetched by number).
// It decodes nothing: every number gives string.Empty.
namespace Aura.Models.i18n
{
    public static class Localization
    {
        public static class Catalog
        {
            public static string avw(int id)
            {
                return string.Empty;
            }
        }
    }
}
