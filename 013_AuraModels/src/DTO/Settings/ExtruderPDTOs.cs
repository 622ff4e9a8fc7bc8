using System.Collections.Generic;

namespace Aura.Models.DTO.Settings;

/// <summary>
/// All the extruders of a slot.
/// </summary>
/// <param name="Items">The extruders.</param>
public record ExtruderPDTOs(List<ExtruderPDTO> Items);
