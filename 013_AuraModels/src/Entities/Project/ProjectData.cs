/*
 * Groups a project's parts, mask parts, layup rules, slot extruder materials and settings into one
 * record.
 */
using System.Collections.Generic;

namespace Aura.Models.Entities.Project;

public record ProjectData(
	IEnumerable<Part> Parts,
	IEnumerable<MaskPart> MaskParts,
	IEnumerable<LayupRule> LayupRules,
	IEnumerable<SlotExtruderMaterial> SlotExtruderMaterials,
	SettingsSet SettingsSet);
