using System.Collections.Generic;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer;

/// <summary>
/// DTO for a print layer model
/// </summary>
public class PrintLayerModelDTO
{
    private readonly IEnumerable<PrintIslandDTO> _islands;
    /// <summary>
    /// Height in micrometres for this model. Nothing here ties it to the height of the enclosing
    /// PrintLayerDTO.
    /// </summary>
    private readonly long _absoluteZUM;

    public IEnumerable<PrintIslandDTO> Islands => _islands;
    public long AbsoluteZUM => _absoluteZUM;

    /// <summary>
    /// Initializes an instance of the <see cref="PrintLayerModelDTO"/> class.
    /// </summary>
    /// <param name="islands">Print islands</param>
    /// <param name="absoluteZUM">Absolute Z micrometer distance from printbed</param>
    public PrintLayerModelDTO
    (
        IEnumerable<PrintIslandDTO> islands,
        long absoluteZUM
    )
    {
        // Stored as passed; an empty island list is accepted, and so is null.
        _islands = islands;
        _absoluteZUM = absoluteZUM;
    }
}
