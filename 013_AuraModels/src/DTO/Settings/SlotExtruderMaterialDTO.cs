/*
 * Record linking a slot to nullable extruder, plastic and composite ids.
 */
using System;

namespace Aura.Models.DTO.Settings
{
    public record SlotExtruderMaterialDTO(Guid Id, Guid SlotId, Guid? ExtruderCId, Guid? ExtruderPId, Guid? PlasticId,
        Guid? CompositeId);
}
