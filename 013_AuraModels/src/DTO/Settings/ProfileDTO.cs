/*
 * Carries one profile's settings as an immutable record. It holds an identity, optional links to a
 * machine and two materials, an edition and an order, several G-code text blocks, and a long run
 * of numeric, boolean, enum and colour parameters. Most parameters come in pairs: a non-nullable
 * value, and a nullable companion of the same type whose name adds the HighPrecision suffix. The
 * companion can stay null while the value always holds at least its type's default. Many value
 * properties carry a Display attribute whose Name and Description are strings prefixed with
 * $vocabulary. and $definition., for code that reads that metadata. The record has no logic,
 * shared state or required call order.
 */
using Aura.Models.Enums;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace Aura.Models.DTO.Settings;

/// <summary>
/// Because every property is init-only, values are fixed once the object initializer ends, and a
/// changed profile is built with a with expression, which copies all other properties. Record
/// equality compares every property, Id included, so two profiles that differ only in Id are
/// unequal.
/// </summary>
public record ProfileDTO
{
    public Guid Id { get; init; }
    /// <summary>
    /// Nullable, so a profile can exist with no machine link at all; null is the only way to say
    /// "none" here, since every Guid value is a real identifier to equality.
    /// </summary>
    public Guid? MachineId { get; init; }
    /// <summary>
    /// The two material links are independent nullables, so either, both or neither may be set;
    /// nothing in the record requires them to agree.
    /// </summary>
    public Guid? SpinningMaterialId { get; init; }
    public Guid? InfillMaterialId { get; init; }
    /// <summary>
    /// An unset Edition holds the enum's zero value, whether or not that value is a named member of
    /// Edition.
    /// </summary>
    public Edition Edition { get; init; }
    /// <summary>
    /// Defaults to 0 when not set, so profiles created without an Order share the same value; the
    /// record does nothing to keep orders unique.
    /// </summary>
    public int Order { get; init; }
    /// <summary>
    /// A plain flag with no Display attribute and no HighPrecision companion, unlike most boolean
    /// settings below.
    /// </summary>
    public bool SingleLineFirstLayer { get; init; }
    /// <summary>
    /// The start and end G-code are nullable strings with no companion, so null marks "no text
    /// supplied" and is distinct from any supplied text.
    /// </summary>
    public string? StartGCode { get; init; }
    public string? EndGCode { get; init; }

    [Display(Name = "$vocabulary.BlanketLayers", Description = "$definition.BlanketLayers")]
    public bool BlanketLayers { get; init; }
    /// <summary>
    /// A three-state bool? paired with BlanketLayers rather than a HighPrecision companion: null,
    /// true and false are all distinct values, and nothing here ties it to whether BlanketLayers is
    /// on.
    /// </summary>
    public bool? InitializeBlanketToZero { get; init; }

    [Display(Name = "$vocabulary.StiffLayers", Description = "$definition.StiffLayers")]
    public bool StiffLayers { get; init; }
    /// <summary>
    /// Mirrors InitializeBlanketToZero for the stiff layers, again as a nullable flag outside the
    /// HighPrecision naming.
    /// </summary>
    public bool? InitializeStiffToZero { get; init; }

    [Display(Name = "$vocabulary.TraverseSpeed", Description = "$definition.TransferSpeed")]
    public double TraverseSpeed { get; init; }

    /// <summary>
    /// Zero is a legitimate double here, so only null marks the high-precision speed as unset; 0.0
    /// and null compare unequal under record equality.
    /// </summary>
    public double? TraverseSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.OperationalLayerThickness", Description = "$definition.OperationalLayerThickness")]
    public double OperationalLayerThickness { get; init; }

    public double? OperationalLayerThicknessHighPrecision { get; init; }

