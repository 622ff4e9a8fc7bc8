/*
 * Converts settings mementos into settings-database records. CreateSettings is the dispatcher. It
 * checks the runtime interface of the first memento, and for fiber materials whether a plastic
 * memento comes with it, then hands off to one private builder per record type. Each builder
 * constructs the record with an identity GUID and copies memento values one by one into the
 * record's Total properties. It then calls FixChanges before returning the record as
 * IBaseSettings. CreateSlot and CreateSEM are called directly rather than through the dispatcher,
 * and build slot records and slot links from plain arguments.
 */
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.ValueGeneric;
using System;
using Aura.Models.Enums;

namespace SettingsConverter
{
    /// <summary>
    /// Stateless static factory with no fields, so its methods share nothing and can be called in
    /// any order or concurrently as far as this class is concerned.
    /// </summary>
    public static class SettingsFactory
    {
        /// <summary>
        /// Picks the builder from the runtime type of settings1; settings2 is only consulted for
        /// fiber materials, and parentGuid only for the two extruder kinds. isTemp is passed
        /// unchanged to every record constructor.
        /// </summary>
        public static SettingsDB.Settings.IBaseSettings CreateSettings(Settings.Memento.ISettingsMemento settings1,
            Settings.Memento.ISettingsMemento settings2, Guid? parentGuid, bool isTemp)
        {
            // Checks run top to bottom and the first match wins, so a memento implementing several
            // of these interfaces takes the earliest branch. For both extruder kinds parentGuid
            // must have a value, because Nullable.Value throws InvalidOperationException on null.
            if (settings1 is Settings.Memento.IExtruderPMemento ep1)
                return CreateExtruderPSettings(ep1, parentGuid.Value, isTemp);
            if (settings1 is Settings.Memento.IExtruderPFMemento epf1)
                return CreateExtruderCSettings(epf1, parentGuid.Value, isTemp);
            if (settings1 is Settings.Memento.IProfileMemento pr1)
                return CreateProfile(pr1, isTemp);
            // A fiber memento paired with a plastic memento becomes one combined composite record.
            // A fiber memento with a non-null settings2 of any other type matches neither this
            // branch nor the next one and falls through to the printer and plastic checks.
            if (settings1 is Settings.Memento.IMaterialFMemento f1 && settings2 is Settings.Memento.IMaterialPMemento p2)
                return CreateComposite(f1, p2, isTemp);
            // A fiber memento on its own still yields a CompositeSettings record, just without any
            // plastic fields copied in.
            if (settings1 is Settings.Memento.IMaterialFMemento f2 && settings2 == null)
                return CreateCompositeWithoutPlastic(f2, isTemp);
            if (settings1 is Settings.Memento.IPrinterMemento pr3)
                return CreatePrinterSettings(pr3, isTemp);
            // A plastic memento as settings1 is only reached after the fiber checks, so plastic is
            // converted alone only when settings1 is not a fiber memento.
            if (settings1 is Settings.Memento.IMaterialPMemento p4)
                return CreatePlasticSettings(p4, isTemp);
            // Any combination not matched above, including a null settings1, ends in a plain
            // Exception with no message.
            throw new Exception();
        }

        /// <summary>
        /// Builds a slot record owned by parentGuid that carries its slot type and index, for
        /// example type X at index 0 under a given printer GUID.
        /// </summary>
        public static SettingsDB.Settings.IBaseSettings CreateSlot(Guid parentGuid, SlotType slotType, int slotIndex, bool isTemp)
        {
            SlotSettings item = new SlotSettings(parentGuid, isTemp);
            item.SlotType.Total = slotType;
            // FixChanges is called after each of the two assignments rather than once at the end,
            // so the slot type is committed before the index is set.
            item.FixChanges();
            item.SlotIndex.Total = slotIndex;
            item.FixChanges();
            return item;
        }

        /// <summary>
        /// Builds the record that ties one slot to its plastic extruder, composite extruder,
        /// plastic and composite. Each of the four GUIDs is nullable and is stored exactly as
        /// passed, so a slot with no composite extruder simply gets null there.
        /// </summary>
        public static SettingsDB.Settings.IBaseSettings CreateSEM(Guid slotGuid,
            Guid? plasticExtruder, Guid? compositeExtruder, 
            Guid? plastic, Guid? composite, 
            bool isTemp)
        {
            // Unlike the other builders, the values are set through an object initializer on plain
            // properties rather than through Total members.
            SlotExtruderMaterialSetting item = new SlotExtruderMaterialSetting(slotGuid, isTemp)
            {
                ExtruderPGuid = plasticExtruder,
                ExtruderCGuid = compositeExtruder,
                PlasticGuid = plastic,
                CompositeGuid = composite
            };
            return item;
        }

