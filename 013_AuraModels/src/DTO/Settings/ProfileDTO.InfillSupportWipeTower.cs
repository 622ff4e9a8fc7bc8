using Aura.Models.Enums;

namespace Aura.Models.DTO.Settings;

public partial record ProfileDTO
{
    /*
     *  INFILL
     */

    // INFILL - Fermat

    /// <summary>
    /// [%] extrusion change multiplier for Fermat spiral infill (solid infill only; can be overriden by MProjectInfillDTO)
    /// </summary>
    public double? InfillFSolidExtrusionFPercentOver { get; init; }

    /// <summary>
    /// [] Fermat spiral cycle angle multiplier
    /// </summary>
    public double InfillFSolidSpeedCoeff { get; init; }

    /// <summary>
    /// [] Fermat spiral cycle angle multiplier (can be overriden by MProjectInfillDTO)
    /// </summary>
    public double? InfillFSolidSpeedCoeffOver { get; init; }

    /// <summary>
    /// [mm] Fermat spiral min segment length for spiral split (solid infill only)
    /// </summary>
    public double InfillFSolidMinSegmentLength { get; init; }

    /// <summary>
    /// [mm] Fermat spiral min segment length for spiral split (solid infill only; can be overriden by MProjectInfillDTO)
    /// </summary>
    public double? InfillFSolidMinSegmentLengthOver { get; init; }

    /// <summary>
    /// [mm] extend the Fermat spiral into perimeters by given value (solid infill only) to avoid underextrusion due to incorrect dry zone leaving
    /// </summary>
    public double InfillFSolidExtendIntoPerimeters { get; init; }

    /// <summary>
    /// [mm] extend the Fermat spiral into perimeters by given value (solid infill only) to avoid underextrusion due to incorrect dry zone leaving (can be overriden by MProjectInfillDTO)
    /// </summary>
    public double? InfillFSolidExtendIntoPerimetersOver { get; init; }

    // INFILL - Print

    /// <summary>
    /// [%] for solid layers (70..150)
    /// </summary>
    public double InfillPSolidExtrusionMultP { get; init; }

    /// <summary>
    /// [%] for solid layers (70..150) (can be overriden by MProjectInfillDTO)
    /// </summary>
    public double? InfillPSolidExtrusionMultPOver { get; init; }

    /// <summary>
    /// [] E/W ratio coeff for solid layers
    /// </summary>
    public double InfillPSolidEWCoeff { get; init; }

    /// <summary>
    /// [] E/W ratio coeff for solid layers (can be overriden by MProjectInfillDTO)
    /// </summary>
    public double? InfillPSolidEWCoeffOver { get; init; }

    /// <summary>
    /// [] how many layers of infill to consider as being the bottom or top layer
    /// </summary>
    public int InfillPSolidBottomTopLayerCount { get; init; }

    /// <summary>
    /// [] how many layers of infill to consider as being the bottom or top layer (can be overriden by MProjectInfillDTO)
    /// </summary>
    public int? InfillPSolidBottomTopLayerCountOver { get; init; }

    /// <summary>
    /// [deg] start solid infill angle
    /// </summary>
    public double InfillPSolidFillAngle { get; init; }

    /// <summary>
    /// [deg] start solid infill angle (can be overriden by MProjectInfillDTO)
    /// </summary>
    public double? InfillPSolidFillAngleOver { get; init; }

    /// <summary>
    /// [deg] do solid-frame-waveav
    /// </summary>
    public double InfillPSolidFillAngleStep { get; init; }

    /// <summary>
    /// [deg] do solid-frame-waveav (can be overriden by MProjectInfillDTO)
    /// </summary>
    public double? InfillPSolidFillAngleStepOver { get; init; }

    /// <summary>
    /// [noyes] do thin layers before the top, closer together (not for fermat spiral)
    /// </summary>
    public bool InfillPSolidDoThinLayersOnTop { get; init; }

    /// <summary>
    /// [noyes] do thin layers before the top, closer together (not for fermat spiral; can be overriden by MProjectInfillDTO)
    /// </summary>
    public bool? InfillPSolidDoThinLayersOnTopOver { get; init; }

    /// <summary>
    /// [mm/min] speed for all solid infill printing
    /// </summary>
    public int InfillPSolidSpeed { get; init; }

    /// <summary>
    /// [mm/min] speed for all solid infill printing (can be overriden by MProjectInfillDTO)
    /// </summary>
    public int? InfillPSolidSpeedOver { get; init; }

    /*
     *  SUPPORT
     */

    // SUPPORT - Generation

    /// <summary>
    /// [noyes] whether support generation (outer, internal, top brim, bottom brim) is enabled
    /// </summary>
    public bool GenerateSupport { get; init; }

    /// <summary>
    /// [noyes] whether support generation (outer, internal, top brim, bottom brim) is enabled (can be overriden by MProjectSupportDTO)
    /// </summary>
    public bool? GenerateSupportOver { get; init; }

    /// <summary>
    /// [%] extrusion change multiplier for support generation - 75..125
    /// </summary>
    public double SupportExtrusionMultP { get; init; }

    /// <summary>
    /// [%] extrusion change multiplier for support generation - 75..125 (can be overriden by MProjectSupportDTO)
    /// </summary>
    public double? SupportExtrusionMultPOver { get; init; }

    /// <summary>
    /// [] E/W ratio for support
    /// </summary>
    public double SupportEWCoeff { get; init; }

    /// <summary>
    /// [] E/W ratio for support (can be overriden by MProjectSupportDTO)
    /// </summary>
    public double? SupportEWCoeffOver { get; init; }

    /// <summary>
    /// [] support fill type
    /// </summary>
    public InfillType SupportFillType { get; init; }

