/*
 * Describes a support island that can generate blocks. It exposes perimeter and infill segments,
 * contour paths and SlotP, and offers GetConvex returning one point path, a clone at a new Z value
 * and layer, and an emptiness check.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland
{
    public interface ISupportIsland:IGenerateBlocks
    {
        List<List<Segment>> Perimeters { get; }
        List<List<IntPoint>> Contour{ get; }
        List<List<Segment>> Infill { get;}
        ISEMPPPlastic SlotP { get; }
        List<IntPoint> GetConvex();
        ISupportIsland CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);
        bool IsEmpty();
    }
}
