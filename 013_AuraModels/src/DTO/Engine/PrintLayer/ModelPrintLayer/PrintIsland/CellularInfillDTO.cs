using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

/// <summary>
/// Print island infill DTO
/// </summary>
public class CellularInfillDTO
{
    private readonly IEnumerable<IEnumerable<SegmentDTO>> _segmentPolygons;
    /// <summary>
    /// Infill carries its own height and layer index, so it can be placed without its enclosing
    /// layer.
    /// </summary>
    private readonly long _absoluteZUM;
    /// <summary>
    /// No range is enforced on the index here.
    /// </summary>
    private readonly int _layerIndex;

    public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons => _segmentPolygons;
    public long AbsoluteZUM => _absoluteZUM;
    public int LayerIndex => _layerIndex;

    /// <summary>
    /// Initializes an instance of the <see cref="CellularInfillDTO"/> class.
    /// </summary>
    /// <param name="segmentPolygons">The polygons of segments</param>
    /// <param name="absoluteZUM">Absolute Z micrometer distance from print bed</param>
    /// <param name="layerIndex">The layer index</param>
    public CellularInfillDTO
    (
        IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons,
        long absoluteZUM,
        int layerIndex
    )
    {
        // The polygon list is stored as passed, with no copy and no null check; an empty list is
        // accepted.
        _segmentPolygons = segmentPolygons;
        _absoluteZUM = absoluteZUM;
        _layerIndex = layerIndex;
    }
}