    /// <summary>
    /// [] support fill type (can be overriden by MProjectSupportDTO)
    /// </summary>
    public InfillType? SupportFillTypeOver { get; init; }

    /// <summary>
    /// [%] support fill density
    /// </summary>
    public int SupportFillDensity { get; init; }

    /// <summary>
    /// [%] support fill density (can be overriden by MProjectSupportDTO)
    /// </summary>
    public int? SupportFillDensityOver { get; init; }

    /// <summary>
    /// [deg] support base infill angle
    /// </summary>
    public int SupportFillAngle { get; init; }

    /// <summary>
    /// [deg] support base infill angle (can be overriden by MProjectSupportDTO)
    /// </summary>
    public int? SupportFillAngleOver { get; init; }

    /// <summary>
    /// [] support shell loops count
    /// </summary>
    public int SupportShellLoopsCount { get; init; }

    /// <summary>
    /// [] support shell loops count (can be overriden by MProjectSupportDTO)
    /// </summary>
    public int? SupportShellLoopsCountOver { get; init; }

    /// <summary>
    /// [mm/min] speed for support printing - if too low, generation move won't be high enough
    /// </summary>
    public int SupportSpeed { get; init; }

    /// <summary>
    /// [mm/min] speed for support printing - if too low, generation move won't be high enough (can be overriden by MProjectSupportDTO)
    /// </summary>
    public int? SupportSpeedOver { get; init; }

    /// <summary>
    /// [noyes] whether to generate air gaps
    /// </summary>
    public bool SupportDoAirgaps { get; init; }

    /// <summary>
    /// [noyes] whether to generate air gaps (can be overriden by MProjectSupportDTO)
    /// </summary>
    public bool? SupportDoAirgapsOver { get; init; }

    /// <summary>
    /// [] air gap top layers count
    /// </summary>
    public int SupportAirGapTop { get; init; }

    /// <summary>
    /// [] air gap top layers count (can be overriden by MProjectSupportDTO)
    /// </summary>
    public int? SupportAirGapTopOver { get; init; }

    /// <summary>
    /// [] air gap bottom layers count
    /// </summary>
    public int SupportAirGapBottom { get; init; }

    /// <summary>
    /// [] air gap bottom layers count (can be overriden by MProjectSupportDTO)
    /// </summary>
    public int? SupportAirGapBottomOver { get; init; }

    /// <summary>
    /// [mm] XY distance
    /// </summary>
    public double SupportXYDistance { get; init; }

    /// <summary>
    /// [mm] XY distance (can be overriden by MProjectSupportDTO)
    /// </summary>
    public double? SupportXYDistanceOver { get; init; }

    /// <summary>
    /// [mm] support expansion relative to its core
    /// </summary>
    public double SupportExpansion { get; init; }

    /// <summary>
    /// [mm] support expansion relative to its core (can be overriden by MProjectSupportDTO)
    /// </summary>
    public double? SupportExpansionOver { get; init; }

    /// <summary>
    /// [mm] self-support distance
    /// </summary>
    public double SelfSupportDistanceCoeff { get; init; }

    /// <summary>
    /// [mm] self-support distance (can be overriden by MProjectSupportDTO)
    /// </summary>
    public double? SelfSupportDistanceCoeffOver { get; init; }

    /// <summary>
    /// [noyes] whether to generate internal support
    /// </summary>
    public bool GenerateInternalSupport { get; init; }

    /// <summary>
    /// [noyes] whether to generate internal support (can be overriden by MProjectSupportDTO)
    /// </summary>
    public bool? GenerateInternalSupportOver { get; init; }

    /// <summary>
    /// [noyes] whether to generate wipe tower (if printing in multi-color)
    /// </summary>
    public bool GenerateWipeTower { get; init; }

    /// <summary>
    /// [noyes] whether to generate wipe tower (if printing in multi-color; can be overriden by MProjectSupportDTO)
    /// </summary>
    public bool? GenerateWipeTowerOver { get; init; }

    /// <summary>
    /// [mm]
    /// </summary>
    public double WipeTowerPosX { get; init; }

    /// <summary>
    /// [mm] (can be overriden by MProjectSupportDTO)
    /// </summary>
    public double? WipeTowerPosXOver { get; init; }

    /// <summary>
    /// [mm]
    /// </summary>
    public double WipeTowerPosY { get; init; }

    /// <summary>
    /// [mm] (can be overriden by MProjectSupportDTO)
    /// </summary>
    public double? WipeTowerPosYOver { get; init; }

    /// <summary>
    /// [mm]
    /// </summary>
    public double WipeTowerWidth { get; init; }

    /// <summary>
    /// [mm] (can be overriden by MProjectSupportDTO)
    /// </summary>
    public double? WipeTowerWidthOver { get; init; }

    /// <summary>
    /// [mm]
    /// </summary>
    public double WipeTowerLength { get; init; }

    /// <summary>
    /// [mm] (can be overriden by MProjectSupportDTO)
    /// </summary>
    public double? WipeTowerLengthOver { get; init; }

    /// <summary>
    /// [mm] interior loops count (at least 0 loops for each size; can be overriden by MProjectSupportDTO)
    /// </summary>
    public int WipeTowerLoopsCount { get; init; }

    /// <summary>
    /// [mm] interior loops count (can be overriden by MProjectSupportDTO)
    /// </summary>
    public int? WipeTowerLoopsCountOver { get; init; }

    /// <summary>
    /// [mm] brim loops count (at least 1 loop for each size)
    /// </summary>
    public int WipeTowerBrimLoopsCount { get; init; }

    /// <summary>
    /// [mm] brim loops count (at least 1 loop for each size; can be overriden by MProjectSupportDTO)
    /// </summary>
    public int? WipeTowerBrimLoopsCountOver { get; init; }
}