    /// <summary>
    /// BlanketLayerSpeed and StiffLayerSpeed share the $definition.LayerSpeed description key, and
    /// BlanketTransferSpeed and StiffTransferSpeed share $definition.TransferSpeed, while each
    /// keeps its own Name key, so the labels differ but the descriptions match.
    /// </summary>
    [Display(Name = "$vocabulary.BlanketLayerSpeed", Description = "$definition.LayerSpeed")]
    public double BlanketLayerSpeed { get; init; }

    public double? BlanketLayerSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.BlanketTransferSpeed", Description = "$definition.TransferSpeed")]
    public double BlanketTransferSpeed { get; init; }

    public double? BlanketTransferSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.StiffLayerSpeed", Description = "$definition.LayerSpeed")]
    public double StiffLayerSpeed { get; init; }

    public double? StiffLayerSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.StiffTransferSpeed", Description = "$definition.TransferSpeed")]
    public double StiffTransferSpeed { get; init; }

    public double? StiffTransferSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CoreInfillType", Description = "$definition.CoreInfillType")]
    public InfillType CoreInfillType { get; init; }
    /// <summary>
    /// The nullable enum companion distinguishes "not set" from the enum's zero member, which a
    /// plain InfillType cannot do.
    /// </summary>
    public InfillType? CoreInfillTypeHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CoreInfillAngle", Description = "$definition.CoreInfillAngle")]
    public int CoreInfillAngle { get; init; }
    public int? CoreInfillAngleHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CoreInfillSpacing", Description = "$definition.CoreInfillSpacing")]
    public double CoreInfillSpacing { get; init; }

    public double? CoreInfillSpacingHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CoreInfillOutlineOverlap", Description = "$definition.CoreInfillOutlineOverlap")]
    public double CoreInfillOutlineOverlap { get; init; }

    public double? CoreInfillOutlineOverlapHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CoreInfillShellCount", Description = "$definition.CoreInfillShellCount")]
    public int CoreInfillShellCount { get; init; }

    public int? CoreInfillShellCountHighPrecision { get; init; }

    [Display(Name = "$vocabulary.OuterShellSpeed", Description = "$definition.OuterShellSpeed")]
    public double OuterShellSpeed { get; init; }

    public double? OuterShellSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.OuterWallPreSpeed", Description = "$definition.OuterWallPreSpeed")]
    public double OuterWallPreSpeed { get; init; }

    public double? OuterWallPreSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.OuterWallPostSpeed", Description = "$definition.OuterWallPostSpeed")]
    public double OuterWallPostSpeed { get; init; }

    public double? OuterWallPostSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.InnerWallSpeed", Description = "$definition.InnerWallSpeed")]
    public double InnerWallSpeed { get; init; }

    public double? InnerWallSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.PerimeterOverlap", Description = "$definition.PerimeterOverlap")]
    public double PerimeterOverlap { get; init; }

    public double? PerimeterOverlapHighPrecision { get; init; }

    [Display(Name = "$vocabulary.BlanketInfillType", Description = "$definition.BlanketInfillType")]
    public InfillType BlanketInfillType { get; init; }
    public InfillType? BlanketInfillTypeHighPrecision { get; init; }

    [Display(Name = "$vocabulary.StiffInfillType", Description = "$definition.StiffInfillType")]
    public InfillType StiffInfillType { get; init; }
    public InfillType? StiffInfillTypeHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CoreInfillSpeed", Description = "$definition.CoreInfillSpeed")]
    public double CoreInfillSpeed { get; init; }

    public double? CoreInfillSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.NumCoreLayers", Description = "$definition.NumCoreLayers")]
    public int NumCoreLayers { get; init; }

    public int? NumCoreLayersHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CoreThickness", Description = "$definition.CoreThickness")]
    public double CoreThickness { get; init; }

    public double? CoreThicknessHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CoreAngle", Description = "$definition.CoreAngle")]
    public int CoreAngle { get; init; }

    public int? CoreAngleHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CoreInfillMultishellPattern", Description = "$definition.CoreInfillMultishellPattern")]
    public int CoreInfillMultishellPattern { get; init; }

