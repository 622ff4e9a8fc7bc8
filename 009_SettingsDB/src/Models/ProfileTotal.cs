/*
 * Holds the resolved value of each print-profile setting as a flat property and builds it in one
 * of three ways. From a ProfileSettings object it uses reflection to copy each settable property
 * of the same name, reading IValue wrappers through their Total property. From another
 * ProfileTotal it copies every settable property and then overlays a MaskRule or LayupRule, whose
 * enabled fields replace the copied values. Each of these constructors ends with
 * UpdateProfileSettings, which turns both fiber-generation flags off when AllowGenerateFiber is
 * false. Computed integer properties scale stored doubles by 1000, and GetTrueAngles parses the
 * slash-separated solid fiber angle list.
 */
using System;
using Aura.Models.Enums;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.ValueGeneric;

namespace SettingsDB.Models
{
    /// <summary>
    /// Subclasses fill the data only through the protected constructors and helpers. Almost every
    /// setter is protected, so after construction only the three public Generate toggles near the
    /// end can be changed from outside the hierarchy.
    /// </summary>
    public abstract class ProfileTotal
    {
        /// <summary>
        /// SetProfile fills, and SetProfileTotal copies, each property below that has a setter of
        /// any access. ProfileSettings therefore needs a property with each of these names, or
        /// SetProfile throws.
        /// </summary>
        public virtual bool GenerateBrim { get; protected set; }
        public bool GenerateBrimInHoles { get; protected set; }
        public virtual double BrimEWCoeff { get; protected set; }
        public virtual double BrimExtrusionMultP { get; protected set; }
        public virtual int BrimLoops { get; protected set; }
        public double BrimDistanceToPart { get; protected set; }
        public virtual double InfillFCellularEW { get; protected set; }
        public virtual double InfillFCellularExtrusionFPercent { get; protected set; }
        public virtual double InfillFCellularSpeedCoeff { get; protected set; }
        public virtual double InfillFCellularMinSegmentLength { get; protected set; }
        /// <summary>
        /// Computed, not stored: the double times 1000, truncated toward zero by the cast, so 0.25
        /// gives 250 and 0.0004 gives 0. It has no setter, so both reflection copies skip it, and
        /// it always follows the copied stored value.
        /// </summary>
        public virtual int InfillFCellularMinSegmentLengthUM => (int) (InfillFCellularMinSegmentLength * 1000);
        public virtual double InfillFCellularExtendIntoPerimeters { get; protected set; }
        /// <summary>
        /// Same scaling as the property above: 0.4 becomes 400.
        /// </summary>
        public virtual int InfillFCellularExtendIntoPerimetersUM => (int) (InfillFCellularExtendIntoPerimeters * 1000);
        public virtual double InfillPCellularExtrusionMultP { get; protected set; }
        public virtual double InfillPCellularEWCoeff { get; protected set; }
        public virtual InfillType InfillPCellularFillType { get; protected set; }
        public virtual int InfillPCellularFillDensity { get; protected set; }
        public virtual double InfillPCellularFillAngle { get; protected set; }
        public virtual double InfillPCellularFillAngleStep { get; protected set; }
        public virtual int InfillPCellularSpeed { get; protected set; }
        public virtual double Inset0ExtrusionMultP { get; protected set; }
        public virtual double Inset0EWCoeff { get; protected set; }
        public virtual int Inset0Count { get; protected set; }
        public virtual int Inset0Speed { get; protected set; }
        public virtual double OuterContourExpansion { get; protected set; }
        public virtual double HolesExpansion { get; protected set; }
        public virtual double FLExtrusionMultP { get; protected set; }
        public virtual double FLEWCoeffToNormal { get; protected set; }
        public virtual double FLThickness { get; protected set; }
        /// <summary>
        /// Scaled from FLThickness the same way, so 0.2 becomes 200 and any fraction below one unit
        /// is dropped.
        /// </summary>
        public virtual int FLThicknessUM => (int) (FLThickness * 1000);
        public virtual int FLSpeed { get; protected set; }
        public virtual bool GenerateSupportTopInterface { get; protected set; }
        public virtual bool GenerateSupportBottomInterface { get; protected set; }
        public virtual int SupportTopInterfaceLayerCount { get; protected set; }
        public virtual int SupportBottomInterfaceLayerCount { get; protected set; }
        public virtual double SupportInterfaceExtrusionMultrP { get; protected set; }
        public virtual int SupportInterfaceShellLoopsCount { get; protected set; }
        public virtual double SupportInterfaceEWCoeff { get; protected set; }
        public virtual int SupportInterfaceFillDensity { get; protected set; }
        public virtual int SupportInterfaceSpeed { get; protected set; }
        public virtual InterfaceSupportInfillType SupportInterfaceFillType { get; protected set; }
        public virtual double MacroLayerHeight { get; protected set; }
        /// <summary>
        /// Scaled from MacroLayerHeight: 1.5 gives 1500.
        /// </summary>
        public virtual int MacroLayerHeightUM => (int) (MacroLayerHeight * 1000);
        public virtual int Inset0RatioToMacro { get; protected set; }
        public virtual int InsetXPRatioToMacro { get; protected set; }
        public virtual int InfillRatioToMacro { get; protected set; }
        public virtual int SupportThickRatioToMacro { get; protected set; }
        public virtual bool DoZHop { get; protected set; }
        public virtual bool DoAvoidCrossingPerimeters { get; protected set; }
        public virtual double AvoidCrossingInnerOffsetCoeff { get; protected set; }
        public virtual double AvoidCrossingOuterOffsetCoeff { get; protected set; }
        public virtual bool DoRetractOnlyWhenCrossingPerimeters { get; protected set; }
        public virtual bool DoRetractOnLayerChange { get; protected set; }
        public virtual bool DoCoastAtEnd { get; protected set; }
        public virtual bool DoWipeNozzle { get; protected set; }
        public virtual double InfillExtensionIntoPerimeters { get; protected set; }
        /// <summary>
        /// Reads InfillExtensionIntoPerimeters despite the different name; 0.2 gives 200.
        /// </summary>
        public virtual int InfillExtendIntoPerimeterUM => (int) (InfillExtensionIntoPerimeters * 1000);
        public virtual int MinLayerTimeForSlowing { get; protected set; }
        public virtual double TrimGapRatio { get; protected set; }
        public virtual string StartGCode { get; protected set; }
        public virtual string EndGCode { get; protected set; }
        public virtual bool GenerateOverhangInsets { get; protected set; }
        public virtual double OverhangInsetPFlowMultiplier { get; protected set; }
        public virtual int OverhangInsetPSpeed { get; protected set; }
        public virtual int OverhangInfillTemperatureShift { get; protected set; }
        public virtual bool GenerateOverhangInfill { get; protected set; }
        public virtual double OverhangInfillPExtrusionMult { get; protected set; }
        public virtual int OverhangInfillPSpeed { get; protected set; }
        public virtual int OverhangInfillPFanSpeed { get; protected set; }
        public virtual bool OverhangInfillPOverrideFanSpeed { get; protected set; }
        public virtual double InsetXPExtrusionMultP { get; protected set; }
        public virtual double InsetXPEWCoeff { get; protected set; }
        public virtual int InsetXPCount { get; protected set; }
        public virtual int InsetXPSpeed { get; protected set; }
        public virtual bool AllowGenerateFiber { get; protected set; }
        public virtual bool FiberDoZHopAfterCut { get; protected set; }
        public virtual FiberPrintOrder FiberPrintOrder { get; protected set; }
        public virtual int FiberStartMaxSpeed { get; protected set; }
        public virtual int FiberStartMinSpeed { get; protected set; }
        public virtual int FiberStartMinLimitSpeed { get; protected set; }
        public virtual int FiberNormalMaxSpeed { get; protected set; }
        public virtual int FiberNormalMinSpeed { get; protected set; }
        public virtual int FiberNormalMinLimitSpeed { get; protected set; }
        public virtual int FiberFinishMaxSpeed { get; protected set; }
        public virtual int FiberFinishMinSpeed { get; protected set; }
        public virtual int FiberFinishMinLimitSpeed { get; protected set; }
        public virtual bool OverrideCorrectionSegmentSpeed { get; protected set; }
        public virtual double CorrectionMoveSpeed { get; protected set; }
        public virtual double CorrectionMoveFiberFeedrate { get; protected set; }
        public virtual double FiberMinRadius { get; protected set; }
        public virtual double FiberMaxArcSegmentLength { get; protected set; }
        public virtual double FiberStartLength { get; protected set; }
        public virtual double FiberSlowLength { get; protected set; }
        public virtual double FiberTensionLength { get; protected set; }
        public virtual double FiberTensionFFeedrate { get; protected set; }
        public virtual double FiberTensionReleaseFraction { get; protected set; }
        public virtual double FiberAfterCutExtrusionMultP { get; protected set; }
        public virtual bool GenerateFiberInfill { get; protected set; }
        public virtual FiberInfillType InfillFType { get; protected set; }
        public virtual int InfillFRhombicFillDensity { get; protected set; }
        public virtual int InfillFRhombicFirstRibAngle { get; protected set; }
        public virtual int InfillFRhombicSecondRibAngle { get; protected set; }
        public virtual int InfillFAnisogridFillDensity { get; protected set; }
        public virtual int InfillFAnisogridFillAngle { get; protected set; }
        public virtual int InfillFAnisogridRibsAngle { get; protected set; }
        public virtual int InfillFIsogridFillDensity { get; protected set; }
        public virtual int InfillFIsogridFillAngle { get; protected set; }
        /// <summary>
        /// Parsed by GetTrueAngles, for example "0/45/-45/90". A mask or layup rule replaces it
        /// only when that rule selects SOLID fiber infill.
        /// </summary>
        public virtual string InfillFSolidAngleList { get; protected set; }
        public virtual AnisogridRibPlacement InfillFAnisogridRibPlacement { get; protected set; }
        public virtual int InfillFTetragridFillDensity { get; protected set; }
        public virtual int InfillFTetragridFillAngle { get; protected set; }
        public virtual int InfillFTetragridRibsAngle { get; protected set; }
        public virtual int InfillFTetragridSideAngle { get; protected set; }
        public virtual bool GenerateFiberPerimeters { get; protected set; }
        /// <summary>
        /// The four fiber inset counts from here down are overlaid only when the rule's
        /// GenerateFiberPerimeters.Total is true. InsetXPCount is overlaid only when it is false.
        /// </summary>
        public virtual int InsetFOuterCount { get; protected set; }
        public virtual int InsetFInnerCount { get; protected set; }
        public virtual int InsetXPOuterWithFiberCount { get; protected set; }
        public virtual int InsetXPInnerWithFiberCount { get; protected set; }
        public virtual double InsetXFEW { get; protected set; }
        public virtual double InsetXFExtrusionFPercent { get; protected set; }
        public virtual double InsetXFSpeedCoeff { get; protected set; }
        public virtual double MinimumPerimeterLength { get; protected set; }
        public virtual bool GenerateSkirt { get; protected set; }
        public virtual double SkirtExtrusionMultP { get; protected set; }
        public virtual double SkirtDistance { get; protected set; }
        /// <summary>
        /// Scaled from SkirtDistance: 0.25 gives 250.
        /// </summary>
        public virtual int SkirtDistanceUM => (int) (SkirtDistance * 1000);
        public virtual int SkirtLoops { get; protected set; }
        public virtual double InfillFSolidEW { get; protected set; }
        public virtual double InfillFSolidExtrusionFPercent { get; protected set; }
        public virtual double InfillFSolidSpeedCoeff { get; protected set; }
        public virtual double InfillFSolidMinSegmentLength { get; protected set; }
        /// <summary>
        /// Same scaling as the cellular counterpart: 0.4 gives 400.
        /// </summary>
        public virtual int InfillFSolidMinSegmentLengthUM => (int) (InfillFSolidMinSegmentLength * 1000);
        public virtual double InfillFSolidExtendIntoPerimeters { get; protected set; }
        /// <summary>
        /// Truncates like the other scaled values, so a negative 0.0005 gives 0.
        /// </summary>
        public virtual int InfillFSolidExtendIntoPerimetersUM => (int) (InfillFSolidExtendIntoPerimeters * 1000);
        public virtual double InfillPSolidExtrusionMultP { get; protected set; }
        public virtual double InfillPSolidEWCoeff { get; protected set; }
        public virtual int InfillSTopLayerCount { get; protected set; }
        public virtual int InfillSBottomLayerCount { get; protected set; }
        public virtual double InfillPSolidFillAngle { get; protected set; }
        public virtual double InfillPSolidFillAngleStep { get; protected set; }
        public virtual bool InfillPSolidDoThinLayersOnTop { get; protected set; }
        public virtual int InfillPSolidSpeed { get; protected set; }
        public virtual bool GenerateSupport { get; protected set; }
        public virtual double SupportExtrusionMultP { get; protected set; }
        public virtual double SupportEWCoeff { get; protected set; }
        public virtual SupportInfillType SupportFillType { get; protected set; }
        public virtual TreeSupportStyle CurrentTreeSupportStyle { get; protected set; }
        public virtual int TreeSupportThresholdAngle { get; protected set; }
        public virtual double TreeSupportBranchDistance { get; protected set; }
        public virtual double TreeSupportBranchDiameter { get; protected set; }
        public virtual double TreeSupportBranchAngle { get; protected set; }
        public virtual double TreeSupportBranchDiameterAngle { get; protected set; }
        public virtual int SupportFillDensity { get; protected set; }
        public virtual int SupportFillAngle { get; protected set; }
        public virtual int SupportShellLoopsCount { get; protected set; }
        public virtual int SupportSpeed { get; protected set; }
        public virtual bool SupportDoAirgaps { get; protected set; }
        public virtual int SupportAirGapTop { get; protected set; }
        public virtual int SupportAirGapBottom { get; protected set; }
        public virtual double SupportXYDistance { get; protected set; }
        public virtual double SupportExpansion { get; protected set; }
        public virtual double SelfSupportDistanceCoeff { get; protected set; }
        public virtual bool GenerateInternalSupport { get; protected set; }
        /// <summary>
        /// Unlike the rest, these three have public setters and start as true, so a profile built
        /// with the parameterless constructor has them on. SetProfile and SetProfileTotal still
        /// overwrite them with the source values.
        /// </summary>
        public virtual bool Inset0Generate { get; set; } = true;
        public virtual bool InsetXPGenerate { get; set; } = true;
        public virtual bool InfillGenerate { get; set; } = true;
        public virtual bool GenerateWipeTower { get; protected set; }
        public virtual double WipeTowerPosX { get; protected set; }
        public virtual double WipeTowerPosY { get; protected set; }
        public virtual double WipeTowerWidth { get; protected set; }
        public virtual double WipeTowerLength { get; protected set; }
        public virtual int WipeTowerLoopsCount { get; protected set; }
        public virtual int WipeTowerBrimLoopsCount { get; protected set; }
        