        /// <summary>
        /// Builds a plastic-extruder record under the caller's parent GUID. Unlike material,
        /// profile and printer records, it takes no identity from the memento.
        /// </summary>
        private static SettingsDB.Settings.IBaseSettings CreateExtruderPSettings(Settings.Memento.IExtruderPMemento extruderP, Guid parentGuid, bool isTemp)
        {
            ExtruderPSettings item = new ExtruderPSettings(parentGuid, isTemp);
            // The display name is built, not copied: a nozzle diameter of 0.4 gives "FFF - 0.4 "
            // followed by the unit text returned by the localization provider. The number is
            // formatted by string interpolation, so its decimal separator follows the current
            // culture. It reads NozzleDiameter, while the numeric field below reads
            // TrueNozzleDiameter.
            item.Name.Total = $"FFF - {extruderP.NozzleDiameter} {GUILib.Localization.LocalizationProvider.Instance.GetString("Unit", "mm")}";
            item.OffsetX.Total = extruderP.TrueOffsetX;
            item.OffsetY.Total = extruderP.TrueOffsetY;
            item.OffsetZ.Total = extruderP.TrueOffsetZ;
            item.NozzleDiameter.Total = extruderP.TrueNozzleDiameter;
            item.HeatupSpeed.Total = extruderP.TrueHeatupSpeed;
            item.HasFan.Total = extruderP.TrueHasFan;
            item.FanIndex.Total = extruderP.TrueFanIndex;

            // Committed only after every field is set, so the record is fixed with its complete
            // state.
            item.FixChanges();

            return item;
        }

        /// <summary>
        /// Builds a composite-extruder record from an IExtruderPFMemento under the caller's parent
        /// GUID. Apart from the plastic extruder's nozzle diameter and name, it carries cut,
        /// restart and contact-radius values that the plastic extruder lacks.
        /// </summary>
        private static SettingsDB.Settings.IBaseSettings CreateExtruderCSettings(Settings.Memento.IExtruderPFMemento extruderPF, Guid parentGuid, bool isTemp)
        {
            ExtruderCSettings item = new ExtruderCSettings(parentGuid, isTemp);
            item.OffsetX.Total = extruderPF.TrueOffsetX;
            item.OffsetY.Total = extruderPF.TrueOffsetY;
            item.OffsetZ.Total = extruderPF.TrueOffsetZ;
            // NozzleCDiameter and CutCode come from the memento properties without the True
            // prefix, unlike the other fields here.
            item.NozzleCDiameter.Total = extruderPF.NozzleCDiameter;
            item.CutDistance.Total = extruderPF.TrueCutDistance;
            // Names differ between the two models: the memento's extra fiber length becomes the
            // record's fiber restart length.
            item.FiberRestartLength.Total = extruderPF.TrueExtraLengthF;
            item.HeatupSpeed.Total = extruderPF.TrueHeatupSpeed;
            item.FanIndex.Total = extruderPF.TrueFanIndex;
            item.HasFan.Total = extruderPF.TrueHasFan;
            item.CutCode.Total = extruderPF.CutCode;
            item.NozzleContactRadius.Total = extruderPF.TrueNozzleContactRadius;
            item.NozzleContactRadiusExtended.Total = extruderPF.TrueNozzleContactRadiusExtended;
            item.FixChanges();
            return item;
        }

