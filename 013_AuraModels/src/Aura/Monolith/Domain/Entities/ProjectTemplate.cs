/*
 * Pairs a sequence of slot extruder materials with one settings set in a positional record.
 */
using System.Collections.Generic;
using Aura.Models.Entities.Project;

namespace Aura.Monolith.Domain.Entities
{
    public record ProjectTemplate( 
        IEnumerable<SlotExtruderMaterial> SlotExtruderMaterials,
        SettingsSet SettingsSet
    );
}