        /// <summary>
        /// Turns InfillFSolidAngleList into integers. A null or empty list counts as success and
        /// yields an empty list. Any unparsable segment makes CheckAngles fail, and the result
        /// falls back to a single 0, so "0/45/x" gives [0] rather than [0, 45].
        /// </summary>
        [ExcludeFromCodeCoverage]
        public List<int> GetTrueAngles()
        {
            // No culture is passed, so parsing uses the invariant culture.
            var converter = CheckAngles(InfillFSolidAngleList);
            return converter.Success 
                ? converter.List 
                : new List<int> {0};
        }

        /// <summary>
        /// Проверка строки с углами.
        /// </summary>
        /// <param name="angleStr">Строка с углами.</param>
        /// <param name="cultureInfo">Культура перевода.</param>
        /// <returns>Корректность перевода и лист с углами заполнения.</returns>
        public static (bool Success, List<int> List) CheckAngles(string angleStr, 
            CultureInfo cultureInfo = null)
        {
            // The invariant culture uses a dot as the decimal separator. A caller passing a
            // culture whose separator is a comma must write "22,5" instead.
            var ci = cultureInfo ?? CultureInfo.InvariantCulture;
            var resultList = new List<int>();
            // Null or empty input counts as valid, not as a failure. Whitespace-only input is not
            // empty, so it goes on to parsing and fails there.
            if (angleStr == null || !angleStr.Any()) return (true, resultList);
            // Split keeps empty segments, so "0//90" or a trailing slash produces an empty segment
            // that fails to parse and rejects the whole string.
            var angles = angleStr.Split('/');
            foreach (var angle in angles)
            {
                // The styles allow only a sign and a decimal point: no surrounding spaces,
                // thousands separators or exponent, so " 45" and "1e2" fail. Integer parsing
                // accepts a decimal point only when the fraction is zero, so "45.0" gives 45 here,
                // while "22.5" falls through to the double branch.
                if (int.TryParse(angle,
                    NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, ci, out var n))
                {
                    resultList.Add(n);
                }
                else if (double.TryParse(angle,
                    NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, ci, out var d))
                {
                    // Math.Round rounds half to even by default, so 22.5 becomes 22, 23.5 becomes
                    // 24 and 22.6 becomes 23.
                    resultList.Add((int)Math.Round(d));
                }
                else
                {
                    // One bad segment discards everything parsed so far. The list is null together
                    // with false, so callers must check Success before using List, as
                    // GetTrueAngles does.
                    return (false, null);
                }
            }
            // Order and duplicates are kept as given: "0/0/90" yields [0, 0, 90].
            return (true, resultList);
        }

