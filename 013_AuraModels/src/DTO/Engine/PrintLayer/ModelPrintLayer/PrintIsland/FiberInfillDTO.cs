using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

/// <summary>
/// Print island infill DTO
/// </summary>
public class FiberInfillDTO
{
    /// <summary>
    /// Fiber polygons are PolygonFiberDTO items rather than plain segment lists like the plastic
    /// infill.
    /// </summary>
    private readonly IEnumerable<PolygonFiberDTO> _polygons;
    /// <summary>
    /// Height in micrometres, stored beside the layer index so the infill can be placed on its own.
    /// </summary>
    private readonly long _absoluteZUM;
    private readonly int _layerIndex;

    public IEnumerable<PolygonFiberDTO> Polygons => _polygons;
    public long AbsoluteZUM => _absoluteZUM;
    public int LayerIndex => _layerIndex;

    /// <summary>
    /// Initializes an instance of the <see cref="FiberInfillDTO"/> class.
    /// </summary>
    /// <param name="polygons">The polygons</param>
    /// <param name="absoluteZUM">Absolute Z micrometer distance from print bed</param>
    /// <param name="layerIndex">The layer index</param>
    public FiberInfillDTO
    (
        IEnumerable<PolygonFiberDTO> polygons,
        long absoluteZUM,
        int layerIndex
    )
    {
        // Stored as passed, with no copy and no null check.
        _polygons = polygons;
        _absoluteZUM = absoluteZUM;
        _layerIndex = layerIndex;
    }
}