    public int? CoreInfillMultishellPatternHighPrecision { get; init; }

    /// <summary>
    /// The description keys for ZShiftFixed and ZShiftSpinning are ApplyLayerCorrectionFixed and
    /// ApplyLayerCorrectionSpinning, not keys built from the property names, so searching the
    /// metadata by property name will not find them.
    /// </summary>
    [Display(Name = "$vocabulary.ZShiftFixed", Description = "$definition.ApplyLayerCorrectionFixed")]
    public bool ZShiftFixed { get; init; }

    public bool? ZShiftFixedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.ZShiftSpinning", Description = "$definition.ApplyLayerCorrectionSpinning")]
    public bool ZShiftSpinning { get; init; }

    public bool? ZShiftSpinningHighPrecision { get; init; }

    [Display(Name = "$vocabulary.ZShiftMoldHeight", Description = "$definition.ZShiftMoldHeight")]
    public double ZShiftMoldHeight { get; init; }

    public double? ZShiftMoldHeightHighPrecision { get; init; }

    [Display(Name = "$vocabulary.ZShiftMachineAxisDiameter", Description = "$definition.ZShiftMachineAxisDiameter")]
    public double ZShiftMachineAxisDiameter { get; init; }

    public double? ZShiftMachineAxisDiameterHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MultishellFillInside", Description = "$definition.MultishellFillInside")]
    public bool MultishellFillInside { get; init; }

    public bool? MultishellFillInsideHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MultishellFillOutside", Description = "$definition.MultishellFillOutside")]
    public bool MultishellFillOutside { get; init; }

    public bool? MultishellFillOutsideHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MultishellFillIfOneShell", Description = "$definition.MultishellFillIfOneShell")]
    public bool MultishellFillIfOneShell { get; init; }

    public bool? MultishellFillIfOneShellHighPrecision { get; init; }

    [Display(Name = "$vocabulary.ClampShellNumber", Description = "$definition.ClampShellNumber")]
    public bool ClampShellNumber { get; init; }

    public bool? ClampShellNumberHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MaximumFilamentDiameter", Description = "$definition.MaximumFilamentDiameter")]
    public double MaximumFilamentDiameter { get; init; }

    public double? MaximumFilamentDiameterHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MaximumSupportedAngle", Description = "$definition.MaximumSupportedAngle")]
    public double MaximumSupportedAngle { get; init; }

    public double? MaximumSupportedAngleHighPrecision { get; init; }

    [Display(Name = "$vocabulary.SpinningShellGCode", Description = "$definition.SpinningShellGCode")]
    public string? SpinningShellGCode { get; init; }

    [Display(Name = "$vocabulary.BlanketShellGCode", Description = "$definition.BlanketShellGCode")]
    public string? BlanketShellGCode { get; init; }

    [Display(Name = "$vocabulary.StiffShellGCode", Description = "$definition.StiffShellGCode")]
    public string? StiffShellGCode { get; init; }

    [Display(Name = "$vocabulary.CoreShellGCode", Description = "$definition.CoreShellGCode")]
    public string? CoreShellGCode { get; init; }

    [Display(Name = "$vocabulary.LayerGCode", Description = "$definition.LayerGCode")]
    public string? LayerGCode { get; init; }

    [Display(Name = "$vocabulary.AllowCloseShellGaps", Description = "$definition.AllowCloseShellGaps")]
    public bool AllowCloseShellGaps { get; init; }

    public bool? AllowCloseShellGapsHighPrecision { get; init; }

    [Display(Name = "$vocabulary.ShellCloseThreshold", Description = "$definition.ShellCloseThreshold")]
    public double ShellCloseThreshold { get; init; }

    public double? ShellCloseThresholdHighPrecision { get; init; }

    [Display(Name = "$vocabulary.StepoverDistanceScale", Description = "$definition.StepoverDistanceScale")]
    public int StepoverDistanceScale { get; init; }

