using System.Collections.Generic;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;

namespace Aura.Models.DTO.Engine;

/// <summary>
/// Project template DTO
/// </summary>
/// <param name="SlotExtruderMaterials">Slot list</param>
/// <param name="SettingsSet">Settings set</param>
public record ProjectTemplateDTO
(
    List<SlotExtruderMaterialDTO> SlotExtruderMaterials,
    SettingsSetDTO SettingsSet
);
