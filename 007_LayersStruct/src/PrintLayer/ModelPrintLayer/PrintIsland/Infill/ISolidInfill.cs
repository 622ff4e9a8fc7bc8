/*
 * Describes solid infill that can generate blocks, with segment polygons, SlotP, AbsoluteZUM and
 * LayerIndex, and returns an instance for a given area.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public interface ISolidInfill: IGenerateBlocks
    {
        List<List<Segment>> SegmentPolygons { get; }
        ISEMPPPlastic SlotP { get;}
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        /// <summary>
        /// The returned copy is given both a new Z value and a new layer index in a single call.
        /// </summary>
        ISolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        ISolidInfill TakeSolidInfillByArea(List<List<IntPoint>> area);
    }
}