    public int? StepoverDistanceScaleHighPrecision { get; init; }

    [Display(Name = "$vocabulary.LayerCorrectionIterations", Description = "$definition.LayerCorrectionIterations")]
    public int LayerCorrectionIterations { get; init; }

    public int? LayerCorrectionIterationsHighPrecision { get; init; }

    [Display(Name = "$vocabulary.StepoverAngleStart", Description = "$definition.StepoverAngleStart")]
    public double StepoverAngleStart { get; init; }

    public double? StepoverAngleStartHighPrecision { get; init; }

    [Display(Name = "$vocabulary.StepoverAngleEnd", Description = "$definition.StepoverAngleEnd")]
    public double StepoverAngleEnd { get; init; }

    public double? StepoverAngleEndHighPrecision { get; init; }

    [Display(Name = "$vocabulary.ShellGapCheckCount", Description = "$definition.ShellGapCheckCount")]
    public int ShellGapCheckCount { get; init; }

    public int? ShellGapCheckCountHighPrecision { get; init; }

    [Display(Name = "$vocabulary.BlanketStiffZigzagInfill", Description = "$definition.BlanketStiffZigzagInfill")]
    public bool BlanketStiffZigzagInfill { get; init; }

    public bool? BlanketStiffZigzagInfillHighPrecision { get; init; }

    [Display(Name = "$vocabulary.PauseOnCall", Description = "$definition.PauseOnCall")]
    public bool PauseOnCall { get; init; }

    public bool? PauseOnCallHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CatchShellGaps", Description = "$definition.CatchShellGaps")]
    public bool CatchShellGaps { get; init; }

    public bool? CatchShellGapsHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CatchCloseDistances", Description = "$definition.CatchCloseDistances")]
    public bool CatchCloseDistances { get; init; }

    public bool? CatchCloseDistancesHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CatchPlaneOut", Description = "$definition.CatchPlaneOut")]
    public bool CatchPlaneOut { get; init; }

    public bool? CatchPlaneOutHighPrecision { get; init; }

    [Display(Name = "$vocabulary.UseProgramPostfix", Description = "$definition.UseProgramPostfix")]
    public bool UseProgramPostfix { get; init; }

    public bool? UseProgramPostfixHighPrecision { get; init; }

    [Display(Name = "$vocabulary.WrapStepoverResetThreshold", Description = "$definition.WrapStepoverResetThreshold")]
    public double WrapStepoverResetThreshold { get; init; }

    public double? WrapStepoverResetThresholdHighPrecision { get; init; }

    [Display(Name = "$vocabulary.FiberLayerCount", Description = "$definition.FiberLayerCount")]
    public int FiberLayerCount { get; init; }

    public int? FiberLayerCountHighPrecision { get; init; }

    [Display(Name = "$vocabulary.FiberInterlace", Description = "$definition.FiberInterlace")]
    public double FiberInterlace { get; init; }

    public double? FiberInterlaceHighPrecision { get; init; }

    [Display(Name = "$vocabulary.FiberLayerOffset", Description = "$definition.FiberLayerOffset")]
    public double FiberLayerOffset { get; init; }

    public double? FiberLayerOffsetHighPrecision { get; init; }

    [Display(Name = "$vocabulary.FiberOrder", Description = "$definition.FiberOrder")]
    public FiberPrintOrder FiberOrder { get; init; }

    public FiberPrintOrder? FiberOrderHighPrecision { get; init; }

