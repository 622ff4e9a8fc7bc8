/*
 * A mutable partial record that carries one print profile's settings as typed properties, for
 * Json.NET to read and write. Each setting is a base value plus a twin of the same type made
 * nullable, and the twin's name adds "Over". Property initialisers give code-built instances their
 * starting values; during deserialisation the attributes require every key, so a document's values
 * replace the initialisers. The static SerializableProperties array keeps the members' names as
 * compile-time nameof strings, for code that picks which properties belong to a saved profile.
 * Being static, that array is not part of the record's generated equality, which compares only the
 * instance properties.
 */
using System;
using System.Collections.Generic;

using Aura.Models.Enums;
using Edition = LM.Enums.Edition;
using Aura.Models.Limits;
using Newtonsoft.Json;

namespace Aura.Models.DTO.Settings;

public partial record ProfileDTO
{
    /// <summary>
    /// Names the properties that belong to a saved profile, written with nameof so that renaming a
    /// property also renames its entry here. Order follows the pairs of base value and override
    /// rather than the order the properties are declared in. A new setting needs both its base name
    /// and its "Over" name added, or it stays off this list.
    /// </summary>
    public static readonly IEnumerable<string> SerializableProperties =
        new[]
        {
            nameof(Id),
            nameof(CompanyId),
            nameof(UserId),
            nameof(ProjectId),
            nameof(Edition),
            nameof(Version),
            nameof(IsBelmetoApproved),
            nameof(Name),
            nameof(NameOver),
            nameof(IsUniversal),
            nameof(IsUniversalOver),
            nameof(GenerateBrim),
            nameof(GenerateBrimOver),
            nameof(GenerateBrimInHoles),
            nameof(GenerateBrimInHolesOver),
            nameof(BrimEWCoeff),
            nameof(BrimEWCoeffOver),
            nameof(BrimExtrusionMultP),
            nameof(BrimExtrusionMultPOver),
            nameof(BrimLoops),
            nameof(BrimLoopsOver),
            nameof(BrimDistanceToPart),
            nameof(BrimDistanceToPartOver),
            nameof(InfillFCellularEW),
            nameof(InfillFCellularEWOver),
            nameof(InfillFCellularExtrusionFPercent),
            nameof(InfillFCellularExtrusionFPercentOver),
            nameof(InfillFCellularSpeedCoeff),
            nameof(InfillFCellularSpeedCoeffOver),
            nameof(InfillFCellularMinSegmentLength),
            nameof(InfillFCellularMinSegmentLengthOver),
            nameof(InfillFCellularExtendIntoPerimeters),
            nameof(InfillFCellularExtendIntoPerimetersOver),
            nameof(InfillFSolidEW),
            nameof(InfillFSolidEWOver),
            nameof(InfillFSolidExtrusionFPercent),
            nameof(InfillFSolidExtrusionFPercentOver),
            nameof(InfillFSolidSpeedCoeff),
            nameof(InfillFSolidSpeedCoeffOver),
            nameof(InfillFSolidMinSegmentLength),
            nameof(InfillFSolidMinSegmentLengthOver),
            nameof(InfillFSolidExtendIntoPerimeters),
            nameof(InfillFSolidExtendIntoPerimetersOver),
            nameof(InfillPSolidExtrusionMultP),
            nameof(InfillPSolidExtrusionMultPOver),
            nameof(InfillPSolidEWCoeff),
            nameof(InfillPSolidEWCoeffOver),
            nameof(InfillPSolidBottomTopLayerCount),
            nameof(InfillPSolidBottomTopLayerCountOver),
            nameof(InfillPSolidFillAngle),
            nameof(InfillPSolidFillAngleOver),
            nameof(InfillPSolidFillAngleStep),
            nameof(InfillPSolidFillAngleStepOver),
            nameof(InfillPSolidDoThinLayersOnTop),
            nameof(InfillPSolidDoThinLayersOnTopOver),
            nameof(InfillPSolidSpeed),
            nameof(InfillPSolidSpeedOver),
            nameof(GenerateSupport),
            nameof(GenerateSupportOver),
            nameof(SupportExtrusionMultP),
            nameof(SupportExtrusionMultPOver),
            nameof(SupportEWCoeff),
            nameof(SupportEWCoeffOver),
            nameof(SupportFillType),
            nameof(SupportFillTypeOver),
            nameof(SupportFillDensity),
            nameof(SupportFillDensityOver),
            nameof(SupportFillAngle),
            nameof(SupportFillAngleOver),
            nameof(SupportShellLoopsCount),
            nameof(SupportShellLoopsCountOver),
            nameof(SupportSpeed),
            nameof(SupportSpeedOver),
            nameof(SupportDoAirgaps),
            nameof(SupportDoAirgapsOver),
            nameof(SupportAirGapTop),
            nameof(SupportAirGapTopOver),
            nameof(SupportAirGapBottom),
            nameof(SupportAirGapBottomOver),
            nameof(SkirtExtrusionMultP),
            nameof(SkirtExtrusionMultPOver),
            nameof(SkirtDistance),
            nameof(SkirtDistanceOver),
            nameof(SkirtLoops),
            nameof(SkirtLoopsOver),
            nameof(InfillFSolidAngleList),
            nameof(InfillFSolidAngleListOver),
            nameof(FiberMaxArcSegmentLength),
            nameof(FiberMaxArcSegmentLengthOver),
            nameof(FiberStartLength),
            nameof(FiberStartLengthOver),
            nameof(FiberSlowLength),
            nameof(FiberSlowLengthOver),
            nameof(FiberTensionLength),
            nameof(FiberTensionLengthOver),
            nameof(FiberTensionFeedrate),
            nameof(FiberTensionFeedrateOver),
            nameof(FiberTensionReleaseFraction),
            nameof(FiberTensionReleaseFractionOver),
            nameof(FiberAfterCutExtrusionMultP),
            nameof(FiberAfterCutExtrusionMultPOver),
            nameof(FiberDoZHopAfterCut),
            nameof(FiberDoZHopAfterCutOver),
            nameof(FiberPrintOrder),
            nameof(FiberPrintOrderOver),
            nameof(FiberStartMaxSpeed),
            nameof(FiberStartMaxSpeedOver),
            nameof(FiberStartMinSpeed),
            nameof(FiberStartMinSpeedOver),
            nameof(FiberStartMinLimitSpeed),
            nameof(FiberStartMinLimitSpeedOver),
            nameof(FiberNormalMaxSpeed),
            nameof(FiberNormalMaxSpeedOver),
            nameof(FiberNormalMinSpeed),
            nameof(FiberNormalMinSpeedOver),
            nameof(FiberNormalMinLimitSpeed),
            nameof(FiberNormalMinLimitSpeedOver),
            nameof(FiberFinishMaxSpeed),
            nameof(FiberFinishMaxSpeedOver),
            nameof(FiberFinishMinSpeed),
            nameof(FiberFinishMinSpeedOver),
            nameof(FiberFinishMinLimitSpeed),
            nameof(FiberFinishMinLimitSpeedOver),
            nameof(OverrideCorrectionSegmentSpeed),
            nameof(OverrideCorrectionSegmentSpeedOver),
            nameof(CorrectionMoveSpeed),
            nameof(CorrectionMoveSpeedOver),
            nameof(CorrectionMoveFiberFeedrate),
            nameof(CorrectionMoveFiberFeedrateOver),
            nameof(FiberMinRadius),
            nameof(FiberMinRadiusOver),
            nameof(TrimGapRatio),
            nameof(TrimGapRatioOver),
            nameof(InfillPCellularFillDensity),
            nameof(InfillPCellularFillDensityOver),
            nameof(InfillPCellularFillAngle),
            nameof(InfillPCellularFillAngleOver),
            nameof(InfillPCellularFillAngleStep),
            nameof(InfillPCellularFillAngleStepOver),
            nameof(InfillPCellularSpeed),
            nameof(InfillPCellularSpeedOver),
            nameof(Inset0ExtrusionMultP),
            nameof(Inset0ExtrusionMultPOver),
            nameof(Inset0EWCoeff),
            nameof(Inset0EWCoeffOver),
            nameof(Inset0Count),
            nameof(Inset0CountOver),
            nameof(Inset0Speed),
            nameof(Inset0SpeedOver),
            nameof(OuterContourExpansion),
            nameof(OuterContourExpansionOver),
            nameof(HolesExpansion),
            nameof(HolesExpansionOver),
            nameof(MinLayerTimeForSlowing),
            nameof(MinLayerTimeForSlowingOver),
            nameof(OverhangInsetPSpeed),
            nameof(OverhangInsetPSpeedOver),
            nameof(GenerateOverhangInsets),
            nameof(GenerateOverhangInsetsOver),
            nameof(OverhangInsetPFlowMultiplier),
            nameof(OverhangInsetPFlowMultiplierOver),
            nameof(FLThickness),
            nameof(FLThicknessOver),
            nameof(FLExtrusionMultP),
            nameof(FLExtrusionMultPOver),
            nameof(FlewCoeff),
            nameof(FlewCoeffOver),
            nameof(FLSpeed),
            nameof(FLSpeedOver),
            nameof(FLExtrusionMultP),
            nameof(FLExtrusionMultPOver),
            nameof(InfillFTetragridFillDensity),
            nameof(InfillFTetragridFillDensityOver),
            nameof(InfillFTetragridSideAngle),
            nameof(InfillFTetragridSideAngleOver),
            nameof(InfillFTetragridFillAngle),
            nameof(InfillFTetragridFillAngleOver),
            nameof(InfillFTetragridRibsAngle),
            nameof(InfillFTetragridRibsAngleOver),
            nameof(InfillFAnisogridFillDensity),
            nameof(InfillFAnisogridFillDensityOver),
            nameof(InfillFAnisogridFillAngle),
            nameof(InfillFAnisogridFillAngleOver),
            nameof(InfillFAnisogridRibsAngle),
            nameof(InfillFAnisogridRibsAngleOver),
            nameof(InfillFAnisogridRibPlacement),
            nameof(InfillFAnisogridRibPlacementOver),
            nameof(InfillFIsogridFillDensity),
            nameof(InfillFIsogridFillDensityOver),
            nameof(InfillFIsogridFillAngle),
            nameof(InfillFIsogridFillAngleOver),
            nameof(GenerateFiberInfill),
            nameof(GenerateFiberInfillOver),
            nameof(InfillFType),
            nameof(InfillFTypeOver),
            nameof(InfillFRhombicFillDensity),
            nameof(InfillFRhombicFillDensityOver),
            nameof(InfillFRhombicFirstRibAngle),
            nameof(InfillFRhombicFirstRibAngleOver),
            nameof(InfillFRhombicSecondRibAngle),
            nameof(InfillFRhombicSecondRibAngleOver),
            nameof(DoAvoidCrossingPerimeters),
            nameof(DoAvoidCrossingPerimetersOver),
            nameof(AvoidCrossingInnerOffsetCoeff),
            nameof(AvoidCrossingInnerOffsetCoeffOver),
            nameof(AvoidCrossingOuterOffsetCoeff),
            nameof(AvoidCrossingOuterOffsetCoeffOver),
            nameof(DoRetractOnlyWhenCrossingPerimeters),
            nameof(DoRetractOnlyWhenCrossingPerimetersOver),
            nameof(DoRetractOnLayerChange),
            nameof(DoRetractOnLayerChangeOver),
            nameof(DoCoastAtEnd),
            nameof(DoCoastAtEndOver),
            nameof(DoWipeNozzle),
            nameof(DoWipeNozzleOver),
            nameof(InfillExtensionIntoPerimeters),
            nameof(InfillExtensionIntoPerimetersOver),
            nameof(InsetFOuterCount),
            nameof(InsetFOuterCountOver),
            nameof(InsetFInnerCount),
            nameof(InsetFInnerCountOver),
            nameof(InsetXPOuterWithFiberCount),
            nameof(InsetXPOuterWithFiberCountOver),
            nameof(InsetXPExtrusionMultP),
            nameof(InsetXPExtrusionMultPOver),
            nameof(InsetXPEWCoeff),
            nameof(InsetXPEWCoeffOver),
            nameof(InsetXPCount),
            nameof(InsetXPCountOver),
            nameof(InsetXPInnerWithFiberCount),
            nameof(InsetXPInnerWithFiberCountOver),
            nameof(InsetXPSpeed),
            nameof(InsetXPSpeedOver),
            nameof(InsetXFEW),
            nameof(InsetXFEWOver),
            nameof(InsetXFExtrusionFPercent),
            nameof(InsetXFExtrusionFPercentOver),
            nameof(InsetXFSpeedCoeff),
            nameof(InsetXFSpeedCoeffOver),
            nameof(MinimumPerimeterLength),
            nameof(MinimumPerimeterLengthOver),
            nameof(InfillFSolidAngleList),
            nameof(InfillFSolidAngleListOver),
            nameof(InsetXPRatioToMacro),
            nameof(InsetXPRatioToMacroOver),
            nameof(InfillRatioToMacro),
            nameof(InfillRatioToMacroOver),
            nameof(SupportThickRatioToMacro),
            nameof(SupportThickRatioToMacroOver),
            nameof(DoZHop),
            nameof(DoZHopOver),
            nameof(GenerateSupportTopInterface),
            nameof(GenerateSupportTopInterfaceOver),
            nameof(GenerateSupportBottomInterface),
            nameof(GenerateSupportBottomInterfaceOver),
            nameof(SupportTopInterfaceLayerCount),
            nameof(SupportTopInterfaceLayerCountOver),
            nameof(SupportBottomInterfaceLayerCount),
            nameof(SupportBottomInterfaceLayerCountOver),
            nameof(SupportInterfaceExtrusionMultrP),
            nameof(SupportInterfaceExtrusionMultrPOver),
            nameof(SupportInterfaceShellLoopsCount),
            nameof(SupportInterfaceShellLoopsCountOver),
            nameof(SupportInterfaceEWCoeff),
            nameof(SupportInterfaceEWCoeffOver),
            nameof(SupportInterfaceFillDensity),
            nameof(SupportInterfaceFillDensityOver),
            nameof(SupportInterfaceSpeed),
            nameof(SupportInterfaceSpeedOver),
            nameof(SupportInterfaceFillType),
            nameof(SupportInterfaceFillTypeOver),
            nameof(MacroLayerHeight),
            nameof(MacroLayerHeightOver),
            nameof(Inset0RatioToMacro),
            nameof(Inset0RatioToMacroOver),
            nameof(WipeTowerWidth),
            nameof(WipeTowerWidthOver),
            nameof(WipeTowerLength),
            nameof(WipeTowerLengthOver),
            nameof(WipeTowerLoopsCount),
            nameof(WipeTowerLoopsCountOver),
            nameof(WipeTowerBrimLoopsCount),
            nameof(WipeTowerBrimLoopsCountOver),
            nameof(GenerateWipeTower),
            nameof(GenerateWipeTowerOver),
            nameof(WipeTowerPosX),
            nameof(WipeTowerPosXOver),
            nameof(WipeTowerPosY),
            nameof(WipeTowerPosYOver),
            nameof(StartGcode),
            nameof(StartGcodeOver),
            nameof(EndGCode),
            nameof(EndGCodeOver),
            nameof(Description),
            nameof(DescriptionOver)
        };

