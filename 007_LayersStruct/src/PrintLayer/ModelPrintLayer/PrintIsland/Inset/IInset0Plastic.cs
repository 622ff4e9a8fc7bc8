/*
 * Describes inset 0 plastic that can generate blocks. It exposes outer and inner segment groups as
 * three-level lists, AbsoluteZUM and LayerIndex, and offers an area-based take.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
    public interface IInset0Plastic:IGenerateBlocks
    {
        List<List<List<Segment>>> Outers { get; }
        List<List<List<Segment>>> Inners { get; }
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        IInset0Plastic TakeInset0ByArea(List<List<IntPoint>> area);
    }
}