    [Display(Name = "$vocabulary.LayerImageHighPrecision", Description = "$definition.LayerImageHighPrecision")]
    public int LayerImageWidthHighPrecision { get; init; }
    public int? LayerImageWidthHighPrecisionHighPrecision { get; init; }
    public int LayerImageHeightHighPrecision { get; init; }
    public int? LayerImageHeightHighPrecisionHighPrecision { get; init; }
    public int OutlineImageWidthHighPrecision { get; init; }
    public int? OutlineImageWidthHighPrecisionHighPrecision { get; init; }
    public int OutlineImageHeightHighPrecision { get; init; }
    public int? OutlineImageHeightHighPrecisionHighPrecision { get; init; }
    /// <summary>
    /// Padding and the image definition sizes follow the same int plus nullable-int pairing as the
    /// image sizes above.
    /// </summary>
    public int ImagePaddingHighPrecision { get; init; }

    public int? ImagePaddingHighPrecisionHighPrecision { get; init; }
    public int ImageDefinitionWidthHighPrecision { get; init; }
    public int? ImageDefinitionWidthHighPrecisionHighPrecision { get; init; }
    public int ImageDefinitionHeightHighPrecision { get; init; }
    public int? ImageDefinitionHeightHighPrecisionHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MappingOutlineColor", Description = "$definition.MappingOutlineColor")]
    public string MappingOutlineColor { get; init; } = null!;

    [Display(Name = "$vocabulary.MappingFuturePathColor", Description = "$definition.MappingFuturePathColor")]
    public string MappingFuturePathColor { get; init; } = null!;

    [Display(Name = "$vocabulary.MappingStiffPathColor", Description = "$definition.MappingStiffPathColor")]
    public string MappingStiffPathColor { get; init; } = null!;

    [Display(Name = "$vocabulary.MappingBlanketPathColor", Description = "$definition.MappingBlanketPathColor")]
    public string MappingBlanketPathColor { get; init; } = null!;

    [Display(Name = "$vocabulary.MappingWindingDirectionColor", Description = "$definition.MappingWindingDirectionColor")]
    public string MappingWindingDirectionColor { get; init; } = null!;

    [Display(Name = "$vocabulary.EnableMappingWindingDirection", Description = "$definition.EnableMappingWindingDirection")]
    public bool EnableMappingWindingDirection { get; init; }

    public bool? EnableMappingWindingDirectionHighPrecision { get; init; }

    [Display(Name = "$vocabulary.ShellSpacing", Description = "$definition.ShellSpacing")]
    public double ShellSpacing { get; init; }

    public double? ShellSpacingHighPrecision { get; init; }

    [Display(Name = "$vocabulary.ShellIncrementalOffsets", Description = "$definition.ShellIncrementalOffsets")]
    public int ShellIncrementalOffsets { get; init; }

    public int? ShellIncrementalOffsetsHighPrecision { get; init; }

    [Display(Name = "$vocabulary.ForceFullShellCount", Description = "$definition.ForceFullShellCount")]
    public bool ForceFullShellCount { get; init; }

    public bool? ForceFullShellCountHighPrecision { get; init; }

    [Display(Name = "$vocabulary.OutlineScaleFactor", Description = "$definition.OutlineScaleFactor")]
    public int OutlineScaleFactor { get; init; }

    public int? OutlineScaleFactorHighPrecision { get; init; }

    [Display(Name = "$vocabulary.OutlineSimplificationEpsilon", Description = "$definition.OutlineSimplificationEpsilon")]
    public int OutlineSimplificationEpsilon { get; init; }

    public int? OutlineSimplificationEpsilonHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridMaximumFibers", Description = "$definition.AnisogridMaximumFibers")]
    public int AnisogridMaximumFibers { get; init; }

    public int? AnisogridMaximumFibersHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridHelixCount", Description = "$definition.AnisogridHelixCount")]
    public int AnisogridHelixCount { get; init; }

    public int? AnisogridHelixCountHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridHoopCount", Description = "$definition.AnisogridHoopCount")]
    public int AnisogridHoopCount { get; init; }

    public int? AnisogridHoopCountHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibAmplitude", Description = "$definition.AnisogridRibAmplitude")]
    public double AnisogridRibAmplitude { get; init; }

    public double? AnisogridRibAmplitudeHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibWidth", Description = "$definition.AnisogridRibWidth")]
    public double AnisogridRibWidth { get; init; }

    public double? AnisogridRibWidthHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibHeight", Description = "$definition.AnisogridRibHeight")]
    public double AnisogridRibHeight { get; init; }

    public double? AnisogridRibHeightHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibPlacement", Description = "$definition.AnisogridRibPlacement")]
    public AnisogridRibPlacement AnisogridRibPlacement { get; init; }

    public AnisogridRibPlacement? AnisogridRibPlacementHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibHelixOutsideOffset", Description = "$definition.AnisogridRibHelixOutsideOffset")]
    public double AnisogridRibHelixOutsideOffset { get; init; }

    public double? AnisogridRibHelixOutsideOffsetHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibHelixInsideOffset", Description = "$definition.AnisogridRibHelixInsideOffset")]
    public double AnisogridRibHelixInsideOffset { get; init; }

    public double? AnisogridRibHelixInsideOffsetHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibHoopOutsideOffset", Description = "$definition.AnisogridRibHoopOutsideOffset")]
    public double AnisogridRibHoopOutsideOffset { get; init; }

    public double? AnisogridRibHoopOutsideOffsetHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibHoopInsideOffset", Description = "$definition.AnisogridRibHoopInsideOffset")]
    public double AnisogridRibHoopInsideOffset { get; init; }

    public double? AnisogridRibHoopInsideOffsetHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibHeightTimeLinear", Description = "$definition.AnisogridRibHeightTimeLinear")]
    public bool AnisogridRibHeightTimeLinear { get; init; }

    public bool? AnisogridRibHeightTimeLinearHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibHeightTimeExponent", Description = "$definition.AnisogridRibHeightTimeExponent")]
    public double AnisogridRibHeightTimeExponent { get; init; }

    public double? AnisogridRibHeightTimeExponentHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibSpeed", Description = "$definition.AnisogridRibSpeed")]
    public double AnisogridRibSpeed { get; init; }

    public double? AnisogridRibSpeedHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibPoints", Description = "$definition.AnisogridRibPoints")]
    public int AnisogridRibPoints { get; init; }

    public int? AnisogridRibPointsHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridHoopPoints", Description = "$definition.AnisogridHoopPoints")]
    public int AnisogridHoopPoints { get; init; }

    public int? AnisogridHoopPointsHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridOverlapPoints", Description = "$definition.AnisogridOverlapPoints")]
    public int AnisogridOverlapPoints { get; init; }

    public int? AnisogridOverlapPointsHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MultishellShiftsUseIntermediatePrecision", Description = "$definition.MultishellShiftsUseIntermediatePrecision")]
    public bool MultishellShiftsUseIntermediatePrecision { get; init; }

    public bool? MultishellShiftsUseIntermediatePrecisionHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillType", Description = "$definition.AnisogridInfillType")]
    public InfillType AnisogridInfillType { get; init; }

    public InfillType? AnisogridInfillTypeHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeShellNumber", Description = "$definition.AnisogridInfillTypeShellNumber")]
    public int AnisogridInfillTypeShellNumber { get; init; }

    public int? AnisogridInfillTypeShellNumberHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeClampShellNumber", Description = "$definition.AnisogridInfillTypeClampShellNumber")]
    public bool AnisogridInfillTypeClampShellNumber { get; init; }

    public bool? AnisogridInfillTypeClampShellNumberHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeShellSpacing", Description = "$definition.AnisogridInfillTypeShellSpacing")]
    public double AnisogridInfillTypeShellSpacing { get; init; }

    public double? AnisogridInfillTypeShellSpacingHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeShellIncrementalOffsets", Description = "$definition.AnisogridInfillTypeShellIncrementalOffsets")]
    public int AnisogridInfillTypeShellIncrementalOffsets { get; init; }

