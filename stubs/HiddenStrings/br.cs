// Stands in for a hidden-string table (strings kept out of the source and fetched by number).
// It decodes nothing: every number gives string.Empty.
namespace Aura.Engine.Util.GeometryBasics
{
    public static class br
    {
        public static string yq(int id)
        {
            return string.Empty;
        }
    }
}