        /// <summary>
        /// Leaves each property at its default of false, 0 or null, except the three Generate
        /// toggles that start as true. It does not run the fiber check.
        /// </summary>
        protected ProfileTotal()
        {
        }
        
        /// <summary>
        /// The reflection copy must run before UpdateProfileSettings. That way a profile whose
        /// settings disallow fiber never keeps either fiber flag on.
        /// </summary>
        protected ProfileTotal(ProfileSettings profile)
        {
            SetProfile(profile);
            UpdateProfileSettings();
        }
        
        /// <summary>
        /// First makes a complete copy of the source profile, then lays the mask over that copy.
        /// </summary>
        protected ProfileTotal(ProfileTotal profile, MaskRule mask)
        {
            SetProfileTotal(profile);
            // FULL_MASK applies the internal overrides plus Inset0Count and the top and bottom
            // solid layer counts. INTERNAL_MASK applies only the internal overrides. Any other
            // mask type leaves the copy as it was, apart from the fiber check below.
            switch (mask.MaskType.Total)
            {

                case MaskType.FULL_MASK:
                    SetFullMask(mask);
                    break;
                default:
                    if(mask.MaskType.Total == MaskType.INTERNAL_MASK)
                        SetInternalMask(mask);
                    break;
            }
            
            // Runs last, so no copied value or override leaves a fiber flag on while
            // AllowGenerateFiber is false.
            UpdateProfileSettings();
        }

