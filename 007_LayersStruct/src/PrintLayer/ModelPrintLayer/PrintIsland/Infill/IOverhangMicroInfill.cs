/*
 * Describes overhang micro infill that can generate blocks. It exposes its segment polygons, the
 * area it occupies as Clipper point paths, SlotP, AbsoluteZUM and LayerIndex, and returns an
 * instance for a given area.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IOverhangMicroInfill: IGenerateBlocks
    {
        List<List<Segment>> SegmentPolygons { get; }
        List<List<List<IntPoint>>> AreaOccupied { get; }
        ISEMPPPlastic SlotP { get;}
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        IOverhangMicroInfill TakeOverhangMicroInfillByArea(List<List<IntPoint>> area);
    }
}
