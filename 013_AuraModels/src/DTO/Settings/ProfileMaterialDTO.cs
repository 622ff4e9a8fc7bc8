/*
 * Holds required Id and ProfileId Guids plus five nullable Guid references.
 */
using System;

namespace Aura.Models.DTO.Settings;

public record ProfileMaterialDTO(
	Guid Id,
	Guid? CompanyId,
	Guid? UserId,
	Guid? ProjectId,
	Guid ProfileId,
	Guid? CompositeId,
	Guid? PlasticId);
