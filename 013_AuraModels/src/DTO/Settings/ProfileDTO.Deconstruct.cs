/*
 * Exposes every stored setting of a ProfileDTO through one positional Deconstruct. It copies each
 * property into the out parameter of the same name, in parameter-list order, with no conversion,
 * validation or merging. Base values and their overrides leave side by side, so anything that
 * needs one effective value per setting must combine each pair itself, for example BrimLoopsOver
 * ?? BrimLoops. The Edition alias fixes the identity field's type to LM.Enums.Edition. The method
 * only reads the record and assigns its out parameters, so calling it repeatedly returns the same
 * values and changes nothing.
 */
using Aura.Models.Enums;
using Edition = LM.Enums.Edition;
using System;
using System.ComponentModel.DataAnnotations;


namespace Aura.Models.DTO.Settings
{
    public partial record ProfileDTO
    {
        /// <summary>
        /// Hands out every stored field of the profile in one call, in the fixed order of the
        /// parameter list. Callers use positional deconstruction, so they bind by position, not by
        /// name. Inserting, removing or reordering a parameter shifts every later binding without
        /// any compile error wherever the neighbouring types match, so any change here must be
        /// mirrored in every caller. The list follows one pattern: the identity and ownership
        /// fields come first, and after them each setting is a base value directly followed by its
        /// "Over" twin. For value types the twin is the nullable form of the base type, where null
        /// means no override is set. C# requires every out parameter to be assigned before return,
        /// so a setting added to the list must also get an assignment below or the method will not
        /// compile.
        /// </summary>
        public void Deconstruct(out Guid Id, out Guid? CompanyId, out Guid? UserId,
            out Guid? ProjectId, out Edition Edition, out int Version,
            out bool IsBelmetoApproved, out string Name, out string NameOver,
            out bool IsUniversal, out bool? IsUniversalOver, out bool GenerateBrim,
            out bool? GenerateBrimOver, out bool GenerateBrimInHoles, out bool? GenerateBrimInHolesOver,
            out double BrimEWCoeff, out double? BrimEWCoeffOver, out double BrimExtrusionMultP,
            out double? BrimExtrusionMultPOver, out int BrimLoops, out int? BrimLoopsOver,
            out double BrimDistanceToPart, out double? BrimDistanceToPartOver, out double InfillFCellularEW,
            out double? InfillFCellularEWOver, out double InfillFCellularExtrusionFPercent,
            out double? InfillFCellularExtrusionFPercentOver, out double InfillFCellularSpeedCoeff,
            out double? InfillFCellularSpeedCoeffOver, out double InfillFCellularMinSegmentLength,
            out double? InfillFCellularMinSegmentLengthOver, out double InfillFCellularExtendIntoPerimeters,
            out double? InfillFCellularExtendIntoPerimetersOver, out double InfillPCellularExtrusionMultP,
            out double? InfillPCellularExtrusionMultPOver, out double InfillPCellularEWCoeff,
            out double? InfillPCellularEWCoeffOver, out InfillType InfillPCellularFillType,
            out InfillType? InfillPCellularFillTypeOver, out int InfillPCellularFillDensity,
            out int? InfillPCellularFillDensityOver, out double InfillPCellularFillAngle,
            out double? InfillPCellularFillAngleOver, out double InfillPCellularFillAngleStep,
            out double? InfillPCellularFillAngleStepOver, out int InfillPCellularSpeed,
            out int? InfillPCellularSpeedOver, out double Inset0ExtrusionMultP,
            out double? Inset0ExtrusionMultPOver, out double Inset0EWCoeff, out double? Inset0EWCoeffOver,
            out int Inset0Count, out int? Inset0CountOver, out int Inset0Speed, out int? Inset0SpeedOver,
            out double OuterContourExpansion, out double? OuterContourExpansionOver, out double HolesExpansion,
            out double? HolesExpansionOver, out double FLExtrusionMultP, out double? FLExtrusionMultPOver,
            out double FlewCoeff, out double? FlewCoeffOver, out double FLThickness, out double? FLThicknessOver,
            out int FLSpeed, out int? FLSpeedOver, out bool GenerateSupportTopInterface,
            out bool? GenerateSupportTopInterfaceOver, out bool GenerateSupportBottomInterface,
            out bool? GenerateSupportBottomInterfaceOver, out int SupportTopInterfaceLayerCount,
            out int? SupportTopInterfaceLayerCountOver, out int SupportBottomInterfaceLayerCount,
            out int? SupportBottomInterfaceLayerCountOver, out double SupportInterfaceExtrusionMultrP,
            out double? SupportInterfaceExtrusionMultrPOver, out int SupportInterfaceShellLoopsCount,
            out int? SupportInterfaceShellLoopsCountOver, out double SupportInterfaceEWCoeff,
            out double? SupportInterfaceEWCoeffOver, out int SupportInterfaceFillDensity,
            out int? SupportInterfaceFillDensityOver, out int SupportInterfaceSpeed,
            out int? SupportInterfaceSpeedOver, out InfillType SupportInterfaceFillType,
            out InfillType? SupportInterfaceFillTypeOver, out double MacroLayerHeight,
            out double? MacroLayerHeightOver, out int Inset0RatioToMacro, out int? Inset0RatioToMacroOver,
            out int InsetXPRatioToMacro, out int? InsetXPRatioToMacroOver, out int InfillRatioToMacro,
            out int? InfillRatioToMacroOver, out int SupportThickRatioToMacro, out int? SupportThickRatioToMacroOver,
            out bool DoZHop, out bool? DoZHopOver, out bool DoAvoidCrossingPerimeters,
            out bool? DoAvoidCrossingPerimetersOver, out double AvoidCrossingInnerOffsetCoeff,
            out double? AvoidCrossingInnerOffsetCoeffOver, out double AvoidCrossingOuterOffsetCoeff,
            out double? AvoidCrossingOuterOffsetCoeffOver, out bool DoRetractOnlyWhenCrossingPerimeters,
            out bool? DoRetractOnlyWhenCrossingPerimetersOver, out bool DoRetractOnLayerChange,
            out bool? DoRetractOnLayerChangeOver, out bool DoCoastAtEnd, out bool? DoCoastAtEndOver,
            out bool DoWipeNozzle, out bool? DoWipeNozzleOver, out double InfillExtensionIntoPerimeters,
            out double? InfillExtensionIntoPerimetersOver, out int MinLayerTimeForSlowing,
            out int? MinLayerTimeForSlowingOver, out double TrimGapRatio, out double? TrimGapRatioOver,
            out string StartGcode, out string StartGcodeOver, out string EndGCode, out string EndGCodeOver,
            out string Description, out string DescriptionOver, out bool GenerateOverhangInsets,
            out bool? GenerateOverhangInsetsOver, out double OverhangInsetPFlowMultiplier,
            out double? OverhangInsetPFlowMultiplierOver, out int OverhangInsetPSpeed,
            out int? OverhangInsetPSpeedOver, out bool GenerateOverhangInfill,
            out bool? GenerateOverhangInfillOver, out int OverhangInfillTemperatureShift,
            out int? OverhangInfillTemperatureShiftOver, out double OverhangInfillPExtrusionMult,
            out double? OverhangInfillPExtrusionMultOver, out int OverhangInfillPSpeed,
            out int? OverhangInfillPSpeedOver, out int OverhangInfillPFanSpeed,
            out int? OverhangInfillPFanSpeedOver, out bool OverhangInfillPOverrideFanSpeed,
            out bool? OverhangInfillPOverrideFanSpeedOver, out double InsetXPExtrusionMultP,
            out double? InsetXPExtrusionMultPOver, out double InsetXPEWCoeff, out double? InsetXPEWCoeffOver,
            out int InsetXPCount, out int? InsetXPCountOver, out int InsetXPSpeed, out int? InsetXPSpeedOver,
            out bool FiberDoZHopAfterCut, out bool? FiberDoZHopAfterCutOver, out FiberPrintOrder FiberPrintOrder,
            out FiberPrintOrder? FiberPrintOrderOver, out int FiberStartMaxSpeed, out int? FiberStartMaxSpeedOver,
            out int FiberStartMinSpeed, out int? FiberStartMinSpeedOver, out int FiberStartMinLimitSpeed,
            out int? FiberStartMinLimitSpeedOver, out int FiberNormalMaxSpeed, out int? FiberNormalMaxSpeedOver,
            out int FiberNormalMinSpeed, out int? FiberNormalMinSpeedOver, out int FiberNormalMinLimitSpeed,
            out int? FiberNormalMinLimitSpeedOver, out int FiberFinishMaxSpeed, out int? FiberFinishMaxSpeedOver,
            out int FiberFinishMinSpeed, out int? FiberFinishMinSpeedOver, out int FiberFinishMinLimitSpeed,
            out int? FiberFinishMinLimitSpeedOver, out bool OverrideCorrectionSegmentSpeed,
            out bool? OverrideCorrectionSegmentSpeedOver, out double CorrectionMoveSpeed,
            out double? CorrectionMoveSpeedOver, out double CorrectionMoveFiberFeedrate,
            out double? CorrectionMoveFiberFeedrateOver, out double FiberMinRadius, out double? FiberMinRadiusOver,
            out double FiberMaxArcSegmentLength, out double? FiberMaxArcSegmentLengthOver,
            out double FiberStartLength, out double? FiberStartLengthOver, out double FiberSlowLength,
            out double? FiberSlowLengthOver, out double FiberTensionLength, out double? FiberTensionLengthOver,
            out double FiberTensionFeedrate, out double? FiberTensionFeedrateOver,
            out double FiberTensionReleaseFraction, out double? FiberTensionReleaseFractionOver,
            out double FiberAfterCutExtrusionMultP, out double? FiberAfterCutExtrusionMultPOver,
            out bool GenerateFiberInfill, out bool? GenerateFiberInfillOver, out FiberInfillType InfillFType,
            out FiberInfillType? InfillFTypeOver, out int InfillFRhombicFillDensity,
            out int? InfillFRhombicFillDensityOver, out int InfillFRhombicFirstRibAngle,
            out int? InfillFRhombicFirstRibAngleOver, out int InfillFRhombicSecondRibAngle,
            out int? InfillFRhombicSecondRibAngleOver, out int InfillFAnisogridFillDensity,
            out int? InfillFAnisogridFillDensityOver, out int InfillFAnisogridFillAngle,
            out int? InfillFAnisogridFillAngleOver, out int InfillFAnisogridRibsAngle,
            out int? InfillFAnisogridRibsAngleOver, out int InfillFIsogridFillDensity,
            out int? InfillFIsogridFillDensityOver, out int InfillFIsogridFillAngle,
            out int? InfillFIsogridFillAngleOver, out int InfillFTetragridFillDensity,
            out int? InfillFTetragridFillDensityOver, out int InfillFTetragridFillAngle,
            out int? InfillFTetragridFillAngleOver, out int InfillFTetragridRibsAngle,
            out int? InfillFTetragridRibsAngleOver, out int InfillFTetragridSideAngle,
            out int? InfillFTetragridSideAngleOver, out string InfillFSolidAngleList,
            out string InfillFSolidAngleListOver, out AnisogridRibPlacement InfillFAnisogridRibPlacement,
            out AnisogridRibPlacement? InfillFAnisogridRibPlacementOver, out bool GenerateFiberPerimeters,
            out bool? GenerateFiberPerimetersOver, out int InsetFOuterCount, out int? InsetFOuterCountOver,
            out int InsetFInnerCount, out int? InsetFInnerCountOver, out int InsetXPOuterWithFiberCount,
            out int? InsetXPOuterWithFiberCountOver, out int InsetXPInnerWithFiberCount,
            out int? InsetXPInnerWithFiberCountOver, out double InsetXFEW, out double? InsetXFEWOver,
            out double InsetXFExtrusionFPercent, out double? InsetXFExtrusionFPercentOver,
            out double InsetXFSpeedCoeff, out double? InsetXFSpeedCoeffOver, out double MinimumPerimeterLength,
            out double? MinimumPerimeterLengthOver, out bool GenerateSkirt, out bool? GenerateSkirtOver,
            out double SkirtExtrusionMultP, out double? SkirtExtrusionMultPOver, out double SkirtDistance,
            out double? SkirtDistanceOver, out int SkirtLoops, out int? SkirtLoopsOver, out double InfillFSolidEW,
            out double? InfillFSolidEWOver, out double InfillFSolidExtrusionFPercent,
            out double? InfillFSolidExtrusionFPercentOver, out double InfillFSolidSpeedCoeff,
            out double? InfillFSolidSpeedCoeffOver, out double InfillFSolidMinSegmentLength,
            out double? InfillFSolidMinSegmentLengthOver, out double InfillFSolidExtendIntoPerimeters,
            out double? InfillFSolidExtendIntoPerimetersOver, out double InfillPSolidExtrusionMultP,
            out double? InfillPSolidExtrusionMultPOver, out double InfillPSolidEWCoeff,
            out double? InfillPSolidEWCoeffOver, out int InfillPSolidBottomTopLayerCount,
            out int? InfillPSolidBottomTopLayerCountOver, out double InfillPSolidFillAngle,
            out double? InfillPSolidFillAngleOver, out double InfillPSolidFillAngleStep,
            out double? InfillPSolidFillAngleStepOver, out bool InfillPSolidDoThinLayersOnTop,
            out bool? InfillPSolidDoThinLayersOnTopOver, out int InfillPSolidSpeed,
            out int? InfillPSolidSpeedOver, out bool GenerateSupport, out bool? GenerateSupportOver,
            out double SupportExtrusionMultP, out double? SupportExtrusionMultPOver, out double SupportEWCoeff,
            out double? SupportEWCoeffOver, out InfillType SupportFillType, out InfillType? SupportFillTypeOver,
            out int SupportFillDensity, out int? SupportFillDensityOver, out int SupportFillAngle,
            out int? SupportFillAngleOver, out int SupportShellLoopsCount, out int? SupportShellLoopsCountOver,
            out int SupportSpeed, out int? SupportSpeedOver, out bool SupportDoAirgaps,
            out bool? SupportDoAirgapsOver, out int SupportAirGapTop, out int? SupportAirGapTopOver,
            out int SupportAirGapBottom, out int? SupportAirGapBottomOver, out double SupportXYDistance,
            out double? SupportXYDistanceOver, out double SupportExpansion, out double? SupportExpansionOver,
            out double SelfSupportDistanceCoeff, out double? SelfSupportDistanceCoeffOver,
            out bool GenerateInternalSupport, out bool? GenerateInternalSupportOver, out bool GenerateWipeTower,
            out bool? GenerateWipeTowerOver, out double WipeTowerPosX, out double? WipeTowerPosXOver,
            out double WipeTowerPosY, out double? WipeTowerPosYOver, out double WipeTowerWidth,
            out double? WipeTowerWidthOver, out double WipeTowerLength, out double? WipeTowerLengthOver,
            out int WipeTowerLoopsCount, out int? WipeTowerLoopsCountOver, out int WipeTowerBrimLoopsCount,
            out int? WipeTowerBrimLoopsCountOver)
        {
            // The identity and ownership fields (Id, the three optional owner ids, Edition,
            // Version and the approval flag) have no Over twin. They are copied as they are and
            // are not part of the base/override scheme.
            Id = this.Id;
            // CompanyId, UserId and ProjectId all have the type Guid?. A caller that lists them in
            // a different order still compiles and gets the wrong owner id. A null in any of them
            // simply means that id holds no value.
            CompanyId = this.CompanyId;
            // Each parameter has the same name as the property it copies, and inside the method
            // the bare name means the parameter. That is why every right-hand side uses this.
            // Without it, the line would read the unassigned out parameter, which C# rejects at
            // compile time.
            UserId = this.UserId;
            ProjectId = this.ProjectId;
            // The parameter's type comes from the using alias at the top, so here Edition always
            // means LM.Enums.Edition.
            Edition = this.Edition;
            Version = this.Version;
            // A caller that writes var (...) gets every variable typed from this list, so types
            // never reveal a shifted position. Only explicitly typed targets can catch a shift,
            // and only where neighbouring types differ. Unwanted positions can be discarded with
            // _, but one target per parameter is still needed, because deconstruction chooses
            // Deconstruct by its number of out parameters.
            IsBelmetoApproved = this.IsBelmetoApproved;
            // From here on, values come in pairs: the base first, then its override. Keep each
            // pair adjacent, in this order, so the assignments stay in step with the parameter
            // list above.
            Name = this.Name;
            // NameOver is a plain string, like Name, so its type does not show whether an override
            // is set. The nullable convention of the value-type twins does not apply to it.
            NameOver = this.NameOver;
            // For a bool base, the twin is bool?, which has three states. A false override is
            // different from null, which means no override.
            IsUniversal = this.IsUniversal;
            IsUniversalOver = this.IsUniversalOver;
            // The brim group runs GenerateBrim, GenerateBrimInHoles, BrimEWCoeff,
            // BrimExtrusionMultP, BrimLoops and BrimDistanceToPart. The two flags are adjacent
            // bool pairs and the two coefficients are adjacent double pairs, so swapping either of
            // those in a caller compiles even with explicit types.
            GenerateBrim = this.GenerateBrim;
            GenerateBrimOver = this.GenerateBrimOver;
            GenerateBrimInHoles = this.GenerateBrimInHoles;
            GenerateBrimInHolesOver = this.GenerateBrimInHolesOver;
            BrimEWCoeff = this.BrimEWCoeff;
            BrimEWCoeffOver = this.BrimEWCoeffOver;
            BrimExtrusionMultP = this.BrimExtrusionMultP;
            BrimExtrusionMultPOver = this.BrimExtrusionMultPOver;
            BrimLoops = this.BrimLoops;
            BrimLoopsOver = this.BrimLoopsOver;
            BrimDistanceToPart = this.BrimDistanceToPart;
            BrimDistanceToPartOver = this.BrimDistanceToPartOver;
            // The cellular fiber infill group is five double pairs in a row: EW,
            // ExtrusionFPercent, SpeedCoeff, MinSegmentLength and ExtendIntoPerimeters. The
            // percent value is passed on unscaled, with no division applied here.
            InfillFCellularEW = this.InfillFCellularEW;
            InfillFCellularEWOver = this.InfillFCellularEWOver;
            InfillFCellularExtrusionFPercent = this.InfillFCellularExtrusionFPercent;
            InfillFCellularExtrusionFPercentOver = this.InfillFCellularExtrusionFPercentOver;
            InfillFCellularSpeedCoeff = this.InfillFCellularSpeedCoeff;
            InfillFCellularSpeedCoeffOver = this.InfillFCellularSpeedCoeffOver;
            InfillFCellularMinSegmentLength = this.InfillFCellularMinSegmentLength;
            InfillFCellularMinSegmentLengthOver = this.InfillFCellularMinSegmentLengthOver;
            InfillFCellularExtendIntoPerimeters = this.InfillFCellularExtendIntoPerimeters;
            InfillFCellularExtendIntoPerimetersOver = this.InfillFCellularExtendIntoPerimetersOver;
            // The plastic cellular infill group mixes types: a double multiplier and coefficient,
            // an InfillType, an int density, a double angle and angle step, and an int speed.
            // Explicitly typed callers therefore see most one-slot shifts here as errors.
            // FillAngle and FillAngleStep are both double, though, and can be swapped unnoticed.
            InfillPCellularExtrusionMultP = this.InfillPCellularExtrusionMultP;
            InfillPCellularExtrusionMultPOver = this.InfillPCellularExtrusionMultPOver;
            InfillPCellularEWCoeff = this.InfillPCellularEWCoeff;
            InfillPCellularEWCoeffOver = this.InfillPCellularEWCoeffOver;
            InfillPCellularFillType = this.InfillPCellularFillType;
            InfillPCellularFillTypeOver = this.InfillPCellularFillTypeOver;
            InfillPCellularFillDensity = this.InfillPCellularFillDensity;
            InfillPCellularFillDensityOver = this.InfillPCellularFillDensityOver;
            InfillPCellularFillAngle = this.InfillPCellularFillAngle;
            InfillPCellularFillAngleOver = this.InfillPCellularFillAngleOver;
            InfillPCellularFillAngleStep = this.InfillPCellularFillAngleStep;
            InfillPCellularFillAngleStepOver = this.InfillPCellularFillAngleStepOver;
            InfillPCellularSpeed = this.InfillPCellularSpeed;
            InfillPCellularSpeedOver = this.InfillPCellularSpeedOver;
            // Inset0Count and Inset0Speed are adjacent int pairs. Only their position keeps a
            // caller from reading the count as the speed.
            Inset0ExtrusionMultP = this.Inset0ExtrusionMultP;
            Inset0ExtrusionMultPOver = this.Inset0ExtrusionMultPOver;
            Inset0EWCoeff = this.Inset0EWCoeff;
            Inset0EWCoeffOver = this.Inset0EWCoeffOver;
            Inset0Count = this.Inset0Count;
            Inset0CountOver = this.Inset0CountOver;
            Inset0Speed = this.Inset0Speed;
            Inset0SpeedOver = this.Inset0SpeedOver;
            // The two expansion values are copied with their sign as stored. Nothing here rejects
            // a negative or unusually large value.
            OuterContourExpansion = this.OuterContourExpansion;
            OuterContourExpansionOver = this.OuterContourExpansionOver;
            HolesExpansion = this.HolesExpansion;
            HolesExpansionOver = this.HolesExpansionOver;
            // The first-layer group is FLExtrusionMultP, FlewCoeff and FLThickness, all double
            // pairs, then FLSpeed as an int pair. The three doubles can be reordered in a caller
            // with no compile error. FlewCoeff keeps its own casing in both the parameter and the
            // property name.
            FLExtrusionMultP = this.FLExtrusionMultP;
            FLExtrusionMultPOver = this.FLExtrusionMultPOver;
            FlewCoeff = this.FlewCoeff;
            FlewCoeffOver = this.FlewCoeffOver;
            FLThickness = this.FLThickness;
            FLThicknessOver = this.FLThicknessOver;
            FLSpeed = this.FLSpeed;
            FLSpeedOver = this.FLSpeedOver;
            // The support interface settings sit here, before MacroLayerHeight and far from the
            // main support group near the end. A caller that needs both groups must count
            // positions across the whole list, not within one block.
            GenerateSupportTopInterface = this.GenerateSupportTopInterface;
            GenerateSupportTopInterfaceOver = this.GenerateSupportTopInterfaceOver;
            GenerateSupportBottomInterface = this.GenerateSupportBottomInterface;
            GenerateSupportBottomInterfaceOver = this.GenerateSupportBottomInterfaceOver;
            SupportTopInterfaceLayerCount = this.SupportTopInterfaceLayerCount;
            SupportTopInterfaceLayerCountOver = this.SupportTopInterfaceLayerCountOver;
            SupportBottomInterfaceLayerCount = this.SupportBottomInterfaceLayerCount;
            SupportBottomInterfaceLayerCountOver = this.SupportBottomInterfaceLayerCountOver;
            // The extra r in SupportInterfaceExtrusionMultrP appears in both the parameter and the
            // property. Renaming only one of them stops this line from compiling, while a caller's
            // variable name never has to match.
            SupportInterfaceExtrusionMultrP = this.SupportInterfaceExtrusionMultrP;
            SupportInterfaceExtrusionMultrPOver = this.SupportInterfaceExtrusionMultrPOver;
            SupportInterfaceShellLoopsCount = this.SupportInterfaceShellLoopsCount;
            SupportInterfaceShellLoopsCountOver = this.SupportInterfaceShellLoopsCountOver;
            SupportInterfaceEWCoeff = this.SupportInterfaceEWCoeff;
            SupportInterfaceEWCoeffOver = this.SupportInterfaceEWCoeffOver;
            SupportInterfaceFillDensity = this.SupportInterfaceFillDensity;
            SupportInterfaceFillDensityOver = this.SupportInterfaceFillDensityOver;
            SupportInterfaceSpeed = this.SupportInterfaceSpeed;
            SupportInterfaceSpeedOver = this.SupportInterfaceSpeedOver;
            // SupportInterfaceFillType is the second enum pair in the list. Its twin is
            // InfillType?, the same nullable form used for InfillPCellularFillType.
            SupportInterfaceFillType = this.SupportInterfaceFillType;
            SupportInterfaceFillTypeOver = this.SupportInterfaceFillTypeOver;
            // MacroLayerHeight is a double pair. The four ratios after it, for Inset0, InsetXP,
            // Infill and SupportThick, are int pairs in a row. None is checked for zero or sign
            // here, and their order in a caller rests on position alone.
            MacroLayerHeight = this.MacroLayerHeight;
            MacroLayerHeightOver = this.MacroLayerHeightOver;
            Inset0RatioToMacro = this.Inset0RatioToMacro;
            Inset0RatioToMacroOver = this.Inset0RatioToMacroOver;
            InsetXPRatioToMacro = this.InsetXPRatioToMacro;
            InsetXPRatioToMacroOver = this.InsetXPRatioToMacroOver;
            InfillRatioToMacro = this.InfillRatioToMacro;
            InfillRatioToMacroOver = this.InfillRatioToMacroOver;
            SupportThickRatioToMacro = this.SupportThickRatioToMacro;
            SupportThickRatioToMacroOver = this.SupportThickRatioToMacroOver;
            // DoZHop and DoAvoidCrossingPerimeters are followed by two double offset coefficients.
            // After those, DoRetractOnlyWhenCrossingPerimeters, DoRetractOnLayerChange,
            // DoCoastAtEnd and DoWipeNozzle form an unbroken run of bool pairs, so reordering any
            // of those four binds silently.
            DoZHop = this.DoZHop;
            DoZHopOver = this.DoZHopOver;
            DoAvoidCrossingPerimeters = this.DoAvoidCrossingPerimeters;
            DoAvoidCrossingPerimetersOver = this.DoAvoidCrossingPerimetersOver;
            // The two offset coefficients are copied even when DoAvoidCrossingPerimeters is false.
            // Nothing here ties a value's presence to its flag.
            AvoidCrossingInnerOffsetCoeff = this.AvoidCrossingInnerOffsetCoeff;
            AvoidCrossingInnerOffsetCoeffOver = this.AvoidCrossingInnerOffsetCoeffOver;
            AvoidCrossingOuterOffsetCoeff = this.AvoidCrossingOuterOffsetCoeff;
            AvoidCrossingOuterOffsetCoeffOver = this.AvoidCrossingOuterOffsetCoeffOver;
            DoRetractOnlyWhenCrossingPerimeters = this.DoRetractOnlyWhenCrossingPerimeters;
            DoRetractOnlyWhenCrossingPerimetersOver = this.DoRetractOnlyWhenCrossingPerimetersOver;
            DoRetractOnLayerChange = this.DoRetractOnLayerChange;
            DoRetractOnLayerChangeOver = this.DoRetractOnLayerChangeOver;
            DoCoastAtEnd = this.DoCoastAtEnd;
            DoCoastAtEndOver = this.DoCoastAtEndOver;
            DoWipeNozzle = this.DoWipeNozzle;
            DoWipeNozzleOver = this.DoWipeNozzleOver;
            // InfillExtensionIntoPerimeters is a profile-wide double pair. It is separate from
            // InfillFCellularExtendIntoPerimeters and InfillFSolidExtendIntoPerimeters, which are
            // copied in their own groups.
            InfillExtensionIntoPerimeters = this.InfillExtensionIntoPerimeters;
            InfillExtensionIntoPerimetersOver = this.InfillExtensionIntoPerimetersOver;
            // MinLayerTimeForSlowing is an int pair and TrimGapRatio is a double pair. Both are
            // handed out with no range check.
            MinLayerTimeForSlowing = this.MinLayerTimeForSlowing;
            MinLayerTimeForSlowingOver = this.MinLayerTimeForSlowingOver;
            TrimGapRatio = this.TrimGapRatio;
            TrimGapRatioOver = this.TrimGapRatioOver;
            // The string settings (start and end G-code, description) use plain string for both
            // the base and the override. The type cannot show whether an override is present the
            // way the nullable value-type twins do, so callers must tell "no override" apart by
            // the string's value. Both references are handed out as they are, with no copying or
            // trimming.
            StartGcode = this.StartGcode;
            // StartGcode and EndGCode differ in the casing of their last part. Each right-hand
            // side must name its property exactly, so renaming either property means changing its
            // line here too.
            StartGcodeOver = this.StartGcodeOver;
            EndGCode = this.EndGCode;
            EndGCodeOver = this.EndGCodeOver;
            Description = this.Description;
            DescriptionOver = this.DescriptionOver;
            // The overhang block starts with the inset part, a flag followed by a double flow
            // multiplier and an int speed, and then moves on to the infill part. Because these
            // types differ, an explicitly typed caller gets a compile error from most one-slot
            // shifts in this stretch.
            GenerateOverhangInsets = this.GenerateOverhangInsets;
            GenerateOverhangInsetsOver = this.GenerateOverhangInsetsOver;
            OverhangInsetPFlowMultiplier = this.OverhangInsetPFlowMultiplier;
            OverhangInsetPFlowMultiplierOver = this.OverhangInsetPFlowMultiplierOver;
            OverhangInsetPSpeed = this.OverhangInsetPSpeed;
            OverhangInsetPSpeedOver = this.OverhangInsetPSpeedOver;
            GenerateOverhangInfill = this.GenerateOverhangInfill;
            GenerateOverhangInfillOver = this.GenerateOverhangInfillOver;
            // The temperature shift is an int pair copied with its sign intact. A null twin is
            // distinct from a twin that holds zero.
            OverhangInfillTemperatureShift = this.OverhangInfillTemperatureShift;
            OverhangInfillTemperatureShiftOver = this.OverhangInfillTemperatureShiftOver;
            OverhangInfillPExtrusionMult = this.OverhangInfillPExtrusionMult;
            OverhangInfillPExtrusionMultOver = this.OverhangInfillPExtrusionMultOver;
            OverhangInfillPSpeed = this.OverhangInfillPSpeed;
            OverhangInfillPSpeedOver = this.OverhangInfillPSpeedOver;
            // OverhangInfillPFanSpeed, an int, and OverhangInfillPOverrideFanSpeed, a bool, are
            // separate pairs. The speed is copied whatever the flag holds.
            OverhangInfillPFanSpeed = this.OverhangInfillPFanSpeed;
            OverhangInfillPFanSpeedOver = this.OverhangInfillPFanSpeedOver;
            OverhangInfillPOverrideFanSpeed = this.OverhangInfillPOverrideFanSpeed;
            OverhangInfillPOverrideFanSpeedOver = this.OverhangInfillPOverrideFanSpeedOver;
            // The InsetXP group has the same shape as the Inset0 group: a multiplier, a
            // coefficient, a count and a speed. It sits much later in the list, so the two groups
            // cannot be bound by copying one's positions.
            InsetXPExtrusionMultP = this.InsetXPExtrusionMultP;
            InsetXPExtrusionMultPOver = this.InsetXPExtrusionMultPOver;
            InsetXPEWCoeff = this.InsetXPEWCoeff;
            InsetXPEWCoeffOver = this.InsetXPEWCoeffOver;
            InsetXPCount = this.InsetXPCount;
            InsetXPCountOver = this.InsetXPCountOver;
            InsetXPSpeed = this.InsetXPSpeed;
            InsetXPSpeedOver = this.InsetXPSpeedOver;
            // FiberDoZHopAfterCut opens the fiber-specific settings. It is copied separately from
            // the general DoZHop pair, and neither one affects the other here.
            FiberDoZHopAfterCut = this.FiberDoZHopAfterCut;
            FiberDoZHopAfterCutOver = this.FiberDoZHopAfterCutOver;
            // The enum-typed settings (FiberPrintOrder, the infill types and the rib placement)
            // follow the same rule. The base is a plain enum, and the twin is its nullable form. A
            // null twin is distinct from any enum member, including the one whose numeric value is
            // zero.
            FiberPrintOrder = this.FiberPrintOrder;
            // The parameter FiberPrintOrder has the same name as its type. C# allows this, and on
            // the left-hand side the name means the parameter.
            FiberPrintOrderOver = this.FiberPrintOrderOver;
            // The fiber speed settings form three groups (start, normal and finish), each with a
            // max, a min and a min-limit. They are copied independently, and no ordering between
            // them is checked or enforced here.
            FiberStartMaxSpeed = this.FiberStartMaxSpeed;
            // Within each speed group, the max, min and min-limit values are three int pairs in a
            // row, nine across the three groups. A caller can mix any of them up without a compile
            // error.
            FiberStartMaxSpeedOver = this.FiberStartMaxSpeedOver;
            FiberStartMinSpeed = this.FiberStartMinSpeed;
            FiberStartMinSpeedOver = this.FiberStartMinSpeedOver;
            FiberStartMinLimitSpeed = this.FiberStartMinLimitSpeed;
            FiberStartMinLimitSpeedOver = this.FiberStartMinLimitSpeedOver;
            FiberNormalMaxSpeed = this.FiberNormalMaxSpeed;
            FiberNormalMaxSpeedOver = this.FiberNormalMaxSpeedOver;
            FiberNormalMinSpeed = this.FiberNormalMinSpeed;
            FiberNormalMinSpeedOver = this.FiberNormalMinSpeedOver;
            FiberNormalMinLimitSpeed = this.FiberNormalMinLimitSpeed;
            FiberNormalMinLimitSpeedOver = this.FiberNormalMinLimitSpeedOver;
            FiberFinishMaxSpeed = this.FiberFinishMaxSpeed;
            FiberFinishMaxSpeedOver = this.FiberFinishMaxSpeedOver;
            FiberFinishMinSpeed = this.FiberFinishMinSpeed;
            FiberFinishMinSpeedOver = this.FiberFinishMinSpeedOver;
            FiberFinishMinLimitSpeed = this.FiberFinishMinLimitSpeed;
            FiberFinishMinLimitSpeedOver = this.FiberFinishMinLimitSpeedOver;
            // OverrideCorrectionSegmentSpeed, a bool, is followed by CorrectionMoveSpeed and
            // CorrectionMoveFiberFeedrate, both double pairs. The two values are copied whatever
            // the flag holds.
            OverrideCorrectionSegmentSpeed = this.OverrideCorrectionSegmentSpeed;
            OverrideCorrectionSegmentSpeedOver = this.OverrideCorrectionSegmentSpeedOver;
            CorrectionMoveSpeed = this.CorrectionMoveSpeed;
            CorrectionMoveSpeedOver = this.CorrectionMoveSpeedOver;
            CorrectionMoveFiberFeedrate = this.CorrectionMoveFiberFeedrate;
            CorrectionMoveFiberFeedrateOver = this.CorrectionMoveFiberFeedrateOver;
            // From FiberMinRadius to FiberAfterCutExtrusionMultP there are eight consecutive
            // double pairs, or ten counting the two correction values just before them. Inside
            // this run, a misplaced variable produces no compile error even with explicit types.
            FiberMinRadius = this.FiberMinRadius;
            FiberMinRadiusOver = this.FiberMinRadiusOver;
            FiberMaxArcSegmentLength = this.FiberMaxArcSegmentLength;
            FiberMaxArcSegmentLengthOver = this.FiberMaxArcSegmentLengthOver;
            FiberStartLength = this.FiberStartLength;
            FiberStartLengthOver = this.FiberStartLengthOver;
            FiberSlowLength = this.FiberSlowLength;
            FiberSlowLengthOver = this.FiberSlowLengthOver;
            FiberTensionLength = this.FiberTensionLength;
            FiberTensionLengthOver = this.FiberTensionLengthOver;
            FiberTensionFeedrate = this.FiberTensionFeedrate;
            FiberTensionFeedrateOver = this.FiberTensionFeedrateOver;
            // The release fraction is copied as stored, with no clamp to any range.
            FiberTensionReleaseFraction = this.FiberTensionReleaseFraction;
            FiberTensionReleaseFractionOver = this.FiberTensionReleaseFractionOver;
            FiberAfterCutExtrusionMultP = this.FiberAfterCutExtrusionMultP;
            FiberAfterCutExtrusionMultPOver = this.FiberAfterCutExtrusionMultPOver;
            // The settings of every fiber infill pattern after InfillFType are copied whatever
            // InfillFType holds, so all of them are always present in the output.
            GenerateFiberInfill = this.GenerateFiberInfill;
            GenerateFiberInfillOver = this.GenerateFiberInfillOver;
            // InfillFType has the type FiberInfillType, not the InfillType used by the plastic and
            // support fill types. Mixing those two up in an explicitly typed caller fails to
            // compile.
            InfillFType = this.InfillFType;
            InfillFTypeOver = this.InfillFTypeOver;
            // The rhombic, anisogrid, isogrid and tetragrid settings form twelve consecutive int
            // pairs, the longest same-typed run in the list. Only position tells a density from an
            // angle here.
            InfillFRhombicFillDensity = this.InfillFRhombicFillDensity;
            InfillFRhombicFillDensityOver = this.InfillFRhombicFillDensityOver;
            InfillFRhombicFirstRibAngle = this.InfillFRhombicFirstRibAngle;
            InfillFRhombicFirstRibAngleOver = this.InfillFRhombicFirstRibAngleOver;
            InfillFRhombicSecondRibAngle = this.InfillFRhombicSecondRibAngle;
            InfillFRhombicSecondRibAngleOver = this.InfillFRhombicSecondRibAngleOver;
            InfillFAnisogridFillDensity = this.InfillFAnisogridFillDensity;
            InfillFAnisogridFillDensityOver = this.InfillFAnisogridFillDensityOver;
            InfillFAnisogridFillAngle = this.InfillFAnisogridFillAngle;
            InfillFAnisogridFillAngleOver = this.InfillFAnisogridFillAngleOver;
            InfillFAnisogridRibsAngle = this.InfillFAnisogridRibsAngle;
            InfillFAnisogridRibsAngleOver = this.InfillFAnisogridRibsAngleOver;
            InfillFIsogridFillDensity = this.InfillFIsogridFillDensity;
            InfillFIsogridFillDensityOver = this.InfillFIsogridFillDensityOver;
            InfillFIsogridFillAngle = this.InfillFIsogridFillAngle;
            InfillFIsogridFillAngleOver = this.InfillFIsogridFillAngleOver;
            InfillFTetragridFillDensity = this.InfillFTetragridFillDensity;
            InfillFTetragridFillDensityOver = this.InfillFTetragridFillDensityOver;
            InfillFTetragridFillAngle = this.InfillFTetragridFillAngle;
            InfillFTetragridFillAngleOver = this.InfillFTetragridFillAngleOver;
            InfillFTetragridRibsAngle = this.InfillFTetragridRibsAngle;
            InfillFTetragridRibsAngleOver = this.InfillFTetragridRibsAngleOver;
            InfillFTetragridSideAngle = this.InfillFTetragridSideAngle;
            InfillFTetragridSideAngleOver = this.InfillFTetragridSideAngleOver;
            // The solid fiber infill angle list is kept as raw text and passed out unparsed. Any
            // format rules for it are applied wherever it is read.
            InfillFSolidAngleList = this.InfillFSolidAngleList;
            InfillFSolidAngleListOver = this.InfillFSolidAngleListOver;
            // InfillFAnisogridRibPlacement comes after the solid angle list, not inside the
            // anisogrid block above. Its position cannot be worked out from that block.
            InfillFAnisogridRibPlacement = this.InfillFAnisogridRibPlacement;
            InfillFAnisogridRibPlacementOver = this.InfillFAnisogridRibPlacementOver;
            // GenerateFiberPerimeters comes after the fiber infill block, not next to
            // GenerateFiberInfill. The four counts after it, from InsetFOuterCount to
            // InsetXPInnerWithFiberCount, are consecutive int pairs.
            GenerateFiberPerimeters = this.GenerateFiberPerimeters;
            GenerateFiberPerimetersOver = this.GenerateFiberPerimetersOver;
            InsetFOuterCount = this.InsetFOuterCount;
            InsetFOuterCountOver = this.InsetFOuterCountOver;
            InsetFInnerCount = this.InsetFInnerCount;
            InsetFInnerCountOver = this.InsetFInnerCountOver;
            InsetXPOuterWithFiberCount = this.InsetXPOuterWithFiberCount;
            InsetXPOuterWithFiberCountOver = this.InsetXPOuterWithFiberCountOver;
            InsetXPInnerWithFiberCount = this.InsetXPInnerWithFiberCount;
            InsetXPInnerWithFiberCountOver = this.InsetXPInnerWithFiberCountOver;
            // InsetXFEW, InsetXFExtrusionFPercent, InsetXFSpeedCoeff and MinimumPerimeterLength
            // are four double pairs in a row. The percent value is passed on unscaled.
            InsetXFEW = this.InsetXFEW;
            InsetXFEWOver = this.InsetXFEWOver;
            InsetXFExtrusionFPercent = this.InsetXFExtrusionFPercent;
            InsetXFExtrusionFPercentOver = this.InsetXFExtrusionFPercentOver;
            InsetXFSpeedCoeff = this.InsetXFSpeedCoeff;
            InsetXFSpeedCoeffOver = this.InsetXFSpeedCoeffOver;
            MinimumPerimeterLength = this.MinimumPerimeterLength;
            MinimumPerimeterLengthOver = this.MinimumPerimeterLengthOver;
            // The skirt order is flag, multiplier, distance, loops, whereas the brim puts loops
            // before distance. A caller that copies the brim pattern for the skirt swaps an int
            // and a double, which explicit types catch and var does not.
            GenerateSkirt = this.GenerateSkirt;
            GenerateSkirtOver = this.GenerateSkirtOver;
            SkirtExtrusionMultP = this.SkirtExtrusionMultP;
            SkirtExtrusionMultPOver = this.SkirtExtrusionMultPOver;
            SkirtDistance = this.SkirtDistance;
            SkirtDistanceOver = this.SkirtDistanceOver;
            SkirtLoops = this.SkirtLoops;
            SkirtLoopsOver = this.SkirtLoopsOver;
            // The solid fiber infill group has the same five double pairs, in the same order, as
            // the cellular fiber group near the top of the list.
            InfillFSolidEW = this.InfillFSolidEW;
            InfillFSolidEWOver = this.InfillFSolidEWOver;
            InfillFSolidExtrusionFPercent = this.InfillFSolidExtrusionFPercent;
            InfillFSolidExtrusionFPercentOver = this.InfillFSolidExtrusionFPercentOver;
            InfillFSolidSpeedCoeff = this.InfillFSolidSpeedCoeff;
            InfillFSolidSpeedCoeffOver = this.InfillFSolidSpeedCoeffOver;
            InfillFSolidMinSegmentLength = this.InfillFSolidMinSegmentLength;
            InfillFSolidMinSegmentLengthOver = this.InfillFSolidMinSegmentLengthOver;
            InfillFSolidExtendIntoPerimeters = this.InfillFSolidExtendIntoPerimeters;
            InfillFSolidExtendIntoPerimetersOver = this.InfillFSolidExtendIntoPerimetersOver;
            // Unlike the plastic cellular group, the solid group has no fill type or density. It
            // carries the int pair InfillPSolidBottomTopLayerCount between the coefficient and the
            // fill angle.
            InfillPSolidExtrusionMultP = this.InfillPSolidExtrusionMultP;
            InfillPSolidExtrusionMultPOver = this.InfillPSolidExtrusionMultPOver;
            InfillPSolidEWCoeff = this.InfillPSolidEWCoeff;
            InfillPSolidEWCoeffOver = this.InfillPSolidEWCoeffOver;
            InfillPSolidBottomTopLayerCount = this.InfillPSolidBottomTopLayerCount;
            InfillPSolidBottomTopLayerCountOver = this.InfillPSolidBottomTopLayerCountOver;
            InfillPSolidFillAngle = this.InfillPSolidFillAngle;
            InfillPSolidFillAngleOver = this.InfillPSolidFillAngleOver;
            InfillPSolidFillAngleStep = this.InfillPSolidFillAngleStep;
            InfillPSolidFillAngleStepOver = this.InfillPSolidFillAngleStepOver;
            // InfillPSolidDoThinLayersOnTop is a bool pair between the double angle step and the
            // int speed. The types on either side make a one-slot shift here visible to an
            // explicitly typed caller.
            InfillPSolidDoThinLayersOnTop = this.InfillPSolidDoThinLayersOnTop;
            InfillPSolidDoThinLayersOnTopOver = this.InfillPSolidDoThinLayersOnTopOver;
            InfillPSolidSpeed = this.InfillPSolidSpeed;
            InfillPSolidSpeedOver = this.InfillPSolidSpeedOver;
            // The support settings below are copied whatever GenerateSupport holds, so a profile
            // with support off still hands out every support value.
            GenerateSupport = this.GenerateSupport;
            GenerateSupportOver = this.GenerateSupportOver;
            SupportExtrusionMultP = this.SupportExtrusionMultP;
            SupportExtrusionMultPOver = this.SupportExtrusionMultPOver;
            SupportEWCoeff = this.SupportEWCoeff;
            SupportEWCoeffOver = this.SupportEWCoeffOver;
            SupportFillType = this.SupportFillType;
            SupportFillTypeOver = this.SupportFillTypeOver;
            SupportFillDensity = this.SupportFillDensity;
            SupportFillDensityOver = this.SupportFillDensityOver;
            // SupportFillAngle has the type int, while both plastic infill fill angles are double.
            SupportFillAngle = this.SupportFillAngle;
            SupportFillAngleOver = this.SupportFillAngleOver;
            SupportShellLoopsCount = this.SupportShellLoopsCount;
            SupportShellLoopsCountOver = this.SupportShellLoopsCountOver;
            SupportSpeed = this.SupportSpeed;
            SupportSpeedOver = this.SupportSpeedOver;
            // SupportAirGapTop and SupportAirGapBottom are int pairs, and SupportXYDistance and
            // SupportExpansion after them are double pairs. The air gap values are copied even
            // when SupportDoAirgaps is false.
            SupportDoAirgaps = this.SupportDoAirgaps;
            SupportDoAirgapsOver = this.SupportDoAirgapsOver;
            SupportAirGapTop = this.SupportAirGapTop;
            SupportAirGapTopOver = this.SupportAirGapTopOver;
            SupportAirGapBottom = this.SupportAirGapBottom;
            SupportAirGapBottomOver = this.SupportAirGapBottomOver;
            SupportXYDistance = this.SupportXYDistance;
            SupportXYDistanceOver = this.SupportXYDistanceOver;
            SupportExpansion = this.SupportExpansion;
            SupportExpansionOver = this.SupportExpansionOver;
            // SelfSupportDistanceCoeff sits inside the support block but is its own pair. It is
            // copied whatever GenerateSupport holds.
            SelfSupportDistanceCoeff = this.SelfSupportDistanceCoeff;
            SelfSupportDistanceCoeffOver = this.SelfSupportDistanceCoeffOver;
            // GenerateInternalSupport and GenerateWipeTower are adjacent bool pairs, so swapping
            // them in a caller binds silently.
            GenerateInternalSupport = this.GenerateInternalSupport;
            GenerateInternalSupportOver = this.GenerateInternalSupportOver;
            GenerateWipeTower = this.GenerateWipeTower;
            GenerateWipeTowerOver = this.GenerateWipeTowerOver;
            // WipeTowerPosX, WipeTowerPosY, WipeTowerWidth and WipeTowerLength are four double
            // pairs in a row, so X and Y swapped in a caller bind silently. The two loop counts
            // after them are int pairs.
            WipeTowerPosX = this.WipeTowerPosX;
            WipeTowerPosXOver = this.WipeTowerPosXOver;
            WipeTowerPosY = this.WipeTowerPosY;
            WipeTowerPosYOver = this.WipeTowerPosYOver;
            WipeTowerWidth = this.WipeTowerWidth;
            WipeTowerWidthOver = this.WipeTowerWidthOver;
            WipeTowerLength = this.WipeTowerLength;
            WipeTowerLengthOver = this.WipeTowerLengthOver;
            WipeTowerLoopsCount = this.WipeTowerLoopsCount;
            WipeTowerLoopsCountOver = this.WipeTowerLoopsCountOver;
            WipeTowerBrimLoopsCount = this.WipeTowerBrimLoopsCount;
            // This is the final pair of the parameter list. A setting appended to the profile goes
            // after it, both as a parameter and as an assignment here, to keep positions aligned.
            WipeTowerBrimLoopsCountOver = this.WipeTowerBrimLoopsCountOver;
        }
    }
}
