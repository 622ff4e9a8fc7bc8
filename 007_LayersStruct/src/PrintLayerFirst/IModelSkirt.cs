/*
 * Describes a block-generating skirt whose nested segment loops are settable.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;

namespace LayersStruct.PrintLayerFirst
{
    public interface IModelSkirt:IGenerateBlocks
    {
        List<List<List<Segment>>> SkirtLoops { get; set; }
    }
}
