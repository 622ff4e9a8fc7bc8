/*
 * Wraps a list of ProfileDTO items in a single positional record.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Settings;

public record ProfileDTOs(List<ProfileDTO> Items);