        /// <summary>
        /// Same copy-then-overlay sequence as the mask constructor, with a LayupRule as the
        /// overlay.
        /// </summary>
        protected ProfileTotal(ProfileTotal profile, LayupRule layupRule)
        {
            SetProfileTotal(profile);
            SetLayupRule(layupRule);
            UpdateProfileSettings();
        }
        
        /// <summary>
        /// Forces fiber infill and fiber perimeters both off whenever fiber generation is not
        /// allowed. When it is allowed, the flags are left as they are, so this step never turns
        /// anything on.
        /// </summary>
        protected void UpdateProfileSettings()
        {
            if (!AllowGenerateFiber)
            {
                GenerateFiberInfill = false;
                GenerateFiberPerimeters = false;
            }
        }
        /// <summary>
        /// Overwrites a property only when the matching rule field IsEnabled, so disabled fields
        /// keep the copied value. The rule's own GenerateFiberPerimeters.Total and
        /// GenerateFiberInfill.Total decide which group of fields is considered, not the resulting
        /// profile flags. They are read whether or not those fields are enabled and whether or not
        /// fiber is allowed.
        /// </summary>
        protected void SetLayupRule(LayupRule layupRule)
        {
            // A layup rule sets Inset0Count regardless of the fiber settings. Internal masks never
            // set it; full masks do.
            if (layupRule.Inset0Count.IsEnabled)
            {
                Inset0Count = layupRule.Inset0Count.Total;
            }

            // The fiber flags are written only when the profile allows fiber. Otherwise the rule's
            // values are ignored here, and UpdateProfileSettings later keeps both flags off.
            if (AllowGenerateFiber)
            {
                if (layupRule.GenerateFiberPerimeters.IsEnabled)
                {
                    GenerateFiberPerimeters = (bool)layupRule.GenerateFiberPerimeters.Total;
                }
            }

            if (AllowGenerateFiber)
            {
                if (layupRule.GenerateFiberInfill.IsEnabled)
                {
                    GenerateFiberInfill = (bool)layupRule.GenerateFiberInfill.Total;
                }
            }

            // Example: a rule whose GenerateFiberPerimeters.Total is true but not enabled keeps
            // the copied GenerateFiberPerimeters. It still applies its enabled fiber inset counts
            // below and skips InsetXPCount.
            if (!layupRule.GenerateFiberPerimeters.Total)
            {
                if (layupRule.InsetXPCount.IsEnabled)
                {
                    InsetXPCount = layupRule.InsetXPCount.Total;
                }
            }

            // The four fiber-perimeter counts share this gate, and each still needs its own
            // IsEnabled.
            if (layupRule.GenerateFiberPerimeters.Total)
            {
                if (layupRule.InsetFOuterCount.IsEnabled)
                {
                    InsetFOuterCount = layupRule.InsetFOuterCount.Total;
                }
            }

            if (layupRule.GenerateFiberPerimeters.Total)
            {
                if (layupRule.InsetFInnerCount.IsEnabled)
                {
                    InsetFInnerCount = layupRule.InsetFInnerCount.Total;
                }
            }

            if (layupRule.GenerateFiberPerimeters.Total)
            {
                if (layupRule.InsetXPOuterWithFiberCount.IsEnabled)
                {
                    InsetXPOuterWithFiberCount = layupRule.InsetXPOuterWithFiberCount.Total;
                }
            }

            if (layupRule.GenerateFiberPerimeters.Total)
            {
                if (layupRule.InsetXPInnerWithFiberCount.IsEnabled)
                {
                    InsetXPInnerWithFiberCount = layupRule.InsetXPInnerWithFiberCount.Total;
                }
            }

            // Plastic cellular infill fields apply only when the rule does not ask for fiber
            // infill. For one rule, they and the fiber infill fields below never both apply.
            if (!layupRule.GenerateFiberInfill.Total)
            {
                if (layupRule.InfillPCellularFillType.IsEnabled)
                {
                    InfillPCellularFillType = layupRule.InfillPCellularFillType.Total;
                }
            }

            if (!layupRule.GenerateFiberInfill.Total)
            {
                if (layupRule.InfillPCellularFillAngle.IsEnabled)
                {
                    InfillPCellularFillAngle = layupRule.InfillPCellularFillAngle.Total;
                }
            }

            if (!layupRule.GenerateFiberInfill.Total)
            {
                if (layupRule.InfillPCellularFillAngleStep.IsEnabled)
                {
                    InfillPCellularFillAngleStep = layupRule.InfillPCellularFillAngleStep.Total;
                }
            }

            if (!layupRule.GenerateFiberInfill.Total)
            {
                if (layupRule.InfillPCellularFillDensity.IsEnabled)
                {
                    InfillPCellularFillDensity = layupRule.InfillPCellularFillDensity.Total;
                }
            }

            // When the rule has no fiber infill, this returns and nothing further applies,
            // including InfillFType.
            if (!layupRule.GenerateFiberInfill.Total) return;
            if (layupRule.InfillFType.IsEnabled)
            {
                InfillFType = layupRule.InfillFType.Total;
            }

            // Each fiber infill family's fields are taken only when the rule's own
            // InfillFType.Total selects that family, even if that type is not enabled. SOLID is the
            // case that carries the solid angle list.
            if (layupRule.InfillFType.Total == FiberInfillType.SOLID)
            {
                if (layupRule.InfillFSolidAngleList.IsEnabled)
                {
                    InfillFSolidAngleList = layupRule.InfillFSolidAngleList.Total;
                }
            }

            // Rhombic family: density and the first and second rib angles, each applied on its own
            // IsEnabled.
            if (layupRule.InfillFType.Total == FiberInfillType.CELLULAR_RHOMBIC)
            {
                if (layupRule.InfillFRhombicFillDensity.IsEnabled)
                {
                    InfillFRhombicFillDensity = layupRule.InfillFRhombicFillDensity.Total;
                }
            }

            if (layupRule.InfillFType.Total == FiberInfillType.CELLULAR_RHOMBIC)
            {
                if (layupRule.InfillFRhombicFirstRibAngle.IsEnabled)
                {
                    InfillFRhombicFirstRibAngle = layupRule.InfillFRhombicFirstRibAngle.Total;
                }
            }

            if (layupRule.InfillFType.Total == FiberInfillType.CELLULAR_RHOMBIC)
            {
                if (layupRule.InfillFRhombicSecondRibAngle.IsEnabled)
                {
                    InfillFRhombicSecondRibAngle = layupRule.InfillFRhombicSecondRibAngle.Total;
                }
            }

            // Isogrid family: density and fill angle.
            if (layupRule.InfillFType.Total == FiberInfillType.CELLULAR_ISOGRID)
            {
                if (layupRule.InfillFIsogridFillDensity.IsEnabled)
                {
                    InfillFIsogridFillDensity = layupRule.InfillFIsogridFillDensity.Total;
                }
            }

            if (layupRule.InfillFType.Total == FiberInfillType.CELLULAR_ISOGRID)
            {
                if (layupRule.InfillFIsogridFillAngle.IsEnabled)
                {
                    InfillFIsogridFillAngle = layupRule.InfillFIsogridFillAngle.Total;
                }
            }

            // Anisogrid family: density, fill angle and, after the final check, the ribs angle.
            // InfillFAnisogridRibPlacement keeps the copied value.
            if (layupRule.InfillFType.Total == FiberInfillType.CELLULAR_ANISOGRID)
            {
                if (layupRule.InfillFAnisogridFillDensity.IsEnabled)
                {
                    InfillFAnisogridFillDensity = layupRule.InfillFAnisogridFillDensity.Total;
                }
            }

            if (layupRule.InfillFType.Total == FiberInfillType.CELLULAR_ANISOGRID)
            {
                if (layupRule.InfillFAnisogridFillAngle.IsEnabled)
                {
                    InfillFAnisogridFillAngle = layupRule.InfillFAnisogridFillAngle.Total;
                }
            }

            // This return acts as the last family check, and nothing follows it.
            if (layupRule.InfillFType.Total != FiberInfillType.CELLULAR_ANISOGRID) return;
            if (layupRule.InfillFAnisogridRibsAngle.IsEnabled)
            {
                InfillFAnisogridRibsAngle = layupRule.InfillFAnisogridRibsAngle.Total;
            }
        }
        
