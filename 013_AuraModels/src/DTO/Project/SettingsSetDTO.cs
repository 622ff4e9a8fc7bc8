/*
 * Positional record naming a settings set by Id with twelve optional ids; record equality compares
 * all thirteen Guid values.
 */
using System;

namespace Aura.Models.DTO.Project;

public record SettingsSetDTO(Guid Id, Guid? PrinterId, Guid? ProfileId, Guid? Inset0SemId, Guid? InsetXPSemId, Guid? InfillPSolidSemId, Guid? InfillPCellularSemId, Guid? SupportSemId, Guid? SupportInterfaceSemId, Guid? BrimSemId, Guid? SkirtSemId, Guid? InsetXFSemId, Guid? InfillFSemId);
