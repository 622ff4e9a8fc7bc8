/*
 * Cellular infill for one layer, made of segment polygons printed with a plastic slot. It can be
 * cloned to another Z and layer index or reduced to a given area, and each of these returns an
 * ICellularInfill.
 */
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Settings.PrintSettings;
using System.Collections.Generic;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface ICellularInfill : IGenerateBlocks
    {
        List<List<Segment>> SegmentPolygons { get; }
        ISEMPPPlastic Slot { get; }
        long AbsoluteZUM { get; }
        int LayerIndex { get; }

        ICellularInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);

        ICellularInfill TakeCellularInfillByArea(List<List<IntPoint>> area);
    }
}
