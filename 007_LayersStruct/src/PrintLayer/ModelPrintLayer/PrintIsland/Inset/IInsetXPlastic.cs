/*
 * Describes IInsetXPlastic, which matches IInset0Plastic by generating blocks and exposing outer
 * and inner segment groups, AbsoluteZUM and LayerIndex. It also adds a clone at a new Z value and
 * layer index.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
    public interface IInsetXPlastic:IGenerateBlocks
    {
        List<List<List<Segment>>> Outers { get; }
        List<List<List<Segment>>> Inners { get; }
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        IInsetXPlastic CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        IInsetXPlastic TakeInsetXPByArea(List<List<IntPoint>> area);
    }
}
