/*
 * Wraps a list of ExtruderCDTO items in one record, holding the given list reference.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Settings;

public record ExtruderCDTOs(List<ExtruderCDTO> Items);
