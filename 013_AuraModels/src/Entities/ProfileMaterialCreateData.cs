/*
 * Record holding the profile id and optional plastic and composite ids.
 */
using System;

namespace Aura.Models.Entities {
	public record ProfileMaterialCreateData(Guid ProfileId, Guid? PlasticId, Guid? CompositeId) { }
}
