/*
 * Carries a skirt as a read-only, three-level nesting of SegmentDTO sequences, set once by the
 * constructor.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer;

/// <summary>
/// DTO for the skirt
/// </summary>
public class SkirtDTO
{
    private readonly IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> _skirtLoops;

    public IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> SkirtLoops => _skirtLoops;

    public SkirtDTO
    (
        IEnumerable<IEnumerable<IEnumerable<SegmentDTO>>> skirtLoops
    )
    {
        // Stored by reference, without a copy.
        _skirtLoops = skirtLoops;
    }
}