        /// <summary>
        /// Applies the same rules as SetLayupRule except that Inset0Count is left as it was.
        /// Enabled fields overwrite, the fiber flags change only when fiber is allowed, and the
        /// mask's GenerateFiberPerimeters.Total and GenerateFiberInfill.Total choose between the
        /// plastic and fiber groups.
        /// </summary>
        protected void SetInternalMask(MaskRule mask)
        {
            if (AllowGenerateFiber)
            {
                if (mask.GenerateFiberPerimeters.IsEnabled)
                {
                    GenerateFiberPerimeters = (bool)mask.GenerateFiberPerimeters.Total;
                }
            }

            if (AllowGenerateFiber)
            {
                if (mask.GenerateFiberInfill.IsEnabled)
                {
                    GenerateFiberInfill = (bool)mask.GenerateFiberInfill.Total;
                }
            }

            // As in the layup rule, the mask's own flag value decides, not the profile's flag
            // after the lines above.
            if (!mask.GenerateFiberPerimeters.Total)
            {
                if (mask.InsetXPCount.IsEnabled)
                {
                    InsetXPCount = mask.InsetXPCount.Total;
                }
            }

            // Fiber perimeter counts: outer, inner and the two plastic-with-fiber counts, each
            // with its own IsEnabled.
            if (mask.GenerateFiberPerimeters.Total)
            {
                if (mask.InsetFOuterCount.IsEnabled)
                {
                    InsetFOuterCount = mask.InsetFOuterCount.Total;
                }
            }

            if (mask.GenerateFiberPerimeters.Total)
            {
                if (mask.InsetFInnerCount.IsEnabled)
                {
                    InsetFInnerCount = mask.InsetFInnerCount.Total;
                }
            }

            if (mask.GenerateFiberPerimeters.Total)
            {
                if (mask.InsetXPOuterWithFiberCount.IsEnabled)
                {
                    InsetXPOuterWithFiberCount = mask.InsetXPOuterWithFiberCount.Total;
                }
            }

            if (mask.GenerateFiberPerimeters.Total)
            {
                if (mask.InsetXPInnerWithFiberCount.IsEnabled)
                {
                    InsetXPInnerWithFiberCount = mask.InsetXPInnerWithFiberCount.Total;
                }
            }

            // Plastic cellular type, angle, angle step and density follow when the mask has no
            // fiber infill.
            if (!mask.GenerateFiberInfill.Total)
            {
                if (mask.InfillPCellularFillType.IsEnabled)
                {
                    InfillPCellularFillType = mask.InfillPCellularFillType.Total;
                }
            }

            if (!mask.GenerateFiberInfill.Total)
            {
                if (mask.InfillPCellularFillAngle.IsEnabled)
                {
                    InfillPCellularFillAngle = mask.InfillPCellularFillAngle.Total;
                }
            }

            if (!mask.GenerateFiberInfill.Total)
            {
                if (mask.InfillPCellularFillAngleStep.IsEnabled)
                {
                    InfillPCellularFillAngleStep = mask.InfillPCellularFillAngleStep.Total;
                }
            }

            if (!mask.GenerateFiberInfill.Total)
            {
                if (mask.InfillPCellularFillDensity.IsEnabled)
                {
                    InfillPCellularFillDensity = mask.InfillPCellularFillDensity.Total;
                }
            }

            // A mask without fiber infill stops here, so no fiber infill field changes.
            if (!mask.GenerateFiberInfill.Total) return;
            if (mask.InfillFType.IsEnabled)
            {
                InfillFType = mask.InfillFType.Total;
            }

            // Each fiber family's fields follow the mask's InfillFType.Total, even when that type
            // field is not enabled.
            if (mask.InfillFType.Total == FiberInfillType.SOLID)
            {
                if (mask.InfillFSolidAngleList.IsEnabled)
                {
                    InfillFSolidAngleList = mask.InfillFSolidAngleList.Total;
                }
            }

            // Rhombic family: density and both rib angles.
            if (mask.InfillFType.Total == FiberInfillType.CELLULAR_RHOMBIC)
            {
                if (mask.InfillFRhombicFillDensity.IsEnabled)
                {
                    InfillFRhombicFillDensity = mask.InfillFRhombicFillDensity.Total;
                }
            }

            if (mask.InfillFType.Total == FiberInfillType.CELLULAR_RHOMBIC)
            {
                if (mask.InfillFRhombicFirstRibAngle.IsEnabled)
                {
                    InfillFRhombicFirstRibAngle = mask.InfillFRhombicFirstRibAngle.Total;
                }
            }

            if (mask.InfillFType.Total == FiberInfillType.CELLULAR_RHOMBIC)
            {
                if (mask.InfillFRhombicSecondRibAngle.IsEnabled)
                {
                    InfillFRhombicSecondRibAngle = mask.InfillFRhombicSecondRibAngle.Total;
                }
            }
            // Isogrid family: density and fill angle.
            if (mask.InfillFType.Total == FiberInfillType.CELLULAR_ISOGRID)
            {
                if (mask.InfillFIsogridFillDensity.IsEnabled)
                {
                    InfillFIsogridFillDensity = mask.InfillFIsogridFillDensity.Total;
                }
            }

            if (mask.InfillFType.Total == FiberInfillType.CELLULAR_ISOGRID)
            {
                if (mask.InfillFIsogridFillAngle.IsEnabled)
                {
                    InfillFIsogridFillAngle = mask.InfillFIsogridFillAngle.Total;
                }
            }

            // Anisogrid family: density, fill angle and ribs angle.
            if (mask.InfillFType.Total == FiberInfillType.CELLULAR_ANISOGRID)
            {
                if (mask.InfillFAnisogridFillDensity.IsEnabled)
                {
                    InfillFAnisogridFillDensity = mask.InfillFAnisogridFillDensity.Total;
                }
            }

            if (mask.InfillFType.Total == FiberInfillType.CELLULAR_ANISOGRID)
            {
                if (mask.InfillFAnisogridFillAngle.IsEnabled)
                {
                    InfillFAnisogridFillAngle = mask.InfillFAnisogridFillAngle.Total;
                }
            }

            // Last family check. A non-anisogrid mask returns here with nothing left to do.
            if (mask.InfillFType.Total != FiberInfillType.CELLULAR_ANISOGRID) return;
            if (mask.InfillFAnisogridRibsAngle.IsEnabled)
            {
                InfillFAnisogridRibsAngle = mask.InfillFAnisogridRibsAngle.Total;
            }
        }
        
