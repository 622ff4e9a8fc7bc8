// Stands in for a hidden-string table (strings kept out of the source and fetched by number).
// It decodes nothing: every number gives string.Empty.
namespace LayersStruct.PPBlocksCollection
{
    public static class ResourceStringLoader
    {
        public static string od(int id)
        {
            return string.Empty;
        }
    }
}
