// Stands in for a hidden-string table (strings kept out of the source and fetched by number).
// It decodes nothing: every number gives string.Empty.
namespace Aura.Engine.PostProcessor.PostProcessors
{
    public static class StringCipher
    {
        public static string hp(int id)
        {
            return string.Empty;
        }
    }
}
