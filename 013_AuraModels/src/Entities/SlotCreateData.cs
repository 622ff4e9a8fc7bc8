/*
 * Record holding the printer id and index used to create a slot.
 */
using System;

namespace Aura.Models.Entities {
	public record SlotCreateData (Guid PrinterId, int Index) { }
}
