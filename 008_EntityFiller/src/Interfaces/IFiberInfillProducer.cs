using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Models;

namespace EntityFiller
{
    /// <summary>
    /// Fills an area with one fiber infill pattern: the fiber polygons and the plastic segments
    /// that go with them.
    /// </summary>
    public interface IFiberInfillProducer
    {
        (List<PolygonFiber> polygons, List<Segment> segments) GetInfills(List<List<List<IntPoint>>> area, SessionSet sessionSet, int macroLayerIndex);
    }
}