    public int? AnisogridInfillTypeShellIncrementalOffsetsHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeOutlineScaleFactor", Description = "$definition.AnisogridInfillTypeOutlineScaleFactor")]
    public int AnisogridInfillTypeOutlineScaleFactor { get; init; }

    public int? AnisogridInfillTypeOutlineScaleFactorHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeLayerCorrectionIterations", Description = "$definition.AnisogridInfillTypeLayerCorrectionIterations")]
    public int AnisogridInfillTypeLayerCorrectionIterations { get; init; }

    public int? AnisogridInfillTypeLayerCorrectionIterationsHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeStepoverAngleStart", Description = "$definition.AnisogridInfillTypeStepoverAngleStart")]
    public double AnisogridInfillTypeStepoverAngleStart { get; init; }

    public double? AnisogridInfillTypeStepoverAngleStartHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeStepoverAngleEnd", Description = "$definition.AnisogridInfillTypeStepoverAngleEnd")]
    public double AnisogridInfillTypeStepoverAngleEnd { get; init; }

    public double? AnisogridInfillTypeStepoverAngleEndHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeStepoverDistanceScale", Description = "$definition.AnisogridInfillTypeStepoverDistanceScale")]
    public int AnisogridInfillTypeStepoverDistanceScale { get; init; }

    public int? AnisogridInfillTypeStepoverDistanceScaleHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridInfillTypeMultishellPattern", Description = "$definition.AnisogridInfillTypeMultishellPattern")]
    public int AnisogridInfillTypeMultishellPattern { get; init; }

    public int? AnisogridInfillTypeMultishellPatternHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CapFilamentDiameter", Description = "$definition.CapFilamentDiameter")]
    public double CapFilamentDiameter { get; init; }

    public double? CapFilamentDiameterHighPrecision { get; init; }

    [Display(Name = "$vocabulary.CapMaximumSupportedAngle", Description = "$definition.CapMaximumSupportedAngle")]
    public double CapMaximumSupportedAngle { get; init; }

    public double? CapMaximumSupportedAngleHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MappingAccumulationMode", Description = "$definition.MappingAccumulationMode")]
    public int MappingAccumulationMode { get; init; }

    public int? MappingAccumulationModeHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MappingAccumulationEdgeThreshold", Description = "$definition.MappingAccumulationEdgeThreshold")]
    public double MappingAccumulationEdgeThreshold { get; init; }

    public double? MappingAccumulationEdgeThresholdHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MappingAccumulationNumberOfEdges", Description = "$definition.MappingAccumulationNumberOfEdges")]
    public int MappingAccumulationNumberOfEdges { get; init; }

    public int? MappingAccumulationNumberOfEdgesHighPrecision { get; init; }

    /// <summary>
    /// The Name and Description keys here begin with an underscore while the property name does
    /// not; they stand as written and do not match the property name.
    /// </summary>
    [Display(Name = "$vocabulary._MappingTension", Description = "$definition._MappingTension")]
    public double MappingTension { get; init; }

    public double? MappingTensionHighPrecision { get; init; }

    [Display(Name = "$vocabulary.MappingWindingDirectionColorStrength", Description = "$definition.MappingWindingDirectionColorStrength")]
    public int MappingWindingDirectionColorStrength { get; init; }

    public int? MappingWindingDirectionColorStrengthHighPrecision { get; init; }

    [Display(Name = "$vocabulary._MappingSaveMillisecondInterval", Description = "$definition._MappingSaveMillisecondInterval")]
    public int MappingSaveMillisecondInterval { get; init; }

    public int? MappingSaveMillisecondIntervalHighPrecision { get; init; }

    [Display(Name = "$vocabulary.AnisogridRibHeightTimeExponentDistance", Description = "$definition.AnisogridRibHeightTimeExponentDistance")]
    public bool AnisogridRibHeightTimeExponentDistance { get; init; }

    public bool? AnisogridRibHeightTimeExponentDistanceHighPrecision { get; init; }
}