        /// <summary>
        /// Flattens a profile memento, whose values live in about a dozen sub-mementos (layup rule,
        /// global, variable, per-inset, overhang, fiber, infill, brim, skirt, support), into one
        /// flat ProfileSettings record. Every sub-memento read here must be non-null, or the member
        /// access throws NullReferenceException.
        /// </summary>
        private static SettingsDB.Settings.IBaseSettings CreateProfile(Settings.Memento.IProfileMemento profile, bool isTemp)
        {
            // An existing memento GUID is kept so the converted profile keeps its identity.
            // Without one, a random GUID is made, so converting the same memento twice gives two
            // different records.
            ProfileSettings item = new ProfileSettings(profile.GUID ?? Guid.NewGuid(), isTemp);
            item.Name.Total = profile.Name;
            item.GenerateFiberPerimeters.Total = profile.LayupRule.TrueGenerateFiberPerimeters;
            item.GenerateFiberInfill.Total = profile.LayupRule.TrueGenerateFiberInfill;
            item.Inset0Count.Total = profile.LayupRule.TrueInset0Count;
            item.InsetXPCount.Total = profile.LayupRule.TrueInsetXPOnlyCount;
            item.InsetXPOuterWithFiberCount.Total = profile.LayupRule.TrueOuterPlasticWhenFiberCount;
            item.InsetXPInnerWithFiberCount.Total = profile.LayupRule.TrueInnerPlasticWhenFiberCount;
            item.InsetFOuterCount.Total = profile.LayupRule.TrueInsetFOuterCount;
            item.InsetFInnerCount.Total = profile.LayupRule.TrueInsetFInnerCount;
            // The plastic cellular fill density is taken from the layup rule's percent, not from
            // the cellular infill sub-memento read further down.
            item.InfillPCellularFillDensity.Total = profile.LayupRule.TrueInfillCPercent;
            // Converts between the two enum types by member name: the source value's ToString is
            // parsed as a FiberInfillType. A name missing from the target enum throws
            // ArgumentException. An undefined source value stringifies as its number, which
            // Enum.Parse accepts as that same number.
            item.InfillFType.Total = (FiberInfillType)Enum.Parse(typeof(FiberInfillType), profile.LayupRule.TrueFiberInfillType.ToString());
            item.InfillFSolidAngleList.Total = profile.LayupRule.AngleList;
            item.InfillFRhombicFirstRibAngle.Total = profile.LayupRule.TrueRombicGridFirstRibAngle;
            item.InfillFRhombicSecondRibAngle.Total = profile.LayupRule.TrueRombicGridSecondRibAngle;
            item.InfillFRhombicFillDensity.Total = profile.LayupRule.TrueRombicGridDensity;
            item.InfillFIsogridFillAngle.Total = profile.LayupRule.TrueIsogridOrientation;
            item.InfillFIsogridFillDensity.Total = profile.LayupRule.TrueIsogridDensity;
            item.InfillFAnisogridFillAngle.Total = profile.LayupRule.TrueAnisogridOrientation;
            item.InfillFAnisogridRibsAngle.Total = profile.LayupRule.TrueAnisogridAngleBetweenMainRibs;
            item.InfillFAnisogridFillDensity.Total = profile.LayupRule.TrueAnisogridDensity;

            // From here down, each block copies one sub-memento. Record names mostly mirror the
            // memento's True-prefixed names, but a few are renamed, such as
            // TrueFLExtrusionMultiplierP becoming FLExtrusionMultP.
            item.AllowGenerateFiber.Total = profile.GlobalSettingsMemento.TrueAllowGenerateFiber;
            item.MacroLayerHeight.Total = profile.GlobalSettingsMemento.TrueMacroLayerHeight;
            item.Inset0RatioToMacro.Total = profile.GlobalSettingsMemento.TrueInset0RatioToMacro;
            item.InsetXPRatioToMacro.Total = profile.GlobalSettingsMemento.TrueInsetXPRatioToMacro;
            item.InfillRatioToMacro.Total = profile.GlobalSettingsMemento.TrueInfillRatioToMacro;
            item.SupportThickRatioToMacro.Total = profile.GlobalSettingsMemento.TrueSupportThickRatioToMacro;
            item.FLEWCoeffToNormal.Total = profile.GlobalSettingsMemento.TrueFLEWCoeffToNormal;
            item.FLThickness.Total = profile.GlobalSettingsMemento.TrueFLThickness;
            item.FLSpeed.Total = profile.GlobalSettingsMemento.TrueFLSpeed;
            item.FLExtrusionMultP.Total = profile.GlobalSettingsMemento.TrueFLExtrusionMultiplierP;
            item.TrimGapRatio.Total = profile.GlobalSettingsMemento.TrueTrimGapRatio;
            item.DoZHop.Total = profile.GlobalSettingsMemento.TrueDoZHop;
            item.DoAvoidCrossingPerimeters.Total = profile.GlobalSettingsMemento.TrueDoAvoidCrossingPerimeters;
            item.AvoidCrossingInnerOffsetCoeff.Total = profile.GlobalSettingsMemento.TrueAvoidCrossingInnerOffsetCoeff;
            item.AvoidCrossingOuterOffsetCoeff.Total = profile.GlobalSettingsMemento.TrueAvoidCrossingOuterOffsetCoeff;
            item.DoRetractOnlyWhenCrossingPerimeters.Total = profile.GlobalSettingsMemento.TrueDoRetractOnlyWhenCrossingPerimeters;
            item.DoRetractOnLayerChange.Total = profile.GlobalSettingsMemento.TrueDoRetractOnLayerChange;
            item.DoCoastAtEnd.Total = profile.GlobalSettingsMemento.TrueDoCoastAtEnd;
            item.DoWipeNozzle.Total = profile.GlobalSettingsMemento.TrueDoWipeNozzle;
            item.MinLayerTimeForSlowing.Total = profile.GlobalSettingsMemento.TrueMinLayerTimeForSlowing;

            item.InfillSTopLayerCount.Total = profile.GlobalVariableSettingsMemento.TrueInfillSTopLayerCount;
            item.InfillSBottomLayerCount.Total = profile.GlobalVariableSettingsMemento.TrueInfillSBottomLayerCount;
            item.GenerateBrim.Total = profile.GlobalVariableSettingsMemento.TrueGenerateBrim;
            item.GenerateSkirt.Total = profile.GlobalVariableSettingsMemento.TrueGenerateSkirt;
            item.GenerateSupport.Total = profile.GlobalVariableSettingsMemento.TrueGenerateSupport;
            item.GenerateWipeTower.Total = profile.GlobalVariableSettingsMemento.TrueGenerateWipeTower;
            item.WipeTowerPosX.Total = profile.GlobalVariableSettingsMemento.TrueWipeTowerPosX;
            item.WipeTowerPosY.Total = profile.GlobalVariableSettingsMemento.TrueWipeTowerPosY;
            item.WipeTowerWidth.Total = profile.GlobalVariableSettingsMemento.TrueWipeTowerWidth;
            item.WipeTowerLength.Total = profile.GlobalVariableSettingsMemento.TrueWipeTowerLength;
            item.WipeTowerLoopsCount.Total = profile.GlobalVariableSettingsMemento.TrueWTLoopsCount;
            item.WipeTowerBrimLoopsCount.Total = profile.GlobalVariableSettingsMemento.TrueBrimWTLoopsCount;

            item.Inset0EWCoeff.Total = profile.Inset0PlasticSettingsMemento.TrueEWCoeff;
            item.Inset0ExtrusionMultP.Total = profile.Inset0PlasticSettingsMemento.TrueExtrusionMultiplierP;
            item.Inset0Speed.Total = profile.Inset0PlasticSettingsMemento.TrueSpeed;
            // The source properties for the two expansions are converted to double explicitly, as
            // is InfillExtensionIntoPerimeters further down.
            item.OuterContourExpansion.Total = (double)profile.Inset0PlasticSettingsMemento.TrueOuterContourExpansion;
            item.HolesExpansion.Total = (double)profile.Inset0PlasticSettingsMemento.TrueHolesExpansion;
            item.InsetXPEWCoeff.Total = profile.InsetXPlasticSettingsMemento.TrueEWCoeff;
            item.InsetXPExtrusionMultP.Total = profile.InsetXPlasticSettingsMemento.TrueExtrusionMultiplierP;
            item.InsetXPSpeed.Total = profile.InsetXPlasticSettingsMemento.TrueSpeed;

            item.GenerateOverhangInfill.Total = profile.OverhangInfillSettingsMemento.TrueGenerateOverhangInfill;
            item.OverhangInfillPExtrusionMult.Total = profile.OverhangInfillSettingsMemento.TrueInfillFlowMultiplier;
            item.OverhangInfillPSpeed.Total = profile.OverhangInfillSettingsMemento.TrueInfillPrintSpeed;
            item.OverhangInfillPFanSpeed.Total = profile.OverhangInfillSettingsMemento.TrueInfillFanSpeed;
            item.OverhangInfillPOverrideFanSpeed.Total = profile.OverhangInfillSettingsMemento.TrueNeedOverrideFanSpeed;
            item.GenerateOverhangInsets.Total = profile.OverhangInsetSettingsMemento.TrueGenerateOverhangPerimeters;
            item.OverhangInsetPFlowMultiplier.Total = profile.OverhangInsetSettingsMemento.TruePerimetersFlowMultiplier;
            item.OverhangInsetPSpeed.Total = profile.OverhangInsetSettingsMemento.TruePerimetersPrintSpeed;

            item.FiberDoZHopAfterCut.Total = profile.FiberPrintingSettingsMemento.TrueDoZHopAfterCut;
            item.FiberStartMaxSpeed.Total = profile.FiberPrintingSettingsMemento.TrueStartMaxSpeed;
            item.FiberStartMinSpeed.Total = profile.FiberPrintingSettingsMemento.TrueStartMinSpeed;
            item.FiberStartMinLimitSpeed.Total = profile.FiberPrintingSettingsMemento.TrueStartMinLimitSpeed;
            item.FiberNormalMaxSpeed.Total = profile.FiberPrintingSettingsMemento.TrueNormalMaxSpeed;
            item.FiberNormalMinSpeed.Total = profile.FiberPrintingSettingsMemento.TrueNormalMinSpeed;
            item.FiberNormalMinLimitSpeed.Total = profile.FiberPrintingSettingsMemento.TrueNormalMinLimitSpeed;
            item.FiberFinishMinSpeed.Total = profile.FiberPrintingSettingsMemento.TrueFinishMinSpeed;
            item.FiberFinishMaxSpeed.Total = profile.FiberPrintingSettingsMemento.TrueFinishMaxSpeed;
            item.FiberFinishMinLimitSpeed.Total = profile.FiberPrintingSettingsMemento.TrueFinishMinLimitSpeed;
            item.FiberMinRadius.Total = profile.FiberPrintingSettingsMemento.TrueMinRadius;
            item.FiberMaxArcSegmentLength.Total = profile.FiberPrintingSettingsMemento.TrueMaxArcSegmentLength;
            item.FiberStartLength.Total = profile.FiberPrintingSettingsMemento.TrueStartLength;
            item.FiberSlowLength.Total = profile.FiberPrintingSettingsMemento.TrueSlowLength;
            item.FiberTensionLength.Total = profile.FiberPrintingSettingsMemento.TrueTensionLength;
            item.FiberAfterCutExtrusionMultP.Total = profile.FiberPrintingSettingsMemento.TruePlasticAfterCutCoeff;
            // Same name-based enum conversion as the fiber infill type; the other Enum.Parse calls
            // in this method and in the printer builder follow the same rule.
            item.FiberPrintOrder.Total = (FiberPrintOrder)Enum.Parse(typeof(FiberPrintOrder), profile.FiberPrintingSettingsMemento.TrueFiberPrintOrder.ToString());

            item.InsetXFEW.Total = profile.InsetXFiberSettingsMemento.TrueEW;
            item.InsetXFExtrusionFPercent.Total = profile.InsetXFiberSettingsMemento.TrueExtrusionFiberRegularPercent;
            item.InsetXFSpeedCoeff.Total = profile.InsetXFiberSettingsMemento.TrueSpeedCoefficient;

            item.InfillPSolidEWCoeff.Total = profile.InfillPlasticSolidSettingsMemento.TrueEWCoeff;
            item.InfillPSolidExtrusionMultP.Total = profile.InfillPlasticSolidSettingsMemento.TrueExtrusionMultiplierP;
            item.InfillPSolidSpeed.Total = profile.InfillPlasticSolidSettingsMemento.TrueSpeed;
            item.InfillExtensionIntoPerimeters.Total = (double)profile.InfillPlasticSolidSettingsMemento.TrueExtendIntoPerimeter;
            item.InfillPSolidFillAngle.Total = profile.InfillPlasticSolidSettingsMemento.TrueStartingAngle;
            item.InfillPSolidFillAngleStep.Total = profile.InfillPlasticSolidSettingsMemento.TrueAngleStep;
            item.InfillPSolidDoThinLayersOnTop.Total = profile.InfillPlasticSolidSettingsMemento.TrueDoThinSolidOnEdges;

            item.InfillPCellularEWCoeff.Total = profile.InfillPlasticCellularSettingsMemento.TrueEWCoeff;
            item.InfillPCellularExtrusionMultP.Total = profile.InfillPlasticCellularSettingsMemento.TrueExtrusionMultiplierP;
            item.InfillPCellularSpeed.Total = profile.InfillPlasticCellularSettingsMemento.TrueSpeed;
            item.InfillPCellularFillType.Total = (InfillType)Enum.Parse(typeof(InfillType), profile.InfillPlasticCellularSettingsMemento.TrueInfillCType.ToString());
            item.InfillPCellularFillAngle.Total = profile.InfillPlasticCellularSettingsMemento.TrueStartingAngle;
            item.InfillPCellularFillAngleStep.Total = profile.InfillPlasticCellularSettingsMemento.TrueAngleStep;

            item.InfillFSolidEW.Total = profile.InfillXFiberSolidSettingsMemento.TrueEW;
            item.InfillFSolidExtrusionFPercent.Total = profile.InfillXFiberSolidSettingsMemento.TrueExtrusionFiberRegularPercent;
            item.InfillFSolidSpeedCoeff.Total = profile.InfillXFiberSolidSettingsMemento.TrueSpeedCoefficient;
            item.InfillFSolidMinSegmentLength.Total = profile.InfillXFiberSolidSettingsMemento.TrueMinSegmentLength;
            item.InfillFSolidExtendIntoPerimeters.Total = profile.InfillXFiberSolidSettingsMemento.TrueExtendIntoPerimeters;

            item.InfillFCellularEW.Total = profile.InfillXFiberCellularSettingsMemento.TrueEW;
            item.InfillFCellularExtrusionFPercent.Total = profile.InfillXFiberCellularSettingsMemento.TrueExtrusionFiberRegularPercent;
            item.InfillFCellularSpeedCoeff.Total = profile.InfillXFiberCellularSettingsMemento.TrueSpeedCoefficient;
            item.InfillFCellularMinSegmentLength.Total = profile.InfillXFiberCellularSettingsMemento.TrueMinSegmentLength;
            item.InfillFCellularExtendIntoPerimeters.Total = profile.InfillXFiberCellularSettingsMemento.TrueExtendIntoPerimeters;
            item.InfillFAnisogridRibPlacement.Total = (AnisogridRibPlacement)Enum.Parse(typeof(AnisogridRibPlacement), profile.InfillXFiberCellularSettingsMemento.TrueAnisogridRibPlacement.ToString());

            item.BrimEWCoeff.Total = profile.BrimSettingsMemento.TrueEWCoeff;
            item.BrimExtrusionMultP.Total = profile.BrimSettingsMemento.TrueExtrusionMultiplierP;
            item.BrimLoops.Total = profile.BrimSettingsMemento.TrueLoops;

            item.SkirtExtrusionMultP.Total = profile.SkirtSettingsMemento.TrueExtrusionMultiplierP;
            item.SkirtDistance.Total = profile.SkirtSettingsMemento.TrueDistance;
            item.SkirtLoops.Total = profile.SkirtSettingsMemento.TrueLoops;


            // Support values come from the sub-memento exposed as SSMemento. Air gap "ToUp" and
            // "ToBottom" map to the record's top and bottom air gaps.
            item.GenerateSupportTopInterface.Total = profile.SSMemento.TrueGenerateTopInterface;
            item.GenerateSupportBottomInterface.Total = profile.SSMemento.TrueGenerateBottomInterface;
            item.SupportTopInterfaceLayerCount.Total = profile.SSMemento.TrueTopInterfaceLayerCount;
            item.SupportBottomInterfaceLayerCount.Total = profile.SSMemento.TrueBottomInterfaceLayerCount;
            item.SupportInterfaceExtrusionMultrP.Total = profile.SSMemento.TrueInterfaceExtrusionMultiplierP;
            item.SupportExtrusionMultP.Total = profile.SSMemento.TrueExtrusionMultiplierP;
            item.GenerateInternalSupport.Total = profile.SSMemento.TrueGenerateInternalSupport;
            item.SupportShellLoopsCount.Total = profile.SSMemento.TrueShellLoopsCount;
            item.SupportInterfaceShellLoopsCount.Total = profile.SSMemento.TrueInterfaceShellLoopsCount;
            item.SupportDoAirgaps.Total = profile.SSMemento.TrueDoAirGap;
            item.SupportAirGapTop.Total = profile.SSMemento.TrueAirGapToUp;
            item.SupportAirGapBottom.Total = profile.SSMemento.TrueAirGapToBottom;
            item.SelfSupportDistanceCoeff.Total = profile.SSMemento.TrueSelfSupportDistanceCoeff;
            item.SupportEWCoeff.Total = profile.SSMemento.TrueEWCoeff;
            item.SupportInterfaceEWCoeff.Total = profile.SSMemento.TrueInterfaceEWCoeff;
            item.SupportFillDensity.Total = profile.SSMemento.TrueInfillPercent;
            item.SupportInterfaceFillDensity.Total = profile.SSMemento.TrueInterfaceInfillPercent;
            item.SupportFillAngle.Total = profile.SSMemento.TrueInfillStartingAngle;
            item.SupportXYDistance.Total = profile.SSMemento.TrueXYDistanceFromObject;
            item.SupportSpeed.Total = profile.SSMemento.TrueSpeed;
            item.SupportInterfaceSpeed.Total = profile.SSMemento.TrueInterfaceSpeed;
            // Both support fill types are converted by name into separate target enums, so a name
            // valid for one need not be valid for the other.
            item.SupportFillType.Total = (SupportInfillType)Enum.Parse(typeof(SupportInfillType), profile.SSMemento.TrueCellularType.ToString());
            item.SupportInterfaceFillType.Total = (InterfaceSupportInfillType)Enum.Parse(typeof(InterfaceSupportInfillType), profile.SSMemento.TrueInterfaceCellularType.ToString());

            item.Version.Total = profile.TrueVersion;
            // A null description is stored as an empty string. Name is copied as-is and is not
            // defaulted the same way.
            item.Description.Total = profile.Description ?? "";
            item.IsBelmetoApproved.Total = profile.TrueIsBelmetoApproved;
            // Commits the record once, after every section has been copied.
            item.FixChanges();
            return item;
        }

