/*
 * Describes a block-generating brim whose nested segment loops are settable.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;

namespace LayersStruct.PrintLayerFirst
{
    public interface IModelBrim:IGenerateBlocks
    {
        List<List<List<Segment>>> BrimLoops { get;  set; }
    }
}
