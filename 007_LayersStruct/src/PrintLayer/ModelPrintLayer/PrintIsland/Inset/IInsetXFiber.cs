/*
 * Describes fiber insets that can generate blocks. They hold PolygonFiber items, an occupied area,
 * AbsoluteZUM and LayerIndex, and offer clone-at-Z and area-based take methods.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
    public interface IInsetXFiber:IGenerateBlocks
    {
        List<PolygonFiber> Polygons { get; }
        /// <summary>
        /// This is the only member in this interface with a setter, so the occupied area can be
        /// replaced after the instance exists.
        /// </summary>
        List<List<List<IntPoint>>> AreaOccupied { get; set; }
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        IInsetXFiber CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        IInsetXFiber TakeInsetXFByArea(List<List<IntPoint>> area);
    }
}
