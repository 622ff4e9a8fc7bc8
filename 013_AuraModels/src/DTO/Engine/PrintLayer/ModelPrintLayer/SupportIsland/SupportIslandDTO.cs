using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.SupportIsland;

/// <summary>
/// DTO for a support print island
/// </summary>
public class SupportIslandDTO
{
    /// <summary>
    /// Perimeters and infill are kept apart, each as a list of segment polygons. Nothing here
    /// requires either one to be non-empty.
    /// </summary>
    private readonly IEnumerable<IEnumerable<SegmentDTO>> _perimeters;
    private readonly IEnumerable<IEnumerable<SegmentDTO>> _infill;

    public IEnumerable<IEnumerable<SegmentDTO>> Perimeters => _perimeters;
    public IEnumerable<IEnumerable<SegmentDTO>> Infill => _infill;

    /// <summary>
    /// Initializes an instance of the <see cref="SupportIslandDTO"/> class.
    /// </summary>
    /// <param name="perimeters">Line segments of the perimeter</param>
    /// <param name="infill">Line segments of the of the infill</param>
    public SupportIslandDTO
    (
        IEnumerable<IEnumerable<SegmentDTO>> perimeters,
        IEnumerable<IEnumerable<SegmentDTO>> infill
    )
    {
        // Both lists are stored as passed, with no copy and no null check.
        _perimeters = perimeters;
        _infill = infill;
    }
}
