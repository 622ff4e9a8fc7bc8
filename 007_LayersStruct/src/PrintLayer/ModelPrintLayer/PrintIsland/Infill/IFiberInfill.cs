using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using System.Collections.Generic;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    /// <summary>
    /// Fiber infill paths; every polygon must have the same number of points, and no two polygons
    /// in a layer may share an offset.
    /// </summary>
    public interface IFiberInfill : IGenerateBlocks
    {
        // Кол-во элементов в полигоне, должно быть одинаковым во всех полигонах.

        // Полигоны в одном слое не должны иметь одинакового смещения.
        List<PolygonFiber> Polygons { get; }
        long AbsoluteZUM { get; }
        int LayerIndex { get; }

        IFiberInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);

        /// <summary>
        /// Clips the infill to the given area, in the same way as the other infill types.
        /// </summary>
        IFiberInfill TakeFiberInfillByArea(List<List<IntPoint>> area);
    }
}
