// Stands in for a hidden-string table (strings kept out of the source and fetched by number).
// It decodes nothing: every number gives string.Empty.
namespace Aura.Models.Limits
{
    public static class Translator
    {
        public static string GetCStringUTF8(int id)
        {
            return string.Empty;
        }
    }
}
