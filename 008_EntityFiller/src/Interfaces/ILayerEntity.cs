using Slicer;

namespace EntityFiller
{
    /// <summary>
    /// Anything that carries the layer entity flags of its layer: micro layers, internal masks and
    /// support layer data.
    /// </summary>
    public interface ILayerEntity
    {
        LayerEntity LayerEntity { get; }
    }
}
