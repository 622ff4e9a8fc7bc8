/*
 * Record bundling a project's parts, slot extruder materials and settings set.
 */
using Aura.Models.DTO.Settings;
using System.Collections.Generic;

namespace Aura.Models.DTO.Project;

public record ProjectDataDTO(List<PartDTO> Parts, List<SlotExtruderMaterialDTO> SlotExtruderMaterials, SettingsSetDTO SettingsSet);
