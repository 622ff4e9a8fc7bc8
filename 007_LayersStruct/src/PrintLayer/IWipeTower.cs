/*
 * Exposes the wipe tower's print polygons, brim, clearing polygon and the point used for an
 * extruder change.
 */
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using System.Collections.Generic;

namespace LayersStruct.PrintLayer
{
    public interface IWipeTower
    {
        List<List<Segment>> PrintPolygons { get; }
        List<List<Segment>> Brim { get; }
        List<Segment> ClearPolygon { get; }
        IntPoint PointForChange { get; }
    }
}
