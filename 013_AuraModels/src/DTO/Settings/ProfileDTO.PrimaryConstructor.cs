using System.ComponentModel.DataAnnotations;
using Aura.Models.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Aura.Models.DTO.Settings;

public partial record ProfileDTO(string Id,

    //Overhang
    bool? GenerateOverhangInfillOver,
    int OverhangInfillTemperatureShift,
    int? OverhangInfillTemperatureShiftOver,
    double OverhangInfillPExtrusionMult,
    double? OverhangInfillPExtrusionMultOver,
    int OverhangInfillPSpeed,
    int? OverhangInfillPSpeedOver,
    int OverhangInfillPFanSpeed,
    int? OverhangInfillPFanSpeedOver,
    bool OverhangInfillPOverrideFanSpeed,
    bool? OverhangInfillPOverrideFanSpeedOver,

    //Inset X In Perimeter
    double InsetXPExtrusionMultP,
    double? InsetXPExtrusionMultPOver,
    double InsetXPEWCoeff,
    double? InsetXPEWCoeffOver,
    int InsetXPCount,
    int? InsetXPCountOver,
    int InsetXPSpeed,
    int? InsetXPSpeedOver,
    
    //Fiber
    bool FiberDoZHopAfterCut,
    bool? FiberDoZHopAfterCutOver,
    FiberPrintOrder FiberPrintOrder,
    FiberPrintOrder? FiberPrintOrderOver,
    int FiberStartMaxSpeed,
    int? FiberStartMaxSpeedOver,
    int FiberStartMinSpeed,
    int? FiberStartMinSpeedOver,
    int FiberStartMinLimitSpeed,
    int? FiberStartMinLimitSpeedOver,
    int FiberNormalMaxSpeed,
    int? FiberNormalMaxSpeedOver,
    int FiberNormalMinSpeed,
    int? FiberNormalMinSpeedOver,
    int FiberNormalMinLimitSpeed,
    int? FiberNormalMinLimitSpeedOver,
    int FiberFinishMaxSpeed,
    int? FiberFinishMaxSpeedOver,
    int FiberFinishMinSpeed,
    int? FiberFinishMinSpeedOver,
    int FiberFinishMinLimitSpeed,
    int? FiberFinishMinLimitSpeedOver,
    bool OverrideCorrectionSegmentSpeed,
    bool? OverrideCorrectionSegmentSpeedOver,
    double CorrectionMoveSpeed,
    double? CorrectionMoveSpeedOver,
    double CorrectionMoveFiberFeedrate,
    double? CorrectionMoveFiberFeedrateOver,
    
    
    double FiberMinRadius,
    double? FiberMinRadiusOver,
    double FiberMaxArcSegmentLength,
    double? FiberMaxArcSegmentLengthOver,
    
    double FiberStartLength,
    double? FiberStartLengthOver,
    double FiberSlowLength,
    double? FiberSlowLengthOver,
    
    double FiberTensionLength,
    double? FiberTensionLengthOver,
    double FiberTensionFeedrate,
    double? FiberTensionFeedrateOver,
    double FiberTensionReleaseFraction,
    double? FiberTensionReleaseFractionOver,
    double FiberAfterCutExtrusionMultP,
    double? FiberAfterCutExtrusionMultPOver,
    
    bool GenerateFiberInfill,
    bool? GenerateFiberInfillOver,
    
    FiberInfillType InfillFType,
    FiberInfillType? InfillFTypeOver,
    
    int InfillFRhombicFillDensity,
    int? InfillFRhombicFillDensityOver,
    int InfillFRhombicFirstRibAngle,
    int? InfillFRhombicFirstRibAngleOver,
    int InfillFRhombicSecondRibAngle,
    int? InfillFRhombicSecondRibAngleOver,
    
    int InfillFAnisogridFillDensity,
    int? InfillFAnisogridFillDensityOver,
    int InfillFAnisogridFillAngle,
    int? InfillFAnisogridFillAngleOver,
    int InfillFAnisogridRibsAngle,
    int? InfillFAnisogridRibsAngleOver,
    
    int InfillFIsogridFillDensity,
    int? InfillFIsogridFillDensityOver,
    int InfillFIsogridFillAngle,
    int? InfillFIsogridFillAngleOver,
    
    int InfillFTetragridFillDensity,
    int? InfillFTetragridFillDensityOver,
    int InfillFTetragridFillAngle,
    int? InfillFTetragridFillAngleOver,
    int InfillFTetragridRibsAngle,
    int? InfillFTetragridRibsAngleOver,
    int InfillFTetragridSideAngle,
    int? InfillFTetragridSideAngleOver,
    
    string InfillFSolidAngleList,
    string InfillFSolidAngleListOver,
    AnisogridRibPlacement InfillFAnisogridRibPlacement,
    AnisogridRibPlacement? InfillFAnisogridRibPlacementOver,
    bool GenerateFiberPerimeters,
    bool? GenerateFiberPerimetersOver,
    
    int InsetFOuterCount,
    int? InsetFOuterCountOver,
    int InsetFInnerCount,
    int? InsetFInnerCountOver,
    int InsetXPOuterWithFiberCount,
    int? InsetXPOuterWithFiberCountOver,
    int InsetXPInnerWithFiberCount,
    int? InsetXPInnerWithFiberCountOver,
    
    double InsetXFEW,
    double? InsetXFEWOver,
    double InsetXFExtrusionFPercent,
    double? InsetXFExtrusionFPercentOver,
    double InsetXFSpeedCoeff,
    double? InsetXFSpeedCoeffOver,
    
    double MinimumPerimeterLength,
    double? MinimumPerimeterLengthOver,
    
    bool GenerateSkirt,
    bool? GenerateSkirtOver,
    double SkirtExtrusionMultP,
    double? SkirtExtrusionMultPOver,
    double SkirtDistance,
    double? SkirtDistanceOver,
    int SkirtLoops,
    int? SkirtLoopsOver,
    
    double InfillFSolidEW,
    double? InfillFSolidEWOver,
    double InfillFSolidExtrusionFPercent
);
