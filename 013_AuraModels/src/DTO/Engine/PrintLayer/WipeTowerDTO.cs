/*
 * Pairs the wipe tower's print polygons with its brim, each a two-level nesting of SegmentDTO
 * sequences set once in the constructor.
 */
using System.Collections.Generic;
using MSClipperLib;

namespace Aura.Models.DTO.Engine.PrintLayer;

/// <summary>
/// DTO for the wipe tower
/// </summary>
public class WipeTowerDTO
{
    private readonly IEnumerable<IEnumerable<SegmentDTO>> _printPolygon;
    /// <summary>
    /// One nesting level shallower than the loops in BrimDTO, so this brim is a single set of
    /// segment sequences.
    /// </summary>
    private readonly IEnumerable<IEnumerable<SegmentDTO>> _brim;

    public IEnumerable<IEnumerable<SegmentDTO>> PrintPolygon => _printPolygon;
    public IEnumerable<IEnumerable<SegmentDTO>> Brim => _brim;

    public WipeTowerDTO
    (
        IEnumerable<IEnumerable<SegmentDTO>> printPolygon,
        IEnumerable<IEnumerable<SegmentDTO>> brim
    )
    {
        _printPolygon = printPolygon;
        _brim = brim;
    }
}