        /// <summary>
        /// Builds a composite record from a fiber memento alone. Only the fiber-side fields are
        /// filled; the plastic-side fields keep whatever the CompositeSettings constructor gives
        /// them, apart from the four retraction fields possibly zeroed below.
        /// </summary>
        private static SettingsDB.Settings.IBaseSettings CreateCompositeWithoutPlastic(Settings.Memento.IMaterialFMemento fiber, bool isTemp)
        {
            // Keeps the fiber GUID as the composite's identity when present. Contrast
            // CreateComposite, which derives the GUID from both materials.
            CompositeSettings item = new CompositeSettings(fiber.GUID ?? Guid.NewGuid(), isTemp);

            item.FiberName.Total = fiber.Name;
            // With no plastic, the composite name is just the fiber name, whereas the paired
            // builder appends " + " and the plastic name.
            item.Name.Total = fiber.Name;

            item.FiberType.Total = fiber.FiberType;
            item.FiberDiameter.Total = fiber.TrueFiberDiameter;
            item.ExtraSpeedF.Total = fiber.TrueExtraSpeedF;
            item.ZHopF.Total = fiber.TrueZHopF;
            item.ZHopFPauseAdhesion.Total = fiber.TrueZHopFPauseAdhesion;
            item.FinishIroningDistance.Total = fiber.TrueEndPolygonEmptyDistanceMM;
            item.LinearDensity.Total = fiber.TrueLinearDensity;
            item.CostPerSpool.Total = fiber.TrueCostPerSpool;
            item.FiberSpoolLength.Total = fiber.TrueLengthPerSpool;
            item.Description.Total = fiber.Description ?? "";
            item.Version.Total = fiber.TrueVersion;
            item.RegularFanSpeed.Total = fiber.TrueFanSpeed;
            item.IsBelmetoApproved.Total = fiber.TrueIsBelmetoApproved;

            // When the fiber memento disables plastic retraction, the two retraction lengths and
            // the two extra plastic lengths are forced to 0. When it allows retraction, these
            // fields are left untouched.
            if (!fiber.TrueDoPlasticRetract)
            {
                item.RetractionLengthOnTravel.Total = 0;
                item.RetractionLengthOnToolChange.Total = 0;
                item.ExtraLengthPOnToolChange.Total = 0;
                item.ExtraLengthP.Total = 0;
            }

            item.FixChanges();

            return item;
        }

