using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

/// <summary>
/// Print island outer plastic inset DTO
/// </summary>
public class Inset0PlasticDTO
{
    /// <summary>
    /// Outers hold the visible segments and inners the hidden ones. Both use three nesting levels
    /// that end in segments.
    /// </summary>
    private readonly IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> _outers;
    private readonly IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> _inners;
    private readonly long _absoluteZUM;
    private readonly int _layerIndex;

    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> Outers => _outers;
    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> Inners => _inners;
    /// <summary>
    /// Spelled ABsoluteZUM here, unlike AbsoluteZUM in the sibling DTOs, so any code that binds by
    /// member name must use this spelling.
    /// </summary>
    public long ABsoluteZUM => _absoluteZUM;
    public int LayerIndex => _layerIndex;

    /// <summary>
    /// Initializes an instance of the <see cref="Inset0PlasticDTO"/> class.
    /// </summary>
    /// <param name="outers">The polygons of visible segments</param>
    /// <param name="inners">The polygons of hidden segments</param>
    /// <param name="aBsoluteZUM">Absolute Z micrometer distance from printbed</param>
    /// <param name="layerIndex">The layer index</param>
    public Inset0PlasticDTO
    (
        IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> outers,
        IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> inners,
        long aBsoluteZUM,
        int layerIndex
    )
    {
        // Values are stored as passed, with no copy and no null check.
        _outers = outers;
        _inners = inners;
        _absoluteZUM = aBsoluteZUM;
        _layerIndex = layerIndex;
    }
}
