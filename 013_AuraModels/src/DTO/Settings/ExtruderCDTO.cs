#region using

using System;
using Aura.Models.Entities.Project;
using Aura.Monolith.Domain.Entities;

#endregion

namespace Aura.Models.DTO.Settings {
    /// <summary>
    ///     provides a child project dto
    ///     used for all dto children for the project entity
    ///     Note: DTOs belong to the service layer
    /// </summary>
    public record ExtruderCDTO(
        Guid Id,
        Guid? CompanyId,
        Guid? UserId,
        Guid? ProjectId,
        Guid PrinterId,
        string Name,
        string NameOver,
        double OffsetX,
        double? OffsetXOver,
        double OffsetY,
        double? OffsetYOver,
        double OffsetZ,
        double? OffsetZOver,
        double CutDistance,
        double? CutDistanceOver,
        double FiberRestartLength,
        double? FiberRestartLengthOver,
        double HeatupSpeed,
        double? HeatupSpeedOver,
        int FanIndex,
        int? FanIndexOver,
        bool HasFan,
        bool? HasFanOver,
        string CutCode,
        string CutCodeOver,
        double NozzleContactRadius,
        double? NozzleContactRadiusOver,
        double NozzleContactRadiusExtended,
        double? NozzleContactRadiusExtendedOver
    );
}
