/*
 * Carries the total number of layers, set once at construction.
 */
namespace Aura.Engine.PostProcessor.Blocks
{
    public class LayersCount : PPBlock
    {
        private readonly int _layerCount;

        public int Count => _layerCount;

        
        public LayersCount(int count) => _layerCount = count;
        
    }
}