        /// <summary>
        /// Builds one composite record from a fiber and a plastic memento. Fiber-side fields, the
        /// version, the description and the approval flag come from the fiber; filament,
        /// temperature, cooling, retraction and cost fields come from the plastic.
        /// </summary>
        private static SettingsDB.Settings.IBaseSettings CreateComposite(Settings.Memento.IMaterialFMemento fiber, Settings.Memento.IMaterialPMemento plastic, bool isTemp)
        {
            // Starts with a random GUID, which is only replaced when both materials have GUIDs. If
            // either is null, converting the same pair twice gives different composite GUIDs.
            Guid guid = Guid.NewGuid();
            if (fiber.GUID != null)
                if (plastic.GUID != null)
                {
                    // When both GUIDs exist, the composite GUID is their byte-wise XOR, so the
                    // same fiber and plastic pair always maps to the same composite. XOR is
                    // symmetric, so swapping the two inputs gives the same result, and two
                    // identical GUIDs give Guid.Empty.
                    byte[] bytes = fiber.GUID.Value.ToByteArray();
                    byte[] bytes2 = plastic.GUID.Value.ToByteArray();
                    byte[] array = new byte[16];
                    // Each of the 16 bytes is combined separately; for example, byte 0x0F from the
                    // fiber and 0xF0 from the plastic give 0xFF at that position.
                    for (int i = 0; i < 16; i++)
                    {
                        array[i] = (byte)(bytes[i] ^ bytes2[i]);
                    }
                    guid = new Guid(array);
                }

            CompositeSettings item = new CompositeSettings(guid, isTemp);

            item.FiberName.Total = fiber.Name;
            // The display name joins both names, for example fiber "Carbon" and plastic "PLA" give
            // "Carbon + PLA". FiberName and PlasticName keep the separate parts.
            item.Name.Total = fiber.Name + " + " + plastic.Name;

            item.FiberType.Total = fiber.FiberType;
            item.FiberDiameter.Total = fiber.TrueFiberDiameter;
            item.ExtraSpeedF.Total = fiber.TrueExtraSpeedF;
            item.ZHopF.Total = fiber.TrueZHopF;
            item.ZHopFPauseAdhesion.Total = fiber.TrueZHopFPauseAdhesion;
            item.FinishIroningDistance.Total = fiber.TrueEndPolygonEmptyDistanceMM;
            item.LinearDensity.Total = fiber.TrueLinearDensity;
            item.CostPerSpool.Total = fiber.TrueCostPerSpool;
            item.FiberSpoolLength.Total = fiber.TrueLengthPerSpool;
            item.Description.Total = fiber.Description ?? "";
            item.Version.Total = fiber.TrueVersion;
            // The regular fan speed comes from the fiber memento here, while the first-layer fan
            // height and speed come from the plastic memento below.
            item.RegularFanSpeed.Total = fiber.TrueFanSpeed;
            item.IsBelmetoApproved.Total = fiber.TrueIsBelmetoApproved;

            item.PlasticName.Total = plastic.Name;
            item.PlasticType.Total = plastic.PlasticType;
            item.Color.Total = plastic.Color.ToString();
            item.PlasticDiameter.Total = plastic.TrueFilamentDiameter;
            item.ExtrusionMultiplierP.Total = plastic.TrueExtrusionMultiplierP;
            item.TemperaturePrint.Total = plastic.TrueTemperaturePrint;
            item.EnablePreheat.Total = plastic.TrueEnablePreheat;
            item.TemperaturePreheat.Total = plastic.TrueTemperaturePreheat;
            item.TemperatureWait.Total = plastic.TrueTemperatureWait;
            item.BedTemperature.Total = plastic.TrueBedHeatupTemperature;
            item.FirstLayersHeight.Total = plastic.TrueFirstLayersHeightMM;
            item.TemperatureOnFLs.Total = plastic.TrueTemperatureOnFLs;
            item.BedTemperatureOnFLs.Total = plastic.TrueBedHeatupOnFLs;
            item.EnablePrintCooling.Total = plastic.TrueEnablePrintCooling;
            item.FirstLayersFanHeight.Total = plastic.TrueFirstLayersFanHeight;
            item.FirstLayersFanSpeed.Total = plastic.TrueFirstLayersFanSpeed;
            item.RetractionLengthOnTravel.Total = plastic.TrueRetractionLengthOnTravel;
            // Record and memento names differ here: retraction on changing extruder is stored as
            // retraction on tool change, and the plastic's extra speed becomes the extrusion
            // speed.
            item.RetractionLengthOnToolChange.Total = plastic.TrueRetractionLengthOnChangingExtruder;
            item.ExtrusionSpeedP.Total = plastic.TrueExtraSpeedP;
            item.ExtraLengthPOnToolChange.Total = plastic.TrueExtraLengthPOnToolChange;
            item.RetractionSpeed.Total = plastic.TrueRetractionSpeed;
            item.ExtraLengthP.Total = plastic.TrueExtraLengthP;
            item.PlasticCostPerSpool.Total = plastic.TrueCostPerSpool;
            item.PlasticDensity.Total = plastic.TrueDensity;
            item.PlasticSpoolWeight.Total = plastic.TrueSpoolWeight;

            // This check must stay after the plastic values are copied. It overwrites the four
            // retraction values just taken from the plastic with 0 when the fiber disables plastic
            // retraction; moving it earlier would let the plastic values win.
            if (!fiber.TrueDoPlasticRetract)
            {
                item.RetractionLengthOnTravel.Total = 0;
                item.RetractionLengthOnToolChange.Total = 0;
                item.ExtraLengthPOnToolChange.Total = 0;
                item.ExtraLengthP.Total = 0;
            }

            item.FixChanges();

            return item;
        }

