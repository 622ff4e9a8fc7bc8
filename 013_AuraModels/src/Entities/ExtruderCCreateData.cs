/*
 * Immutable record that carries only the printer id of an extruder.
 */
namespace Aura.Models.Entities
{
    using System;

    public record ExtruderCCreateData(Guid PrinterId);
}