    /// <summary>
    /// Every property in this record is marked Required.Always. With it, Json.NET refuses a
    /// document in which the key is absent or holds null. A payload therefore has to name every
    /// member, even those it does not change.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public Guid Id { get; set; }
    /// <summary>
    /// A nullable Guid that is still Required.Always, so a missing key fails while deserialising
    /// instead of quietly becoming null.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public Guid? CompanyId { get; set; }
    /// <summary>
    /// UserId has the same Guid? type as CompanyId. Json.NET reads a Guid from its string form, so
    /// a key holding text that does not parse as a Guid fails while deserialising.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public Guid? UserId { get; set; }
    /// <summary>
    /// The three owner ids (CompanyId, UserId, ProjectId) follow Id at the head of
    /// SerializableProperties, and none of them has an Over twin.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public Guid? ProjectId { get; set; }
    /// <summary>
    /// Edition.OPEN is the value a new instance gets. Deserialising overwrites it, because the key
    /// must be present.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public Edition Edition { get; set; } = Edition.OPEN;
    /// <summary>
    /// The profile's version number; it has no default, so a new instance starts at zero.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int Version { get; set; }    
    /// <summary>
    /// A plain bool with no initialiser, so a new instance starts as false. Like the ids, Edition
    /// and Version, it has no twin and is listed on its own rather than as a pair.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool IsBelmetoApproved { get; set; }
    /// <summary>
    /// Starts as null on a new instance. The record's generated equality compares strings
    /// ordinally, together with every other property. Changing any property after a profile is used
    /// as a dictionary key or set entry also changes its hash code.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public string? Name { get; set; }
    /// <summary>
    /// Each setting is a pair: the base value, plus a nullable "Over" twin that holds the optional
    /// per-object override. A null twin means the base value is not overridden.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public string? NameOver { get; set; }
    /// <summary>
    /// Defaults on the base properties apply only to instances built in code. Deserialised profiles
    /// always carry their own value, because every key is required.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool IsUniversal { get; set; } = false;
    /// <summary>
    /// A twin's type is always the base type made nullable, here bool? for bool. No twin in this
    /// record has an initialiser, so all of them start as null on a new instance.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool? IsUniversalOver { get; set; }
    /// <summary>
    /// Writing "= false" gives the same value as leaving the initialiser out. The brim values below
    /// are stored and serialised whether this flag is true or false.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateBrim { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateBrimOver { get; set; }
    /// <summary>
    /// A second brim flag, also false by default. Nothing in this record ties it to GenerateBrim,
    /// so it can be true while GenerateBrim is false.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateBrimInHoles { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateBrimInHolesOver { get; set; }
    /// <summary>
    /// EW coefficients here all default to 1.15, except the support interface pair further down,
    /// which uses 1.05.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double BrimEWCoeff { get; set; } = 1.15;
    /// <summary>
    /// A double? with no initialiser, so it stays null until it is set. The base BrimEWCoeff keeps
    /// its own 1.15 regardless.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double? BrimEWCoeffOver { get; set; }
    /// <summary>
    /// Brim extrusion multiplier defaults to 0, while the other extrusion multipliers in this
    /// record default to 1.0 or close to it.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double BrimExtrusionMultP { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? BrimExtrusionMultPOver { get; set; }
    /// <summary>
    /// An int count of loops; the default is 30.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int BrimLoops { get; set; } = 30;
    /// <summary>
    /// A nullable int twin. Like the base BrimLoops, it holds whole numbers only.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int? BrimLoopsOver { get; set; }
    /// <summary>
    /// The integer literal 2 becomes the double 2.0 at compile time. The same happens with the
    /// other whole-number literals assigned to double properties in this record.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double BrimDistanceToPart { get; set; } = 2;
    [JsonProperty(Required = Required.Always)]
    public double? BrimDistanceToPartOver { get; set; }
    /// <summary>
    /// The fibre cellular infill group starts here. It has EW, extrusion percent, speed
    /// coefficient, minimum segment length and extension into perimeters, each with its twin, and
    /// they default to 0.4, 1, 1, 2 and 0.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillFCellularEW { get; set; } = 0.4;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFCellularEWOver { get; set; }
    /// <summary>
    /// The "ExtrusionFPercent" defaults in this record are all 1, so the stored value reads as a
    /// fraction rather than a whole percentage.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillFCellularExtrusionFPercent { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFCellularExtrusionFPercentOver { get; set; }
    /// <summary>
    /// A speed coefficient of 1 on a new instance. The same default is used for the solid fibre
    /// infill and XF inset speed coefficients.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillFCellularSpeedCoeff { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFCellularSpeedCoeffOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double InfillFCellularMinSegmentLength { get; set; } = 2;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFCellularMinSegmentLengthOver { get; set; }
    /// <summary>
    /// Cellular fibre infill, solid fibre infill and plastic infill (InfillExtensionIntoPerimeters
    /// further down) each keep a separate extension-into-perimeters value. All three start at 0.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillFCellularExtendIntoPerimeters { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFCellularExtendIntoPerimetersOver { get; set; }
    /// <summary>
    /// .4 is the same double as the 0.4 used for cellular fibre infill. The solid fibre group
    /// repeats the cellular group's five settings with equal defaults, apart from the minimum
    /// segment length.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillFSolidEW { get; set; } = .4;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFSolidEWOver { get; set; }
    /// <summary>
    /// Written as 1.0 rather than 1, which gives the same double. Only the literal's spelling
    /// differs from the cellular group.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillFSolidExtrusionFPercent { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFSolidExtrusionFPercentOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double InfillFSolidSpeedCoeff { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFSolidSpeedCoeffOver { get; set; }
    /// <summary>
    /// Solid fibre infill starts with a minimum segment length of 0, whereas cellular fibre infill
    /// (above) starts at 2.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillFSolidMinSegmentLength { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFSolidMinSegmentLengthOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double InfillFSolidExtendIntoPerimeters { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? InfillFSolidExtendIntoPerimetersOver { get; set; }
    /// <summary>
    /// The plastic solid infill group begins here. Its defaults are extrusion multiplier 1.0, EW
    /// coefficient 1.15, four bottom/top layers, fill angle 90, angle step 90 and no thin top
    /// layers. InfillPSolidSpeed starts at 0.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillPSolidExtrusionMultP { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? InfillPSolidExtrusionMultPOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double InfillPSolidEWCoeff { get; set; } = 1.15;
    [JsonProperty(Required = Required.Always)]
    public double? InfillPSolidEWCoeffOver { get; set; }
    /// <summary>
    /// A layer count, so it is an int with a default of 4.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillPSolidBottomTopLayerCount { get; set; } = 4;
    [JsonProperty(Required = Required.Always)]
    public int? InfillPSolidBottomTopLayerCountOver { get; set; }
    /// <summary>
    /// Plastic infill angles are doubles, while the support, tetragrid, anisogrid, isogrid and
    /// rhombic angles are ints. Only the double ones can hold a fractional angle such as 22.5.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillPSolidFillAngle { get; set; } = 90;
    [JsonProperty(Required = Required.Always)]
    public double? InfillPSolidFillAngleOver { get; set; }
    /// <summary>
    /// Fill angle and angle step both default to 90, but they are separate properties with separate
    /// twins, and either can change without the other.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillPSolidFillAngleStep { get; set; } = 90;
    [JsonProperty(Required = Required.Always)]
    public double? InfillPSolidFillAngleStepOver { get; set; }
    /// <summary>
    /// A flag with no related value beside it. The explicit false matches the default a bool gets
    /// anyway.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool InfillPSolidDoThinLayersOnTop { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? InfillPSolidDoThinLayersOnTopOver { get; set; }
    /// <summary>
    /// No initialiser, so a new instance starts at 0, unlike the cellular and support speeds, which
    /// start at 2200.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillPSolidSpeed { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? InfillPSolidSpeedOver { get; set; }
    /// <summary>
    /// The support group follows. Its defaults are flag false, extrusion multiplier 1.0, EW
    /// coefficient 1.15, fill type Hexagonal, density 15, angle 0, no shell loops and speed 2200.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateSupport { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateSupportOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double SupportExtrusionMultP { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? SupportExtrusionMultPOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double SupportEWCoeff { get; set; } = 1.15;
    [JsonProperty(Required = Required.Always)]
    public double? SupportEWCoeffOver { get; set; }
    /// <summary>
    /// Base and override share the InfillType enum, so any value the override takes is also a valid
    /// base value.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public InfillType SupportFillType { get; set; } = InfillType.Hexagonal;
    /// <summary>
    /// A nullable enum twin, so it can be null or any InfillType value, and it starts as null.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public InfillType? SupportFillTypeOver { get; set; }
    /// <summary>
    /// Fill densities are whole-number ints, e.g. 15 here and 90 for the support interface.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportFillDensity { get; set; } = 15;
    [JsonProperty(Required = Required.Always)]
    public int? SupportFillDensityOver { get; set; }
    /// <summary>
    /// Unlike InfillPSolidFillAngle, this support angle is an int, so a value such as 67.5 cannot
    /// be stored here.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportFillAngle { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public int? SupportFillAngleOver { get; set; }
    /// <summary>
    /// Zero shell loops is the default for plain support, while the support interface group below
    /// defaults to 2.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportShellLoopsCount { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public int? SupportShellLoopsCountOver { get; set; }
    /// <summary>
    /// Speeds are ints. 2200 is shared by support, cellular plastic infill, FLSpeed and
    /// InsetXPSpeed, while Inset0Speed is 2400 and OverhangInsetPSpeed is 1800.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportSpeed { get; set; } = 2200;
    [JsonProperty(Required = Required.Always)]
    public int? SupportSpeedOver { get; set; }
    /// <summary>
    /// The top and bottom air gaps below are stored and serialised whether or not this flag is set.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool SupportDoAirgaps { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? SupportDoAirgapsOver { get; set; }
    /// <summary>
    /// Air gaps are ints with a default of 90, the same figure as the solid infill angles, though a
    /// different property.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportAirGapTop { get; set; } = 90;
    [JsonProperty(Required = Required.Always)]
    public int? SupportAirGapTopOver { get; set; }
    /// <summary>
    /// The bottom gap defaults to 90 like the top one, and each has its own twin, so the two can be
    /// set separately.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportAirGapBottom { get; set; } = 90;
    [JsonProperty(Required = Required.Always)]
    public int? SupportAirGapBottomOver { get; set; }
    /// <summary>
    /// This block of properties (support XY distance through skirt generation) has no initialiser,
    /// so new instances start at 0 or false. These names are also absent from
    /// SerializableProperties.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double SupportXYDistance { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double? SupportXYDistanceOver { get; set; }
    /// <summary>
    /// A double with no initialiser, so 0.0 on a new instance. It is declared in the same block as
    /// SupportXYDistance and has a twin of its own.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double SupportExpansion { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double? SupportExpansionOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double SelfSupportDistanceCoeff { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double? SelfSupportDistanceCoeffOver { get; set; }
    /// <summary>
    /// A bool with no initialiser, so false on a new instance. It is separate from the
    /// GenerateSupport flag above.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateInternalSupport { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateInternalSupportOver { get; set; }
    /// <summary>
    /// False on a new instance, as no initialiser is given. The skirt values that follow are set
    /// independently of it.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateSkirt { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateSkirtOver { get; set; }
    /// <summary>
    /// The skirt group's initialised defaults are extrusion multiplier 1.0, distance 5 and four
    /// loops.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double SkirtExtrusionMultP { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? SkirtExtrusionMultPOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double SkirtDistance { get; set; } = 5;
    [JsonProperty(Required = Required.Always)]
    public double? SkirtDistanceOver { get; set; }
    /// <summary>
    /// Skirt loops default to 4 and brim loops to 30. Both are ints.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SkirtLoops { get; set; } = 4;
    [JsonProperty(Required = Required.Always)]
    public int? SkirtLoopsOver { get; set; }
    /// <summary>
    /// Held as a string and not a number, so it can carry a list of angles. The default is the
    /// single entry "67.5". It is not null by default, unlike the G-code strings.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public string InfillFSolidAngleList { get; set; } = "67.5";
    /// <summary>
    /// The twin is a nullable string while the base is not. Both hold text, and nothing in this
    /// record parses either of them into numbers.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public string? InfillFSolidAngleListOver { get; set; }
    /// <summary>
    /// The fibre path group starts here. Its defaults are max arc segment 3, start length 1, slow
    /// length 1, tension length 5 and tension feedrate 70, all doubles.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double FiberMaxArcSegmentLength { get; set; } = 3;
    [JsonProperty(Required = Required.Always)]
    public double? FiberMaxArcSegmentLengthOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double FiberStartLength { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public double? FiberStartLengthOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double FiberSlowLength { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public double? FiberSlowLengthOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double FiberTensionLength { get; set; } = 5;
    [JsonProperty(Required = Required.Always)]
    public double? FiberTensionLengthOver { get; set; }
    /// <summary>
    /// The default of 70 equals CorrectionMoveSpeed, and CorrectionMoveFiberFeedrate defaults to
    /// 40. They are separate properties, and changing one leaves the others alone.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double FiberTensionFeedrate { get; set; } = 70;
    [JsonProperty(Required = Required.Always)]
    public double? FiberTensionFeedrateOver { get; set; }
    /// <summary>
    /// Declared as a fraction; the default is 0.1.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double FiberTensionReleaseFraction { get; set; } = 0.1;
    [JsonProperty(Required = Required.Always)]
    public double? FiberTensionReleaseFractionOver { get; set; }
    /// <summary>
    /// 0.98 is the only extrusion multiplier here set just under 1.0. Brim's is 0, and the support
    /// interface's is 1.05.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double FiberAfterCutExtrusionMultP { get; set; } = 0.98;
    [JsonProperty(Required = Required.Always)]
    public double? FiberAfterCutExtrusionMultPOver { get; set; }
    /// <summary>
    /// Separate from the general DoZHop flag further down. Each has its own twin, and both start
    /// false.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool FiberDoZHopAfterCut { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? FiberDoZHopAfterCutOver { get; set; }
    /// <summary>
    /// FiberPrintOrder.OL is only the starting value for instances built in code.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public FiberPrintOrder FiberPrintOrder { get; set; } = FiberPrintOrder.OL;
    /// <summary>
    /// A nullable enum twin that starts as null. It can hold any FiberPrintOrder value
    /// independently of the base, whose default is OL.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public FiberPrintOrder? FiberPrintOrderOver { get; set; }
    /// <summary>
    /// Fibre speeds come in start, normal and finish phases, each with a max, a min and a min
    /// limit. Every default keeps max &gt;= min &gt;= min limit, e.g. 100 &gt;= 70 &gt;= 40 for
    /// start and 120 &gt;= 100 &gt;= 40 for normal. Nothing here enforces that order when values
    /// are set.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int FiberStartMaxSpeed { get; set; } = 100;
    [JsonProperty(Required = Required.Always)]
    public int? FiberStartMaxSpeedOver { get; set; }
    /// <summary>
    /// The start phase's middle value, 70. It sits between the max of 100 and the min limit of 40.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int FiberStartMinSpeed { get; set; } = 70;
    [JsonProperty(Required = Required.Always)]
    public int? FiberStartMinSpeedOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int FiberStartMinLimitSpeed { get; set; } = 40;
    [JsonProperty(Required = Required.Always)]
    public int? FiberStartMinLimitSpeedOver { get; set; }
    /// <summary>
    /// At 120, the normal phase max is the highest of the three max speeds. The start and finish
    /// phases both use 100.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int FiberNormalMaxSpeed { get; set; } = 120;
    [JsonProperty(Required = Required.Always)]
    public int? FiberNormalMaxSpeedOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int FiberNormalMinSpeed { get; set; } = 100;
    [JsonProperty(Required = Required.Always)]
    public int? FiberNormalMinSpeedOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int FiberNormalMinLimitSpeed { get; set; } = 40;
    [JsonProperty(Required = Required.Always)]
    public int? FiberNormalMinLimitSpeedOver { get; set; }
    /// <summary>
    /// The finish phase keeps the same order by default, 100 &gt;= 80 &gt;= 40. The min limit is 40
    /// in all three phases.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int FiberFinishMaxSpeed { get; set; } = 100;
    [JsonProperty(Required = Required.Always)]
    public int? FiberFinishMaxSpeedOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int FiberFinishMinSpeed { get; set; } = 80;
    [JsonProperty(Required = Required.Always)]
    public int? FiberFinishMinSpeedOver { get; set; }
    /// <summary>
    /// The last of the nine fibre phase speeds. All nine are ints with whole-number defaults.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int FiberFinishMinLimitSpeed { get; set; } = 40;
    [JsonProperty(Required = Required.Always)]
    public int? FiberFinishMinLimitSpeedOver { get; set; }
    /// <summary>
    /// A flag with two values beside it, CorrectionMoveSpeed and CorrectionMoveFiberFeedrate. Those
    /// two are stored whether or not the flag is set.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool OverrideCorrectionSegmentSpeed { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? OverrideCorrectionSegmentSpeedOver { get; set; }
    /// <summary>
    /// A double, while the fibre phase speeds above are ints, so it can hold fractional values.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double CorrectionMoveSpeed { get; set; } = 70;
    [JsonProperty(Required = Required.Always)]
    public double? CorrectionMoveSpeedOver { get; set; }
    /// <summary>
    /// Its default of 40 matches the fibre min limit speeds. It is still a separate double property
    /// with its own twin.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double CorrectionMoveFiberFeedrate { get; set; } = 40;
    [JsonProperty(Required = Required.Always)]
    public double? CorrectionMoveFiberFeedrateOver { get; set; }
    /// <summary>
    /// A double minimum radius that defaults to 1. The record does not check it against any other
    /// fibre length.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double FiberMinRadius { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public double? FiberMinRadiusOver { get; set; }
    /// <summary>
    /// A double ratio that defaults to 0.3. Nothing in this record limits it to a range or rejects
    /// negative values.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double TrimGapRatio { get; set; } = 0.3;
    [JsonProperty(Required = Required.Always)]
    public double? TrimGapRatioOver { get; set; }
    /// <summary>
    /// These cellular plastic-infill properties (extrusion multiplier, EW coefficient, fill type)
    /// have no initialiser and are not listed in SerializableProperties, unlike the density, angle
    /// and speed members that follow.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillPCellularExtrusionMultP { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double? InfillPCellularExtrusionMultPOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double InfillPCellularEWCoeff { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double? InfillPCellularEWCoeffOver { get; set; }
    /// <summary>
    /// With no initialiser, this enum starts at the InfillType member whose underlying value is 0.
    /// That is not necessarily Hexagonal, the value the support fill types are given.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public InfillType InfillPCellularFillType { get; set; }
    [JsonProperty(Required = Required.Always)]
    public InfillType? InfillPCellularFillTypeOver { get; set; }
    /// <summary>
    /// The cellular plastic infill density of 15 matches SupportFillDensity. Both are ints.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillPCellularFillDensity { get; set; } = 15;
    [JsonProperty(Required = Required.Always)]
    public int? InfillPCellularFillDensityOver { get; set; }
    /// <summary>
    /// A double angle of 0. Unlike the cellular fibre properties, the cellular plastic group has no
    /// EW or speed-coefficient defaults in this record.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillPCellularFillAngle { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? InfillPCellularFillAngleOver { get; set; }
    /// <summary>
    /// An angle step of 0 is the default here, while solid infill uses a step of 90.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillPCellularFillAngleStep { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? InfillPCellularFillAngleStepOver { get; set; }
    /// <summary>
    /// 2200 as an int, the same as SupportSpeed. It is stored whatever the cellular fill type is.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillPCellularSpeed { get; set; } = 2200;
    [JsonProperty(Required = Required.Always)]
    public int? InfillPCellularSpeedOver { get; set; }
    /// <summary>
    /// The Inset0 group's defaults are extrusion multiplier 1.0, EW coefficient 1.15, three insets
    /// and speed 2400.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double Inset0ExtrusionMultP { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? Inset0ExtrusionMultPOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double Inset0EWCoeff { get; set; } = 1.15;
    [JsonProperty(Required = Required.Always)]
    public double? Inset0EWCoeffOver { get; set; }
    /// <summary>
    /// An int count of 3, the same as InsetXPCount further down. The two counts are not linked.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int Inset0Count { get; set; } = 3;
    [JsonProperty(Required = Required.Always)]
    public int? Inset0CountOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int Inset0Speed { get; set; } = 2400;
    [JsonProperty(Required = Required.Always)]
    public int? Inset0SpeedOver { get; set; }
    /// <summary>
    /// Both contour expansions start at 0. As doubles they also accept negative values, since
    /// nothing here restricts the sign.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double OuterContourExpansion { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? OuterContourExpansionOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double HolesExpansion { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? HolesExpansionOver { get; set; }
    /// <summary>
    /// An int; the default is 30.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int MinLayerTimeForSlowing { get; set; } = 30;
    [JsonProperty(Required = Required.Always)]
    public int? MinLayerTimeForSlowingOver { get; set; }
    /// <summary>
    /// 1800 as an int, the lowest of the initialised speed defaults in this record.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int OverhangInsetPSpeed { get; set; } = 1800;
    [JsonProperty(Required = Required.Always)]
    public int? OverhangInsetPSpeedOver { get; set; }
    /// <summary>
    /// The overhang inset group pairs this flag with a speed of 1800 and a flow multiplier of 1.
    /// The speed and multiplier are stored whether or not the flag is set.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateOverhangInsets { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateOverhangInsetsOver { get; set; }
    /// <summary>
    /// Named a flow multiplier rather than an ExtrusionMultP. Its default of 1 equals the plain
    /// extrusion multipliers elsewhere.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double OverhangInsetPFlowMultiplier { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public double? OverhangInsetPFlowMultiplierOver { get; set; }
    /// <summary>
    /// The overhang infill group has no initialisers, so new instances start with false, 0 or 0.0
    /// throughout.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateOverhangInfill { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateOverhangInfillOver { get; set; }
    /// <summary>
    /// A signed int with no initialiser, so the shift is 0 on a new instance, and negative values
    /// can be stored.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int OverhangInfillTemperatureShift { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? OverhangInfillTemperatureShiftOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double OverhangInfillPExtrusionMult { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double? OverhangInfillPExtrusionMultOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int OverhangInfillPSpeed { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? OverhangInfillPSpeedOver { get; set; }
    /// <summary>
    /// An int fan speed that starts at 0. The bool OverhangInfillPOverrideFanSpeed below is a
    /// separate property with its own twin.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int OverhangInfillPFanSpeed { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? OverhangInfillPFanSpeedOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool OverhangInfillPOverrideFanSpeed { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool? OverhangInfillPOverrideFanSpeedOver { get; set; }
    /// <summary>
    /// The FL group pairs a thickness of 0.2 with a FlewCoeff of 0.4.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double FLThickness { get; set; } = 0.2;
    [JsonProperty(Required = Required.Always)]
    public double? FLThicknessOver { get; set; }
    /// <summary>
    /// An extrusion multiplier of 1.0, in the FL group with FLThickness, FlewCoeff and FLSpeed.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double FLExtrusionMultP { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? FLExtrusionMultPOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double FlewCoeff { get; set; } = 0.4;
    [JsonProperty(Required = Required.Always)]
    public double? FlewCoeffOver { get; set; }
    /// <summary>
    /// FLSpeed is an int, while FLThickness and FlewCoeff are doubles. Its default of 2200 matches
    /// the support speed.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int FLSpeed { get; set; } = 2200;
    [JsonProperty(Required = Required.Always)]
    public int? FLSpeedOver { get; set; }    
    /// <summary>
    /// Tetragrid, anisogrid and isogrid densities all default to 40, and rhombic density to 50. All
    /// of them are ints.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillFTetragridFillDensity { get; set; } = 40;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFTetragridFillDensityOver { get; set; }
    /// <summary>
    /// No initialiser, so it starts at 0, while the neighbouring tetragrid density defaults to 40.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillFTetragridSideAngle { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? InfillFTetragridSideAngleOver { get; set; }
    /// <summary>
    /// Tetragrid fill and rib angles both start at 0, like the side angle above.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillFTetragridFillAngle { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFTetragridFillAngleOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InfillFTetragridRibsAngle { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFTetragridRibsAngleOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InfillFAnisogridFillDensity { get; set; } = 40;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFAnisogridFillDensityOver { get; set; }
    /// <summary>
    /// The anisogrid fill angle defaults to 25. The anisogrid ribs angle below has no initialiser
    /// and starts at 0.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillFAnisogridFillAngle { get; set; } = 25;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFAnisogridFillAngleOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InfillFAnisogridRibsAngle { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? InfillFAnisogridRibsAngleOver { get; set; }
    /// <summary>
    /// The rib placement enum defaults to Together.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public AnisogridRibPlacement InfillFAnisogridRibPlacement { get; set; } = AnisogridRibPlacement.Together;
    [JsonProperty(Required = Required.Always)]
    public AnisogridRibPlacement? InfillFAnisogridRibPlacementOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InfillFIsogridFillDensity { get; set; } = 40;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFIsogridFillDensityOver { get; set; }
    /// <summary>
    /// The same 25 as the anisogrid fill angle. Isogrid has only density and fill angle here, with
    /// no rib settings.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillFIsogridFillAngle { get; set; } = 25;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFIsogridFillAngleOver { get; set; }
    /// <summary>
    /// A flag separate from InfillFType. The chosen fibre infill type keeps its own value whether
    /// or not this flag is set.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateFiberInfill { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateFiberInfillOver { get; set; }
    /// <summary>
    /// Chooses which fibre infill family applies; the Tetragrid, Anisogrid, Isogrid, Rhombic and
    /// Cellular settings are all stored side by side regardless of this choice.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public FiberInfillType InfillFType { get; set; } = FiberInfillType.Cellular;
    [JsonProperty(Required = Required.Always)]
    public FiberInfillType? InfillFTypeOver { get; set; }
    /// <summary>
    /// At 50, the rhombic density is the highest of the fibre infill density defaults. The other
    /// three families use 40.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillFRhombicFillDensity { get; set; } = 50;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFRhombicFillDensityOver { get; set; }
    /// <summary>
    /// The two rhombic rib angles are separate ints, defaulting to 60 and 45.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InfillFRhombicFirstRibAngle { get; set; } = 60;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFRhombicFirstRibAngleOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InfillFRhombicSecondRibAngle { get; set; } = 45;
    [JsonProperty(Required = Required.Always)]
    public int? InfillFRhombicSecondRibAngleOver { get; set; }
    /// <summary>
    /// The avoid-crossing group pairs this flag with inner and outer offset coefficients, both 1.0.
    /// The coefficients are stored whether or not the flag is set.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool DoAvoidCrossingPerimeters { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? DoAvoidCrossingPerimetersOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double AvoidCrossingInnerOffsetCoeff { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? AvoidCrossingInnerOffsetCoeffOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double AvoidCrossingOuterOffsetCoeff { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? AvoidCrossingOuterOffsetCoeffOver { get; set; }
    /// <summary>
    /// Retraction, coasting and wiping flags follow, each false by default and each with its own
    /// twin. The record does not make one depend on another.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool DoRetractOnlyWhenCrossingPerimeters { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? DoRetractOnlyWhenCrossingPerimetersOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool DoRetractOnLayerChange { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? DoRetractOnLayerChangeOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool DoCoastAtEnd { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? DoCoastAtEndOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool DoWipeNozzle { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? DoWipeNozzleOver { get; set; }
    /// <summary>
    /// The plastic infill extension into perimeters, a double that starts at 0. It is distinct from
    /// the two fibre infill extensions above.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InfillExtensionIntoPerimeters { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? InfillExtensionIntoPerimetersOver { get; set; }
    /// <summary>
    /// No initialiser, and this pair is not listed in SerializableProperties.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateFiberPerimeters { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateFiberPerimetersOver { get; set; }
    /// <summary>
    /// The outer and inner fibre inset counts are ints, both 1 on a new instance.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InsetFOuterCount { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public int? InsetFOuterCountOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InsetFInnerCount { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public int? InsetFInnerCountOver { get; set; }
    /// <summary>
    /// The perimeter counts default to 1 for the outer and inner fibre insets and 3 for
    /// InsetXPCount and InsetXPInnerWithFiberCount. The record does not check one count against
    /// another.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InsetXPOuterWithFiberCount { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public int? InsetXPOuterWithFiberCountOver { get; set; }
    /// <summary>
    /// The XP inset group's defaults are extrusion multiplier 1.0, EW coefficient 1.15, counts of 3
    /// and speed 2200.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InsetXPExtrusionMultP { get; set; } = 1.0;
    [JsonProperty(Required = Required.Always)]
    public double? InsetXPExtrusionMultPOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double InsetXPEWCoeff { get; set; } = 1.15;
    [JsonProperty(Required = Required.Always)]
    public double? InsetXPEWCoeffOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InsetXPCount { get; set; } = 3;
    [JsonProperty(Required = Required.Always)]
    public int? InsetXPCountOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InsetXPInnerWithFiberCount { get; set; } = 3;
    [JsonProperty(Required = Required.Always)]
    public int? InsetXPInnerWithFiberCountOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InsetXPSpeed { get; set; } = 2200;
    [JsonProperty(Required = Required.Always)]
    public int? InsetXPSpeedOver { get; set; }
    /// <summary>
    /// The XF inset group (EW 0.4, extrusion percent 1, speed coefficient 1) starts with the same
    /// defaults as the fibre cellular and solid infill groups.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double InsetXFEW { get; set; } = 0.4;
    [JsonProperty(Required = Required.Always)]
    public double? InsetXFEWOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double InsetXFExtrusionFPercent { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public double? InsetXFExtrusionFPercentOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double InsetXFSpeedCoeff { get; set; } = 1;
    [JsonProperty(Required = Required.Always)]
    public double? InsetXFSpeedCoeffOver { get; set; }
    /// <summary>
    /// A double that defaults to 20, one of the larger length defaults in this record.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double MinimumPerimeterLength { get; set; } = 20;
    [JsonProperty(Required = Required.Always)]
    public double? MinimumPerimeterLengthOver { get; set; }
    /// <summary>
    /// The RatioToMacro ints have no initialiser, so new instances start at 0.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int InsetXPRatioToMacro { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? InsetXPRatioToMacroOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int InfillRatioToMacro { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? InfillRatioToMacroOver { get; set; }
    /// <summary>
    /// Like the other RatioToMacro values, an int, so only whole ratios can be stored.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportThickRatioToMacro { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? SupportThickRatioToMacroOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool DoZHop { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? DoZHopOver { get; set; }
    /// <summary>
    /// The support interface group starts with top and bottom flags, both false. The interface
    /// values below are stored whatever the flags hold.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateSupportTopInterface { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateSupportTopInterfaceOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool GenerateSupportBottomInterface { get; set; } = false;
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateSupportBottomInterfaceOver { get; set; }
    /// <summary>
    /// The top and bottom interface layer counts are ints that both default to 2, and each has its
    /// own twin.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportTopInterfaceLayerCount { get; set; } = 2;
    [JsonProperty(Required = Required.Always)]
    public int? SupportTopInterfaceLayerCountOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int SupportBottomInterfaceLayerCount { get; set; } = 2;
    [JsonProperty(Required = Required.Always)]
    public int? SupportBottomInterfaceLayerCountOver { get; set; }
    /// <summary>
    /// The name is spelled "MultrP", and JSON keys and nameof lookups use that spelling. A rename
    /// changes the serialised key.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double SupportInterfaceExtrusionMultrP { get; set; } = 1.05;
    [JsonProperty(Required = Required.Always)]
    public double? SupportInterfaceExtrusionMultrPOver { get; set; }
    /// <summary>
    /// Two shell loops for the interface, against zero for plain support above.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportInterfaceShellLoopsCount { get; set; } = 2;
    [JsonProperty(Required = Required.Always)]
    public int? SupportInterfaceShellLoopsCountOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double SupportInterfaceEWCoeff { get; set; } = 1.05;
    [JsonProperty(Required = Required.Always)]
    public double? SupportInterfaceEWCoeffOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int SupportInterfaceFillDensity { get; set; } = 90;
    [JsonProperty(Required = Required.Always)]
    public int? SupportInterfaceFillDensityOver { get; set; }
    /// <summary>
    /// No initialiser, so it starts at 0, unlike SupportSpeed at 2200.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int SupportInterfaceSpeed { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? SupportInterfaceSpeedOver { get; set; }
    /// <summary>
    /// Hexagonal, the same default as SupportFillType. The two properties and their twins are
    /// independent.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public InfillType SupportInterfaceFillType { get; set; } = InfillType.Hexagonal;
    [JsonProperty(Required = Required.Always)]
    public InfillType? SupportInterfaceFillTypeOver { get; set; }
    /// <summary>
    /// No initialiser, so a new instance has a macro layer height of 0.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double MacroLayerHeight { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double? MacroLayerHeightOver { get; set; }
    /// <summary>
    /// Declared beside MacroLayerHeight rather than with the three other RatioToMacro ints, and
    /// listed beside it in SerializableProperties as well.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int Inset0RatioToMacro { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int? Inset0RatioToMacroOver { get; set; }
    /// <summary>
    /// The wipe tower group's defaults are width 40, length 0, three loops, three brim loops and
    /// position 30.0 on X and Y. GenerateWipeTower starts false.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double WipeTowerWidth { get; set; } = 40;
    [JsonProperty(Required = Required.Always)]
    public double? WipeTowerWidthOver { get; set; }
    /// <summary>
    /// The wipe tower length defaults to 0, while its width defaults to 40.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double WipeTowerLength { get; set; } = 0;
    [JsonProperty(Required = Required.Always)]
    public double? WipeTowerLengthOver { get; set; }
    /// <summary>
    /// The tower's loop count and brim loop count are separate ints that both default to 3.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public int WipeTowerLoopsCount { get; set; } = 3;
    [JsonProperty(Required = Required.Always)]
    public int? WipeTowerLoopsCountOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public int WipeTowerBrimLoopsCount { get; set; } = 3;
    [JsonProperty(Required = Required.Always)]
    public int? WipeTowerBrimLoopsCountOver { get; set; }
    /// <summary>
    /// A bool with no initialiser, so false on a new instance. The tower's size and position are
    /// stored regardless.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public bool GenerateWipeTower { get; set; }
    [JsonProperty(Required = Required.Always)]
    public bool? GenerateWipeTowerOver { get; set; }
    /// <summary>
    /// The wipe tower position defaults to 30.0 on both X and Y.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public double WipeTowerPosX { get; set; } = 30.0;
    [JsonProperty(Required = Required.Always)]
    public double? WipeTowerPosXOver { get; set; }
    [JsonProperty(Required = Required.Always)]
    public double WipeTowerPosY { get; set; } = 30.0;
    [JsonProperty(Required = Required.Always)]
    public double? WipeTowerPosYOver { get; set; }
    /// <summary>
    /// The G-code and description strings are nullable with no default, so they start as null on
    /// instances built in code. A document must still supply them as non-null values, because of
    /// Required.Always.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public string? StartGcode { get; set; }
    [JsonProperty(Required = Required.Always)]
    public string? StartGcodeOver { get; set; }
    /// <summary>
    /// The casing differs from StartGcode ("GCode" rather than "Gcode"), and it becomes part of the
    /// JSON key.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public string? EndGCode { get; set; }
    [JsonProperty(Required = Required.Always)]
    public string? EndGCodeOver { get; set; }
    /// <summary>
    /// Description is another string? pair. On a new instance both it and its twin are null, and
    /// they are the last entries in SerializableProperties.
    /// </summary>
    [JsonProperty(Required = Required.Always)]
    public string? Description { get; set; }
    [JsonProperty(Required = Required.Always)]
    public string? DescriptionOver { get; set; }
}
