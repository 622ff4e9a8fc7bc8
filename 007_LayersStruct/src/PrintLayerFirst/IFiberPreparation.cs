/*
 * Describes block-generating fiber preparation that exposes a Segment and a Tail.
 */
using Aura.Engine.Util.GeometryBasics;

namespace LayersStruct.PrintLayerFirst
{
    public interface IFiberPreparation:IGenerateBlocks
    {
        Segment Segment { get; }
        Segment Tail { get; }
    }
}
