/*
 * Carries a project's settings as one immutable record, with one sequence per kind of settings
 * item.
 */
using Aura.Models.DTO.Settings;
using System.Collections.Generic;

namespace Aura.Models.DTO.Project
{
  /// <summary>
  /// Record equality compares each sequence with its own Equals, so two lists with the same
  /// contents are unequal.
  /// </summary>
  public record ProjectSettingsDTO(
    IEnumerable<PlasticDTO> Plastics,
    IEnumerable<CompositeDTO> Composites,
    IEnumerable<ExtruderPDTO> ExtruderPs,
    IEnumerable<ExtruderCDTO> ExtruderCs,
    IEnumerable<SlotDTO> Slots,
    IEnumerable<PrinterDTO> Printers,
    IEnumerable<ProfileDTO> Profiles,
    IEnumerable<ProfileMaterialDTO> ProfileMaterials);
}