        /// <summary>
        /// Runs the internal overrides first, then adds Inset0Count and the top and bottom solid
        /// layer counts. These three do not depend on the fiber flags, and SetInternalMask does not
        /// touch them, so their order relative to that call does not change the result.
        /// </summary>
        protected void SetFullMask(MaskRule mask)
        {
            SetInternalMask(mask);
            if (mask.Inset0Count.IsEnabled)
            {
                Inset0Count = mask.Inset0Count.Total;
            }
            
            if (mask.InfillSTopLayerCount.IsEnabled)
            {
                InfillSTopLayerCount = mask.InfillSTopLayerCount.Total;
            }

            if (mask.InfillSBottomLayerCount.IsEnabled)
            {
                InfillSBottomLayerCount = mask.InfillSBottomLayerCount.Total;
            }
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        /// <param name="profile">Настройки печати.</param>
        protected void SetProfile(ProfileSettings profile)
        {
            // Reads the properties of the runtime type, so a property declared only on a
            // ProfileSettings subclass can still be matched by name.
            PropertyInfo[] propertyInfos = profile.GetType().GetProperties();
            // Iterates only the properties of ProfileTotal, not of the runtime subclass, so
            // properties added in a subclass are not filled here.
            for (int i = 0; i < typeof(ProfileTotal).GetProperties().Length; i++)
            {
                var propertyInfo = typeof(ProfileTotal).GetProperties()[i];
                // GetSetMethod(true) also returns protected setters, so each stored property
                // qualifies, while the computed scaled properties, which have no setter, are
                // skipped.
                if (propertyInfo.GetSetMethod(true) == null) continue;
                // First throws InvalidOperationException when the settings type has no property of
                // this name. Only the name is matched; the types are not compared.
                var propertyInfoBase = propertyInfos.First(x => x.Name == propertyInfo.Name);
                // A setting whose type implements IValue is read through its Total property, found
                // by name on the value's runtime type. A wrapper with Total 3 sets the property to
                // 3, and a null wrapper throws on GetType.
                if (propertyInfoBase.PropertyType.GetInterfaces().Contains(typeof(IValue)))
                {
                    var value = propertyInfoBase.GetValue(profile);
                    propertyInfo.SetValue(this, value.GetType().GetProperty("Total").GetValue(value));
                }
                else
                {
                    // Any other setting is assigned directly. Its value must fit the target
                    // property's type, or SetValue throws.
                    propertyInfo.SetValue(this, propertyInfoBase.GetValue(profile));
                }
            }
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        /// <param name="profile">Настройки печати.</param>
        protected void SetProfileTotal(ProfileTotal profile)
        {
            // Reads the source through the base type's getters, so a subclass override of a getter
            // supplies the copied value. This object's setters, also dispatched virtually, receive
            // it.
            PropertyInfo[] propertyInfos = typeof(ProfileTotal).GetProperties();
            for (int i = 0; i < typeof(ProfileTotal).GetProperties().Length; i++)
            {
                var propertyInfo = propertyInfos[i];
                // Computed properties are skipped and recompute from the copied stored values.
                if (propertyInfo.GetSetMethod(true) == null) continue;
                propertyInfo.SetValue(this, propertyInfo.GetValue(profile));
            }
        }
    }
}
