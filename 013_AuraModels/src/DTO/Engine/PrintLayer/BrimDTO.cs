/*
 * Holds a brim as a read-only, three-level nesting of SegmentDTO sequences, set once by the
 * constructor.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer;

/// <summary>
/// DTO for the brim
/// </summary>
public class BrimDTO
{
    private readonly IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> _brimLoops;

    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> BrimLoops => _brimLoops;

    public BrimDTO
    (
        IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> brimLoops
    )
    {
        // The reference is kept as passed, with no copy or null check.
        _brimLoops = brimLoops;
    }
}
