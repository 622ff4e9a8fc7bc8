/*
 * Micro infill holding segment polygons, the area it occupies as nested polygon lists, and its
 * plastic slot. Like cellular infill, it can be cloned to another Z and layer index or cut to an
 * area.
 */
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Settings.PrintSettings;
using System.Collections.Generic;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IMicroInfill : IGenerateBlocks
    {
        List<List<Segment>> SegmentPolygons { get; }
        List<List<List<IntPoint>>> AreaOccupied { get; }
        ISEMPPPlastic SlotP { get; }
        long AbsoluteZUM { get; }
        int LayerIndex { get; }

        IMicroInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        IMicroInfill TakeMicroInfillByArea(List<List<IntPoint>> area);
    }
}
