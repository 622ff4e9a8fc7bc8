/*
 * Wraps a list of ProfileMaterialDTO items in a single positional record.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Settings;

public record ProfileMaterialDTOs(List<ProfileMaterialDTO> Items);