        /// <summary>
        /// Builds a printer record, keeping the memento GUID or making a random one. It copies
        /// motion, bed, tool-change, acceleration, jerk and G-code settings.
        /// </summary>
        private static SettingsDB.Settings.IBaseSettings CreatePrinterSettings(Settings.Memento.IPrinterMemento printer, bool isTemp)
        {
            PrinterSettings item = new PrinterSettings(printer.GUID ?? Guid.NewGuid(), isTemp);
            item.Name.Total = printer.Name;
            item.TravelSpeedXY.Total = printer.TrueTravelSpeedXY;
            item.TravelSpeedZ.Total = printer.TrueTravelSpeedZ;
            // The build area maps width, length and height to X, Y and Z respectively.
            item.AreaSizeX.Total = printer.TrueWidth;
            item.AreaSizeY.Total = printer.TrueLength;
            item.AreaSizeZ.Total = printer.TrueHeight;
            item.HomeXPosition.Total = printer.TrueHomeXPosition;
            item.HomeYPosition.Total = printer.TrueHomeYPosition;
            item.HomeZPosition.Total = printer.TrueHomeZPosition;
            item.HasHeatedTable.Total = printer.TrueHasHeatedTable;
            item.TableHeatupSpeed.Total = printer.TrueTableHeatupSpeed;
            item.AdditionalRetract.Total = printer.TrueAdditionalRetractMM;
            item.DoUnretractBeforeToolChange.Total = printer.TrueDoUnretractBeforeToolChange;
            // The memento's "on change extruder up" distance becomes the Z lift on tool change,
            // and the "others" acceleration and jerk become the regular ones.
            item.ZLiftOnToolchange.Total = printer.TrueOnChangeExtruderUpMM;
            item.UseAccelerations.Total = printer.TrueUseAccelerations;
            item.Inset0Acceleration.Total = printer.TrueInset0Acceleration;
            item.RegularAcceleration.Total = printer.TrueOthersAcceleration;
            item.UseJerks.Total = printer.TrueUseJerks;
            item.Inset0Jerk.Total = printer.TrueInset0Jerk;
            item.RegularJerk.Total = printer.TrueOthersJerk;
            // Kinematics type is converted by enum member name, with the same ArgumentException
            // behaviour as the profile enums.
            item.KinematicsType.Total = (KinematicsType)Enum.Parse(typeof(KinematicsType), printer.TrueKinematicsType.ToString());
            item.BlocksBufferSize.Total = printer.TrueBlocksBufferSize;

            item.DefaultAccelerationRetract.Total = printer.TrueDefaultAccelerationRetract;
            item.DefaultAccelerationX.Total = printer.TrueDefaultAccelerationX;
            item.DefaultAccelerationY.Total = printer.TrueDefaultAccelerationY;
            item.DefaultAccelerationZ.Total = printer.TrueDefaultAccelerationZ;
            item.DefaultAccelerationE.Total = printer.TrueDefaultAccelerationE;
            item.DefaultJerkX.Total = printer.TrueDefaultJerkX;
            item.DefaultJerkY.Total = printer.TrueDefaultJerkY;
            item.DefaultJerkZ.Total = printer.TrueDefaultJerkZ;
            item.DefaultJerkE.Total = printer.TrueDefaultJerkE;


            // Null start and end G-code, and a null description, are stored as empty strings, so
            // consumers of the record see text rather than null for these fields.
            item.StartGCode.Total = printer.StartGCode ?? "";
            item.EndGCode.Total = printer.EndGCode ?? "";
            item.Version.Total = printer.TrueVersion;
            item.Description.Total = printer.Description ?? "";
            item.IsBelmetoApproved.Total = printer.TrueIsBelmetoApproved;
            item.FixChanges();
            return item;
        }

