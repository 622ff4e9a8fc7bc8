/*
 * Describes overhang solid infill that can generate blocks. It has the same members as the micro
 * variant except for an occupied area, and its take method returns an IOverhangSolidInfill.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface IOverhangSolidInfill: IGenerateBlocks
    {
        List<List<Segment>> SegmentPolygons { get; }
        ISEMPPPlastic SlotP { get;}
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        IOverhangSolidInfill TakeOverhangSolidInfillByArea(List<List<IntPoint>> area);
    }
}
