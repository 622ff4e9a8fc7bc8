using Aura.Models.Limits;

namespace Aura.Models.DTO.Settings
{
	using System;
	using System.Collections.Generic;

	/// <remarks>
	/// DTO (Data Transfer Object) for transferring data about <see cref="SlotDTO"/>.
	/// </remarks>
	/// <param name="Items"><see cref="SlotLimits.Items"/></param>
	public record SlotDTOs(List<SlotDTO> Items);
}
