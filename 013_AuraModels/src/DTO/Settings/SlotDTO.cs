namespace Aura.Models.DTO.Settings
{
	using System;

	/// <remarks>
	/// DTO (Data Transfer Object) for transferring partial data about <see cref="Printer.Slot"/>.
	/// </remarks>
	/// <param name="Id"><see cref="Printer.Slot.Id"/></param>
	/// <param name="CompanyId"><see cref="Printer.Slot.CompanyId"/></param>
	/// <param name="UserId"><see cref="Printer.Slot.UserId"/></param>
	/// <param name="ProjectId"><see cref="Printer.Slot.ProjectId"/></param>
	/// <param name="PrinterId"><see cref="Printer.Slot.PrinterId"/></param>
	/// <param name="Index"><see cref="Printer.Slot.Index"/></param>
	/// <param name="IndexOver"><see cref="Printer.Slot.IndexOver"/></param>
	/// <param name="Type"><see cref="Printer.Slot.Type"/></param>
	/// <param name="TypeOver"><see cref="Printer.Slot.TypeOver"/></param>
	public record SlotDTO(Guid Id, Guid? CompanyId, Guid? UserId, Guid? ProjectId, Guid PrinterId, int Index, int? IndexOver, Enums.SlotType Type, Enums.SlotType? TypeOver);
}