        /// <summary>
        /// Builds a standalone plastic record, keeping the memento GUID or making a random one. It
        /// carries more plastic fields than CreateComposite copies, such as minimum retract travel,
        /// coasting, wiping, Z-hop, maximum fan speed and spool data under their own names.
        /// </summary>
        private static SettingsDB.Settings.IBaseSettings CreatePlasticSettings(Settings.Memento.IMaterialPMemento plastic, bool isTemp)
        {
            PlasticSettings item = new PlasticSettings(plastic.GUID ?? Guid.NewGuid(), isTemp);

            item.Name.Total = plastic.Name;
            item.PlasticType.Total = plastic.PlasticType;
            // The color is stored as the string returned by the memento color's ToString, exactly
            // as in the composite builder.
            item.Color.Total = plastic.Color.ToString();
            item.FilamentDiameter.Total = plastic.TrueFilamentDiameter;
            item.ExtrusionMultiplierP.Total = plastic.TrueExtrusionMultiplierP;
            item.TemperaturePrint.Total = plastic.TrueTemperaturePrint;
            item.TemperatureOnFLs.Total = plastic.TrueTemperatureOnFLs;
            item.TemperatureWait.Total = plastic.TrueTemperatureWait;
            item.EnablePreheat.Total = plastic.TrueEnablePreheat;
            item.TemperaturePreheat.Total = plastic.TrueTemperaturePreheat;
            item.BedTemperature.Total = plastic.TrueBedHeatupTemperature;
            item.BedTemperatureOnFLs.Total = plastic.TrueBedHeatupOnFLs;
            item.FirstLayersHeight.Total = plastic.TrueFirstLayersHeightMM;
            
            item.RetractionSpeed.Total = plastic.TrueRetractionSpeed;
            item.RetractionLengthOnTravel.Total = plastic.TrueRetractionLengthOnTravel;
            item.RetractionLengthOnToolChange.Total = plastic.TrueRetractionLengthOnChangingExtruder;
            item.RetractMinimumTravelNoCrossing.Total = plastic.TrueRetractMinimumTravelNoCrossing;
            item.RetractMinimumTravelOnCrossing.Total = plastic.TrueRetractMinimumTravelOnCrossing;
            item.CoastAtEndLength.Total = plastic.TrueCoastAtEndLength;
            item.WipeNozzleLength.Total = plastic.TrueWipeNozzleLength;
            item.ExtrusionSpeedP.Total = plastic.TrueExtraSpeedP;
            item.ExtraLengthP.Total = plastic.TrueExtraLengthP;
            item.ExtraLengthPOnToolChange.Total = plastic.TrueExtraLengthPOnToolChange;
            item.ZhopP.Total = plastic.TrueZhopP;

            item.EnablePrintCooling.Total = plastic.TrueEnablePrintCooling;
            item.FirstLayersFanHeight.Total = plastic.TrueFirstLayersFanHeight;
            item.FirstLayersFanSpeed.Total = plastic.TrueFirstLayersFanSpeed;
            item.RegularFanSpeed.Total = plastic.TrueRegularFanSpeed;
            item.MaximumFanSpeed.Total = plastic.TrueMaximumFanSpeed;
            // Names differ here: the memento's minimum layer time for cooling is stored as the
            // layer time for maximum cooling.
            item.LayerTimeForMaxCooling.Total = plastic.TrueMinLayerTimeForCooling;

            item.Density.Total = plastic.TrueDensity;
            item.CostPerSpool.Total = plastic.TrueCostPerSpool;
            item.SpoolWeight.Total = plastic.TrueSpoolWeight;

            item.Description.Total = plastic.Description ?? "";
            item.Version.Total = plastic.TrueVersion;
            item.IsBelmetoApproved.Total = plastic.TrueIsBelmetoApproved;

            // Committed once, after all fields, including the empty-string default for the
            // description, have been assigned.
            item.FixChanges();
            return item;
        }
    }
}
