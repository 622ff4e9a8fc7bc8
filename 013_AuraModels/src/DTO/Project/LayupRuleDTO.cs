/*
 * Holds one layup rule for a part as an immutable positional record: layer index, a start and end
 * height in millimetres, a priority, inset counts, and fiber and cellular infill settings, with
 * separate density and angle components for each FiberInfillType pattern.
 */
using System;
using Aura.Models.Enums;

namespace Aura.Models.DTO.Project;

/// <summary>
/// Record equality compares every component by value, Id included, so two rules with identical
/// settings but different Ids are unequal.
/// </summary>
public record LayupRuleDTO(
    Guid Id,
    Guid PartId,
    int LayerIndex,
    double StartHeightMM,
    double EndHeightMM,
    int Priority,
    int Inset0Count,
    int InsetXPCount,
    bool GenerateFiberPerimeters,
    int InsetFOuterCount,
    int InsetFInnerCount,
    int InsetXPOuterWithFiberCount,
    int InsetXPInnerWithFiberCount,
    bool GenerateFiberInfill,
    FiberInfillType InfillFType,
    int InfillFRhombicFillDensity,
    int InfillFRhombicFirstRibAngle,
    int InfillFRhombicSecondRibAngle,
    int InfillFAnisogridFillDensity,
    int InfillFAnisogridFillAngle,
    int InfillFAnisogridRibsAngle,
    int InfillFIsogridFillDensity,
    int InfillFIsogridFillAngle,
    int InfillFTetragridFillDensity,
    int InfillFTetragridFillAngle,
    int InfillFTetragridRibsAngle,
    int InfillFTetragridSideAngle,
    string InfillFSolidAngleList,
    int InfillPCellularFillDensity,
    InfillType InfillPCellularFillType,
    double InfillPCellularFillAngle,
    double InfillPCellularFillAngleStep
);
