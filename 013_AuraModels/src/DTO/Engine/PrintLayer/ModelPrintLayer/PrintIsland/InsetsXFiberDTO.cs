using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

/// <summary>
/// Print island x insets with fiber DTO
/// </summary>
public class InsetsXFiberDTO
{
    /// <summary>
    /// Each polygon is a PolygonFiberDTO, not a segment list like the plastic inset polygons.
    /// </summary>
    private readonly IEnumerable<PolygonFiberDTO> _polygons;
    /// <summary>
    /// Height in micrometres, stored beside the layer index so the insets can be placed on their
    /// own.
    /// </summary>
    private readonly long _absoluteZUM;
    private readonly int _layerIndex;

    public IEnumerable<PolygonFiberDTO> Polygons => _polygons;
    public long AbsoluteZUM => _absoluteZUM;
    public int LayerIndex => _layerIndex;

    /// <summary>
    /// Initializes an instance of the <see cref="InsetsXFiberDTO"/> class.
    /// </summary>
    /// <param name="polygons">The polygons of segments</param>
    /// <param name="absoluteZUM">Absolute Z micrometer distance from print bed</param>
    /// <param name="layerIndex">The layer index</param>
    public InsetsXFiberDTO
    (
        IEnumerable<PolygonFiberDTO> polygons,
        long absoluteZUM,
        int layerIndex
    )
    {
        // Stored as passed, with no copy and no null check; an empty list is accepted.
        _polygons = polygons;
        _absoluteZUM = absoluteZUM;
        _layerIndex = layerIndex;
    }
}
