/*
 * Holds one extruder's settings as an immutable record with value equality; each setting has a
 * companion ending in Over, nullable except NameOver.
 */
using System;

namespace Aura.Models.DTO.Settings;

/// <summary>
/// PrinterId is the only owner id that cannot be null.
/// </summary>
public record ExtruderPDTO(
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
	double NozzleDiameter,
	double? NozzleDiameterOver,
	double HeatupSpeed,
	double? HeatupSpeedOver,
	bool HasFan,
	bool? HasFanOver,
	int FanIndex,
	int? FanIndexOver
);
