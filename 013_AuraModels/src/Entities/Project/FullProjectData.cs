/*
 * Gathers a project's metadata, parts, masks, layup rules, materials, extruders, slots, printer,
 * profile and settings into one positional record.
 */
using System.Collections.Generic;

namespace Aura.Models.Entities.Project
{
    /// <summary>
    /// Record equality compares the list references rather than their contents, so separately built
    /// lists make records unequal.
    /// </summary>
    public record FullProjectData(List<Part> Parts, ProjectMeta Project, List<MaskPart> MaskParts, List<LayupRule> LayupRules,
        List<SlotExtruderMaterial> SlotExtruderMaterials, SettingsSet SettingsSet, List<Plastic> Plastics,
        List<Composite> Composites, List<ExtruderP> ExtruderPs, List<ExtruderC> ExtruderCs, List<Slot> Slots,
        Printer Printer, Profile Profile, List<ProfileMaterial> ProfileMaterials);
}
