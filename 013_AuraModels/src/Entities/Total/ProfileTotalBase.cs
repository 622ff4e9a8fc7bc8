/*
 * Builds one flat, fully resolved set of slicing settings covering brim, skirt, perimeters,
 * plastic and fiber infill, supports, overhangs, fiber cut speeds and the wipe tower. A first
 * instance is filled from a Profile: for each setting, the profile's Over value wins when it is
 * non-null, and the base value is used otherwise. Later instances copy such an object field by
 * field and then lay a mask part or a layup rule on top. The copy must come first, because the
 * mask and rule paths write only the perimeter, count and infill values they carry. Several length
 * doubles are also exposed as integers scaled by 1000. The solid fiber angle string is parsed into
 * whole-degree angles, with a single zero angle used when parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Aura.Models.Entities.Project;
using Aura.Models.Enums;

namespace Aura.Models.Entities.Total
{
    /// <summary>
    /// Every setting is a virtual property with a protected setter, so only this class and its
    /// subclasses can write values. All four constructors are protected, so instances come only
    /// through a derived type. A property that the chosen constructor does not write keeps its
    /// type's default: false, zero, the zero enum value, or null for the two G-code strings and the
    /// angle list.
    /// </summary>
    public class ProfileTotalBase
    {
        /// <summary>
        /// Only CreateFromProfile(Profile) decides this flag, preferring GenerateBrimOver when that
        /// is set. The mask and layup-rule constructors carry it over unchanged from the copied
        /// settings.
        /// </summary>
        public virtual bool GenerateBrim { get; protected set; }

        /// <summary>
        /// Stored independently of GenerateBrim; nothing in this class clears it when GenerateBrim
        /// is false, so both flags must be read together to know whether holes get a brim.
        /// </summary>
        public virtual bool GenerateBrimInHoles { get; protected set; }

        /// <summary>
        /// Resolved from BrimEWCoeffOver when that is non-null; no range check is applied here, so
        /// zero or negative values pass through exactly as the profile gives them.
        /// </summary>
        public virtual double BrimEWCoeff { get; protected set; }

        /// <summary>
        /// Коеффициент экструзии при печати рафта в зависимости от его слоя
        /// </summary>
        public virtual double BrimExtrusionMultP { get; protected set; }

        /// <summary>
        /// A zero loop count from an override is kept as zero, since the null-coalescing falls back
        /// to the base value only when the override is null, not when it is zero.
        /// </summary>
        public virtual int BrimLoops { get; protected set; }

        /// <summary>
        /// Resolved like the other brim values; unlike SkirtDistance it has no integer companion
        /// scaled by 1000 in this class.
        /// </summary>
        public virtual double BrimDistanceToPart { get; protected set; }

        // ==========
        // FIBER PLASTIC
        // ==========

        /// <summary>
        /// Толщина линии инфилла в мм
        /// </summary>
        public virtual double InfillFCellularEW { get; protected set; }

        /// <summary>
        /// Процент экструзии для печати фиброй в процентах на всех типах инфилла кроме фиберного
        /// </summary>
        public virtual double InfillFCellularExtrusionFPercent { get; protected set; }

        /// <summary>
        /// Коэффициент скорости для фибры в процентах на всех типах инфилла кроме фибры
        /// Максимальную фиброю скорость умножить на этот коэффициент
        /// Ограничивающую скорость умножить на этот коэффициент
        /// Минимальную скорость реза умножить на этот коэффициент
        /// Минимальную фиберную скорость умножить на этот коэффициент
        /// </summary>
        public virtual double InfillFCellularSpeedCoeff { get; protected set; }

        /// <summary>
        /// Минимальная длина сегмента инфилла
        /// </summary>
        public virtual double InfillFCellularMinSegmentLength { get; protected set; }

        /// <summary>
        /// Computed on each read as InfillFCellularMinSegmentLength times 1000, truncated toward
        /// zero by the int cast. For example, 0.25 gives 250, 0.0004 gives 0, and a product just
        /// under a whole number, such as 1004.9999999999999, becomes 1004. Because both members are
        /// virtual, a subclass that overrides only the double still changes this value through this
        /// getter.
        /// </summary>
        public virtual int InfillFCellularMinSegmentLengthUM => (int)(InfillFCellularMinSegmentLength * 1000);

        /// <summary>
        /// Enter gaps at the end from the infill into the perimeters, so that they overlap.
        /// Overlap Infill on islands width
        /// </summary>
        public virtual double InfillFCellularExtendIntoPerimeters { get; protected set; }

        /// <summary>
        /// Overlap Infill on islands width
        /// </summary>
        public virtual int InfillFCellularExtendIntoPerimetersUM => (int)(InfillFCellularExtendIntoPerimeters * 1000);

        // ==========
        // INFLIL
        // ==========

        /// <summary>
        /// <see cref="Inset0ExtrusionMultP"/>
        /// Коэффициентом экструзиии при печати инфилла в зависимости от слоя
        /// </summary>
        public virtual double InfillPCellularExtrusionMultP { get; protected set; }

        /// <summary>
        /// <see cref="Inset0EWCoeff"/>
        /// </summary>
        public virtual double InfillPCellularEWCoeff { get; protected set; }

        /// <summary>
        /// Тип инфилла
        /// </summary>
        public virtual InfillType InfillPCellularFillType { get; protected set; }

        /// <summary>
        /// Плотность инфилла
        /// </summary>
        public virtual int InfillPCellularFillDensity { get; protected set; }

        /// <summary>
        /// Stored as a double. The mask and layup constructors replace it together with the plastic
        /// fill type, density and angle step whenever they do not request fiber infill.
        /// </summary>
        public virtual double InfillPCellularFillAngle { get; protected set; }

        /// <summary>
        /// Добавочный угол промежутков между перимеметрами и инфилом
        /// </summary>
        public virtual double InfillPCellularFillAngleStep { get; protected set; }

        /// <summary>
        /// Скорость в зависимости от слоя
        /// </summary>
        public virtual int InfillPCellularSpeed { get; protected set; }

        /// <summary>
        /// <see cref="Inset0ExtrusionMultP"/>
        /// </summary>
        public virtual double Inset0ExtrusionMultP { get; protected set; }

        /// <summary>
        /// <see cref="Inset0EWCoeff"/>
        /// </summary>
        public virtual double Inset0EWCoeff { get; protected set; }

        /// <summary>
        /// Приоритет
        /// </summary>
        public virtual int Inset0Count { get; protected set; }

        /// <summary>
        /// <see cref="Inset0Speed"/>
        /// </summary>
        public virtual int Inset0Speed { get; protected set; }

        /// <summary>
        /// Минимальное расстояние между краями деталей (и вообще между петлями шелла)
        /// Отделяет перимерту от маски
        /// </summary>
        public virtual double OuterContourExpansion { get; protected set; }

        // ==========
        // FIRST LAYER
        // ==========

        /// <summary>
        /// Расширение внутренних дыр детали
        /// </summary>
        public virtual double HolesExpansion { get; protected set; }

        /// <summary>
        /// <see cref="Inset0ExtrusionMultP"/> // На первом слое
        /// </summary>
        public virtual double FLExtrusionMultP { get; protected set; }

        /// <summary>
        /// First-layer coefficient paired with FLExtrusionMultP and FLThickness; it comes only from
        /// the profile, and masks and layup rules leave it as copied.
        /// </summary>
        public virtual double FLEWCoeff { get; protected set; }

        /// <summary>
        /// <see cref="MacroLayerHeight"/>// На первом слое
        /// Тощина первого слоя задается коэффициентом относительно первого слоя (вроде?)
        /// </summary>
        public virtual double FLThickness { get; protected set; }

        /// <summary>
        /// FLThickness scaled by 1000 and truncated toward zero, so 0.25 gives 250; it is
        /// recomputed on every read and follows any later change to FLThickness.
        /// </summary>
        public virtual int FLThicknessUM => (int)(FLThickness * 1000);

        /// <summary>
        /// <see cref="Inset0Speed"/>// На первом слое
        /// </summary>
        public virtual int FLSpeed { get; protected set; }

        /// <summary>
        /// Resolved separately from SupportTopInterfaceLayerCount, so a nonzero top layer count can
        /// be stored while this flag is false.
        /// </summary>
        public virtual bool GenerateSupportTopInterface { get; protected set; }

        /// <summary>
        /// Bottom counterpart of GenerateSupportTopInterface, resolved from its own override and
        /// not tied to the top flag.
        /// </summary>
        public virtual bool GenerateSupportBottomInterface { get; protected set; }

        /// <summary>
        /// Top interface layer count as an int, with no range check in this class.
        /// </summary>
        public virtual int SupportTopInterfaceLayerCount { get; protected set; }

        /// <summary>
        /// Bottom interface layer count, resolved and copied exactly like the top count.
        /// </summary>
        public virtual int SupportBottomInterfaceLayerCount { get; protected set; }

        /// <summary>
        /// Read from SupportInterfaceExtrusionMultrPOver when that is non-null; both
        /// CreateFromProfile overloads use this exact spelling.
        /// </summary>
        public virtual double SupportInterfaceExtrusionMultrP { get; protected set; }

        /// <summary>
        /// Shell loop count for the support interface, kept separate from SupportShellLoopsCount
        /// for the main support.
        /// </summary>
        public virtual int SupportInterfaceShellLoopsCount { get; protected set; }

        /// <summary>
        /// Interface counterpart of SupportEWCoeff, resolved from its own override.
        /// </summary>
        public virtual double SupportInterfaceEWCoeff { get; protected set; }

        /// <summary>
        /// Interface fill density as an int, independent of SupportFillDensity.
        /// </summary>
        public virtual int SupportInterfaceFillDensity { get; protected set; }

        /// <summary>
        /// Interface speed as an int, kept separate from SupportSpeed.
        /// </summary>
        public virtual int SupportInterfaceSpeed { get; protected set; }

        /// <summary>
        /// Interface fill pattern, typed as InterfaceSupportInfillType rather than the
        /// SupportInfillType used by SupportFillType, so the two enums cannot be assigned to each
        /// other directly.
        /// </summary>
        public virtual InterfaceSupportInfillType SupportInterfaceFillType { get; protected set; }
        /// <summary>
        /// Глобальная высота слоя
        /// </summary>
        public virtual double MacroLayerHeight { get; protected set; }

        /// <summary>
        /// MacroLayerHeight scaled by 1000 and truncated toward zero; a stored 0.2 gives 200.
        /// </summary>
        public virtual int MacroLayerHeightUM => (int)(MacroLayerHeight * 1000);

        /// <summary>
        /// Физически слой с обычных слоев не меняется
        /// просто на N слоев к обычному слою добавляется перимерта
        /// и его толщина увеличивается на число слоев;
        /// A в слои с первым по Nый просто не добавляется перимерта
        /// </summary>
        public virtual int Inset0RatioToMacro { get; protected set; }

        /// <summary>
        /// Plastic perimeter ratio to the macro layer, stored as an int like Inset0RatioToMacro and
        /// resolved independently of it.
        /// </summary>
        public virtual int InsetXPRatioToMacro { get; protected set; }

        /// <summary>
        /// Infill counterpart of Inset0RatioToMacro, taken only from the profile and unchanged by
        /// masks or layup rules.
        /// </summary>
        public virtual int InfillRatioToMacro { get; protected set; }

        /// <summary>
        /// Support counterpart of the ratio-to-macro values; masks and layup rules leave it as
        /// copied.
        /// </summary>
        public virtual int SupportThickRatioToMacro { get; protected set; }

        /// <summary>
        /// Do Z hop after each fiber cut
        /// </summary>
        public virtual bool DoZHop { get; protected set; }

        /// <summary>
        /// <see cref="AvoidCrossingInnerOffsetCoeff"/>
        /// Retraction
        /// </summary>
        public virtual bool DoAvoidCrossingPerimeters { get; protected set; }

        /// <summary>
        /// Коэфицент отступа маски от внутренних контуров части при избежании наложения перимерт
        /// </summary>
        public virtual double AvoidCrossingInnerOffsetCoeff { get; protected set; }

        /// <summary>
        /// Коэфицент отступа маски от внешних контуров части при избежании наложения перимерт
        /// </summary>
        public virtual double AvoidCrossingOuterOffsetCoeff { get; protected set; }

        /// <summary>
        /// <see cref="DoAvoidCrossingPerimeters"/>
        /// </summary>
        public virtual bool DoRetractOnlyWhenCrossingPerimeters { get; protected set; }

        /// <summary>
        /// Ретракт при смене слоя (перескоке соседней детали начиная со второго слоя
        /// </summary>
        public virtual bool DoRetractOnLayerChange { get; protected set; }

        /// <summary>
        /// Do fiber retractions and deretractions before and after each cut
        /// </summary>
        public virtual bool DoCoastAtEnd { get; protected set; }

        /// <summary>
        /// Do fiber retractions and deretractions on x distancethe first solid rows of infill
        /// </summary>
        public virtual bool DoWipeNozzle { get; protected set; }

        /// <summary>
        /// ПЕРИМЕТР ИНФИЛЛ
        /// Overlap Infill on perimeters width
        /// </summary>
        public virtual double InfillExtensionIntoPerimeters { get; protected set; }

        /// <summary>
        /// InfillExtensionIntoPerimeters scaled by 1000 and truncated toward zero. The getter's
        /// name uses Extend while its source property uses Extension, so a search for one spelling
        /// misses the other.
        /// </summary>
        public virtual int InfillExtendIntoPerimeterUM => (int)(InfillExtensionIntoPerimeters * 1000);
        
        /// <summary>
        /// Минимальное время слоя чтобы замедление было применимо
        /// </summary>
        public virtual int MinLayerTimeForSlowing { get; protected set; }

        /// <summary>
        /// Resolved from TrimGapRatioOver first, with no range check in this class.
        /// </summary>
        public virtual double TrimGapRatio { get; protected set; }

        /// <summary>
        /// Unlike the value-type settings, this can be null. An empty override string still
        /// replaces the base text, because ?? skips only null.
        /// </summary>
        public virtual string StartGCode { get; protected set; }

        /// <summary>
        /// Resolved like StartGCode, so an empty override replaces non-empty base text and a null
        /// result is possible when both sides are null.
        /// </summary>
        public virtual string EndGCode { get; protected set; }

        /// <summary>
        /// OverhangInsetPFlowMultiplier and OverhangInsetPSpeed are resolved whatever the value of
        /// this flag.
        /// </summary>
        public virtual bool GenerateOverhangInsets { get; protected set; }

        /// <summary>
        /// Flow multiplier for overhang perimeters as a double, taken only from the profile.
        /// </summary>
        public virtual double OverhangInsetPFlowMultiplier { get; protected set; }

        /// <summary>
        /// Overhang perimeter speed as an int, resolved independently of GenerateOverhangInsets.
        /// </summary>
        public virtual int OverhangInsetPSpeed { get; protected set; }

        /// <summary>
        /// Stored as a signed int, so negative shifts are representable; it is resolved
        /// independently of GenerateOverhangInfill.
        /// </summary>
        public virtual int OverhangInfillTemperatureShift { get; protected set; }

        /// <summary>
        /// The overhang infill values around this flag are resolved whether it is true or false.
        /// </summary>
        public virtual bool GenerateOverhangInfill { get; protected set; }

        /// <summary>
        /// ПО настройке больше похож на множитель температуры экструдера (на который этот слой печатается) нежели на множитель экструзии
        /// </summary>
        public virtual double OverhangInfillPExtrusionMult { get; protected set; }

        /// <summary>
        /// Overhang infill speed as an int, taken only from the profile.
        /// </summary>
        public virtual int OverhangInfillPSpeed { get; protected set; }

        /// <summary>
        /// Paired with OverhangInfillPOverrideFanSpeed, which is resolved separately, so this value
        /// is stored even when that flag is false.
        /// </summary>
        public virtual int OverhangInfillPFanSpeed { get; protected set; }

        /// <summary>
        /// Flag paired with OverhangInfillPFanSpeed; both come only from the profile and pass
        /// unchanged through mask and layup copies.
        /// </summary>
        public virtual bool OverhangInfillPOverrideFanSpeed { get; protected set; }

        /// <summary>
        /// <see cref="Inset0ExtrusionMultP"/>
        /// PLASTIC PERIMETER Plastic barrels
        /// </summary>
        public virtual double InsetXPExtrusionMultP { get; protected set; }

        /// <summary>
        /// <see cref="Inset0EWCoeff"/>
        /// </summary>
        public virtual double InsetXPEWCoeff { get; protected set; }

        /// <summary>
        /// ПЕРИМЕТР НАРУЖНИЕ ПЕТЛИ ХВОСТОВ УГЛОВЫХ ПЕТЕЛЬ ПЕРИМЕТРОВ ФИБРЫ
        /// </summary>
        public virtual int InsetXPCount { get; protected set; }

        /// <summary>
        /// <see cref="Inset0Speed"/>
        /// </summary>
        public virtual int InsetXPSpeed { get; protected set; }

        /// <summary>
        /// Do Z hop after each fiber cut
        /// </summary>
        public virtual bool FiberDoZHopAfterCut { get; protected set; }

        /// <summary>
        /// Order of roving group printing. Grouping of roving nozzles for a more natural light path overlap and less artifacts on a fiber square
        /// </summary>
        public virtual FiberPrintOrder FiberPrintOrder { get; protected set; }

        /// <summary>
        /// <see cref="FiberNormalMaxSpeed"/>
        /// <see cref="FiberStartMinSpeed"/>
        /// <see cref="FiberStartMinLimitSpeed"/>
        /// Maximum fiber speed (after start part)
        /// </summary>
        public virtual int FiberStartMaxSpeed { get; protected set; }

        /// <summary>
        /// <see cref="FiberNormalMinSpeed"/>
        /// <see cref="FiberStartMinLimitSpeed"/>
        /// Minimum speed of fiber cut
        /// </summary>
        public virtual int FiberStartMinSpeed { get; protected set; }

        /// <summary>
        /// <see cref="FiberStartMinSpeed"/>
        /// </summary>
        public virtual int FiberStartMinLimitSpeed { get; protected set; }

        /// <summary>
        /// <see cref="FiberStartMaxSpeed"/>
        /// <see cref="FiberStartMinSpeed"/>
        /// <see cref="FiberStartMinLimitSpeed"/>
        /// Maximum fiber speed (after start part)
        /// </summary>
        public virtual int FiberNormalMaxSpeed { get; protected set; }

        /// <summary>
        /// <see cref="FiberStartMinSpeed"/>
        /// <see cref="FiberNormalMinLimitSpeed"/>
        /// Minimum speed of fiber cut
        /// </summary>
        public virtual int FiberNormalMinSpeed { get; protected set; }

        /// <summary>
        /// <see cref="FiberStartMinLimitSpeed"/>
        /// </summary>
        public virtual int FiberNormalMinLimitSpeed { get; protected set; }

        /// <summary>
        /// <see cref="FiberStartMaxSpeed"/>
        /// <see cref="FiberStartMinSpeed"/>
        /// <see cref="FiberStartMinLimitSpeed"/>
        /// Maximum fiber speed (after start part)
        /// </summary>
        public virtual int FiberFinishMaxSpeed { get; protected set; }

        /// <summary>
        /// <see cref="FiberStartMinSpeed"/>
        /// <see cref="FiberFinishMinLimitSpeed"/>
        /// Minimum speed of fiber cut
        /// </summary>
        public virtual int FiberFinishMinSpeed { get; protected set; }

        /// <summary>
        /// <see cref="FiberStartMinLimitSpeed"/>
        /// </summary>
        public virtual int FiberFinishMinLimitSpeed { get; protected set; }

        /// <summary>
        /// Force to use special speeds for correction segments after a cut
        /// </summary>
        public virtual bool OverrideCorrectionSegmentSpeed { get; protected set; }

        /// <summary>
        /// Speed of correction segment after the fiber cut
        /// </summary>
        public virtual double CorrectionMoveSpeed { get; protected set; }

        /// <summary>
        /// Feedrate of correction segment after the fiber cut
        /// </summary>
        public virtual double CorrectionMoveFiberFeedrate { get; protected set; }

        /// <summary>
        /// Minimum radius of the arcs of the fiber. Straight connection will be used in place of arcs with smaller radii.
        /// </summary>
        public virtual double FiberMinRadius { get; protected set; }

        /// <summary>
        /// Maximum length of the fiber segment for arcs with radii > FiberMinRadius. Longer segments will be splitted accordingly.
        /// </summary>
        public virtual double FiberMaxArcSegmentLength { get; protected set; }

        /// <summary>
        /// Length of the start part of the path with minimum speed
        /// </summary>
        public virtual double FiberStartLength { get; protected set; }

        /// <summary>
        /// Length of the path after the cut with non-zero extrusion factor
        /// </summary>
        public virtual double FiberSlowLength { get; protected set; }

        /// <summary>
        /// Length of the start part of the fiber cut with non-zero extrusion factor
        /// </summary>
        public virtual double FiberTensionLength { get; protected set; }

        /// <summary>
        /// Feedrate tension
        /// </summary>
        public virtual double FiberTensionFeedrate { get; protected set; }

        /// <summary>
        /// Fraction of tension released after a cut, 0 - do not release the tension, 1 - release all tension
        /// </summary>
        public virtual double FiberTensionReleaseFraction { get; protected set; }

        /// <summary>
        /// <see cref="Inset0ExtrusionMultP"/>
        /// Коэффициент экструзии начала инфилла фиброй в конце траектории реза (наезжает на предыдущую)
        /// </summary>
        public virtual double FiberAfterCutExtrusionMultP { get; protected set; }

        /// <summary>
        /// The layup-rule constructor always overwrites this flag. SetInternalMask sets it only
        /// when the mask's own flag is true, so a mask cannot turn an inherited true into false.
        /// </summary>
        public virtual bool GenerateFiberInfill { get; protected set; }

        /// <summary>
        /// Selects which parameter group (rhombic, isogrid, anisogrid, tetragrid or solid angle
        /// list) the mask and layup paths copy alongside it.
        /// </summary>
        public virtual FiberInfillType InfillFType { get; protected set; }
             
        /// <summary>
        /// Replaced by masks and layup rules only when their InfillFType is CELLULAR_RHOMBIC;
        /// otherwise the copied value stays.
        /// </summary>
        public virtual int InfillFRhombicFillDensity { get; protected set; }
            
        /// <summary>
        /// First rhombic rib angle as an int, copied under the same CELLULAR_RHOMBIC condition as
        /// the density.
        /// </summary>
        public virtual int InfillFRhombicFirstRibAngle { get; protected set; }

        /// <summary>
        /// Second rhombic rib angle, copied under the same condition as the first.
        /// </summary>
        public virtual int InfillFRhombicSecondRibAngle { get; protected set; }
        
        /// <summary>
        /// Replaced by masks and layup rules only when their type is CELLULAR_ANISOGRID.
        /// </summary>
        public virtual int InfillFAnisogridFillDensity { get; protected set; }
            
        /// <summary>
        /// Anisogrid fill angle as an int, copied together with the anisogrid density.
        /// </summary>
        public virtual int InfillFAnisogridFillAngle { get; protected set; }

        /// <summary>
        /// Anisogrid rib angle as an int; masks and layup rules copy it with the other anisogrid
        /// values.
        /// </summary>
        public virtual int InfillFAnisogridRibsAngle { get; protected set; }

        /// <summary>
        /// Replaced by masks and layup rules only when their type is CELLULAR_ISOGRID.
        /// </summary>
        public virtual int InfillFIsogridFillDensity { get; protected set; }

        /// <summary>
        /// Isogrid fill angle; the isogrid group has no rib angle of its own in this class.
        /// </summary>
        public virtual int InfillFIsogridFillAngle { get; protected set; }

        /// <summary>
        /// Angle value or list of angle values of the directions of solid fiber infill.
        /// List is in format "90/30/-45/45". Space-separated parts are same as in SolidAngleList.
        /// </summary>
        public virtual string InfillFSolidAngleList { get; protected set; }

        /// <summary>
        /// Comes only from the profile. Neither the mask path nor the layup path copies it, so a
        /// mask that switches the type to anisogrid keeps the inherited placement.
        /// </summary>
        public virtual AnisogridRibPlacement InfillFAnisogridRibPlacement { get; protected set; }

        /// <summary>
        /// SetInternalMask replaces this for CELLULAR_TETRAGRID. CreateFromLayupRule has no
        /// tetragrid branch, so a layup rule leaves it as copied.
        /// </summary>
        public virtual int InfillFTetragridFillDensity { get; protected set; }
            
        /// <summary>
        /// Tetragrid fill angle, copied under the same rule as the tetragrid density.
        /// </summary>
        public virtual int InfillFTetragridFillAngle { get; protected set; }

        /// <summary>
        /// Tetragrid rib angle, written only by the tetragrid case of SetInternalMask after the
        /// profile stage.
        /// </summary>
        public virtual int InfillFTetragridRibsAngle { get; protected set; }

        /// <summary>
        /// Tetragrid side angle, the fourth value written in the tetragrid case of SetInternalMask.
        /// </summary>
        public virtual int InfillFTetragridSideAngle { get; protected set; }

        /// <summary>
        /// In the layup path this flag is overwritten in both directions, and the rule's own value
        /// decides whether fiber counts or InsetXPCount are copied.
        /// </summary>
        public virtual bool GenerateFiberPerimeters { get; protected set; }
            
        /// <summary>
        /// Replaced by masks and layup rules only on their fiber-perimeter branch; otherwise the
        /// copied count stays.
        /// </summary>
        public virtual int InsetFOuterCount { get; protected set; }
            
        /// <summary>
        /// Replaced together with InsetFOuterCount on the same fiber-perimeter branches.
        /// </summary>
        public virtual int InsetFInnerCount { get; protected set; }

        /// <summary>
        /// Plastic: fiber segments will be printed after "InsetXPOuterWithFiberCount - 1" plastic perimeters
        /// </summary>
        public virtual int InsetXPOuterWithFiberCount { get; protected set; }

        /// <summary>
        /// Inner-side counterpart of InsetXPOuterWithFiberCount, copied in the same fiber-perimeter
        /// branches.
        /// </summary>
        public virtual int InsetXPInnerWithFiberCount { get; protected set; }
        
        /// <summary>
        /// <see cref="Inset0EWCoeff"/>
        /// </summary>
        public virtual double InsetXFEW { get; protected set; }

        /// <summary>
        /// <see cref="InfillFCellularExtrusionFPercent"/>
        /// </summary>
        public virtual double InsetXFExtrusionFPercent { get; protected set; }
        
        /// <summary>
        /// <see cref="InfillFCellularSpeedCoeff"/>
        /// </summary>
        public virtual double InsetXFSpeedCoeff { get; protected set; }

        /// <summary>
        /// Stored as a double with no integer companion scaled by 1000 in this class.
        /// </summary>
        public virtual double MinimumPerimeterLength { get; protected set; }

        /// <summary>
        /// Skirt distance, loops and extrusion multiplier are resolved whether this flag is true or
        /// false.
        /// </summary>
        public virtual bool GenerateSkirt { get; protected set; }

        /// <summary>
        /// <see cref="Inset0ExtrusionMultP"/>
        /// </summary>
        public virtual double SkirtExtrusionMultP { get; protected set; }

        /// <summary>
        /// SkirtDistanceUM reads this value scaled by 1000.
        /// </summary>
        public virtual double SkirtDistance { get; protected set; }

        /// <summary>
        /// SkirtDistance times 1000, truncated toward zero, so 0.25 gives 250 and -0.0015 gives -1
        /// rather than -2.
        /// </summary>
        public virtual int SkirtDistanceUM => (int)(SkirtDistance * 1000);

        /// <summary>
        /// Skirt loop count; like the other loop counts it comes only from the profile and passes
        /// unchanged through mask and layup copies.
        /// </summary>
        public virtual int SkirtLoops { get; protected set; }

        /// <summary>
        /// Solid counterpart of InfillFCellularEW, resolved from its own override.
        /// </summary>
        public virtual double InfillFSolidEW { get; protected set; }

        /// <summary>
        /// <see cref="InfillFCellularExtrusionFPercent"/>
        /// </summary>
        public virtual double InfillFSolidExtrusionFPercent { get; protected set; }

        /// <summary>
        /// <see cref="InfillFCellularSpeedCoeff"/>
        /// </summary>
        public virtual double InfillFSolidSpeedCoeff { get; protected set; }

        /// <summary>
        /// <see cref="InfillFCellularMinSegmentLength"/>
        /// </summary>
        public virtual double InfillFSolidMinSegmentLength { get; protected set; }

        /// <summary>
        /// InfillFSolidMinSegmentLength scaled by 1000, with the same truncation toward zero as the
        /// cellular version.
        /// </summary>
        public virtual int InfillFSolidMinSegmentLengthUM => (int)(InfillFSolidMinSegmentLength * 1000);

        /// <summary>
        /// <see cref="InfillFCellularExtendIntoPerimeters"/>
        /// </summary>
        public virtual double InfillFSolidExtendIntoPerimeters { get; protected set; }

        /// <summary>
        /// InfillFSolidExtendIntoPerimeters scaled by 1000 and truncated toward zero.
        /// </summary>
        public virtual int InfillFSolidExtendIntoPerimetersUM => (int)(InfillFSolidExtendIntoPerimeters * 1000);

        /// <summary>
        /// <see cref="Inset0ExtrusionMultP"/>
        /// Коэффициентом экструзиии при печати инфилла в зависимости от слоя
        /// </summary>
        public virtual double InfillPSolidExtrusionMultP { get; protected set; }

        /// <summary>
        /// экструзияя нижних и верхних слоев инфилла
        /// </summary>
        public virtual double InfillPSolidEWCoeff { get; protected set; }

        /// <summary>
        /// After the profile stage, only a FULL_MASK mask replaces this count, through
        /// CreateFullFromMask. Internal masks and layup rules keep the copied value.
        /// </summary>
        public virtual int InfillSBottomTopLayerCount { get; protected set; }

        /// <summary>
        /// Solid plastic infill angle as a double, paired with InfillPSolidFillAngleStep.
        /// </summary>
        public virtual double InfillPSolidFillAngle { get; protected set; }

        /// <summary>
        /// Добавочный угол промежутков между перимеметрами и инфилом
        /// </summary>
        public virtual double InfillPSolidFillAngleStep { get; protected set; }

        /// <summary>
        /// Taken only from the profile; masks and layup rules leave it as copied.
        /// </summary>
        public virtual bool InfillPSolidDoThinLayersOnTop { get; protected set; }
            
        /// <summary>
        /// Скорость в зависимости от слоя
        /// </summary>
        public virtual int InfillPSolidSpeed { get; protected set; }

        /// <summary>
        /// Генерить ли САППОРТ
        /// </summary>
        public virtual bool GenerateSupport { get; protected set; }

        /// <summary>
        /// Main support extrusion multiplier, separate from SupportInterfaceExtrusionMultrP.
        /// </summary>
        public virtual double SupportExtrusionMultP { get; protected set; }
        
        /// <summary>
        /// Main support coefficient, separate from SupportInterfaceEWCoeff.
        /// </summary>
        public virtual double SupportEWCoeff { get; protected set; }

        /// <summary>
        /// Main support pattern, typed as SupportInfillType rather than the interface enum.
        /// </summary>
        public virtual SupportInfillType SupportFillType { get; protected set; }
        
        /// <summary>
        /// Main support density as an int, independent of the interface density.
        /// </summary>
        public virtual int SupportFillDensity { get; protected set; }
          
        /// <summary>
        /// Unlike the plastic infill angles, which are doubles, this angle is an int.
        /// </summary>
        public virtual int SupportFillAngle { get; protected set; }
            
        /// <summary>
        /// Shell loops around the main support, separate from the interface shell loops.
        /// </summary>
        public virtual int SupportShellLoopsCount { get; protected set; }
            
        /// <summary>
        /// Main support speed as an int.
        /// </summary>
        public virtual int SupportSpeed { get; protected set; }
            
        /// <summary>
        /// SupportAirGapTop and SupportAirGapBottom are resolved regardless of this flag.
        /// </summary>
        public virtual bool SupportDoAirgaps { get; protected set; }

        /// <summary>
        /// Top air gap as an int, with no unit conversion in this class.
        /// </summary>
        public virtual int SupportAirGapTop { get; protected set; }

        /// <summary>
        /// Bottom air gap as an int, resolved like the top gap.
        /// </summary>
        public virtual int SupportAirGapBottom { get; protected set; }

        /// <summary>
        /// Расстояние между дном модели и углом выступа для саппорта (в мм)
        /// </summary>
        public virtual double SupportXYDistance { get; protected set; }

        /// <summary>
        /// Множитель расширения и так растущего контура саппорта (помогает предотвратить самоапортирование)
        /// </summary>
        public virtual double SupportExpansion { get; protected set; }

        /// <summary>
        /// Коэффициент отношения расстояния от детали, при котором деталь может считаться самонесущей (по сравнению с углом выступа для саппорта)
        /// Это некоторое условное число (испольлзуется в калькуляторе для рассчета углов и дистанций)
        /// </summary>
        public virtual double SelfSupportDistanceCoeff { get; protected set; }

        /// <summary>
        /// Resolved independently of GenerateSupport, so both flags are stored as given.
        /// </summary>
        public virtual bool GenerateInternalSupport { get; protected set; }

        /// <summary>
        /// Position, size and loop counts of the wipe tower are resolved regardless of this flag.
        /// </summary>
        public virtual bool GenerateWipeTower { get; protected set; }

        /// <summary>
        /// X position as an unscaled double.
        /// </summary>
        public virtual double WipeTowerPosX { get; protected set; }

        /// <summary>
        /// Y position, resolved like WipeTowerPosX.
        /// </summary>
        public virtual double WipeTowerPosY { get; protected set; }

        /// <summary>
        /// Width as a double, taken only from the profile.
        /// </summary>
        public virtual double WipeTowerWidth { get; protected set; }

        /// <summary>
        /// Length as a double, taken only from the profile.
        /// </summary>
        public virtual double WipeTowerLength { get; protected set; }

        /// <summary>
        /// Loop count of the tower itself.
        /// </summary>
        public virtual int WipeTowerLoopsCount { get; protected set; }

        /// <summary>
        /// Brim loop count for the wipe tower, separate from BrimLoops.
        /// </summary>
        public virtual int WipeTowerBrimLoopsCount { get; protected set; }

        /// <summary>
        /// На уровне стратегии инфилла (полиморфизм не работает при айнропертииз,
        /// чтобы не объявлять в каждой стратегии свойство с дефолтным значением проверяеи здесь)
        /// </summary>
        public virtual List<int> GetTrueAngles()
        {
            // Parses the solid fiber angle list. For example, "90/30/-45/45" yields 90, 30, -45
            // and 45. Null or empty text yields an empty list marked as success, and any part that
            // cannot be parsed fails the whole list.
            var (success, angles) = CheckAngles(InfillFSolidAngleList);
            // On failure the returned list is null, so it is replaced by a single 0 angle. The
            // result is never null, but it can be empty when the string is null or empty, so a
            // caller that reads the first element must handle that case.
            if (!success) angles = new List<int>() { 0 };
            return angles;
        }

        /// <summary>
        /// Проверяет правильность ввода (привести к одной проверке с фронтом)
        /// </summary>
        protected static (bool success, List<int>) CheckAngles(string angleStr)
        {
            // The invariant culture makes the decimal separator a dot on every machine, so "22.5"
            // parses the same whatever the current culture is.
            var culture = CultureInfo.InvariantCulture;
            // Angles are added in input order, and duplicates such as "45/45" are kept, not
            // merged.
            var angleSet = new List<int>();
            // Any() on a string checks for at least one character, so this catches null and empty
            // text. Whitespace-only text goes on to parsing, where it fails.
            if (angleStr == null || !angleStr.Any())
            {
                // Empty input counts as valid with no angles; GetTrueAngles returns that empty
                // list as it is instead of using its zero fallback.
                return (true, angleSet);
            }

            // Split keeps empty parts, so "90//45" or a trailing slash produces an empty string
            // that fails both parses below and rejects the whole list.
            var values = angleStr.Split('/');
            var index = 0;
            var curVal = "";
            // Walks the parts by index and leaves only from inside the loop: with success once the
            // index passes the last part, or with failure at the first part that parses neither as
            // an int nor as a double.
            while (true)
            {
                int intRes;
                if (index >= values.Length)
                    return (true, angleSet);
                curVal = values[index];
                // With AllowDecimalPoint, int.TryParse accepts a decimal point only when the
                // fractional digits are zero, so "45.0" gives 45 here while "45.5" fails and falls
                // to the double branch. No whitespace flags are set, so " 45" fails both parses.
                if (int.TryParse(curVal, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, culture, out intRes))
                {
                    angleSet.Add(intRes);
                }
                else
                {
                    double dblRes;
                    if (double.TryParse(curVal, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, culture, out dblRes))
                    {
                        // Math.Round rounds midpoints to even by default, so 22.5 becomes 22, 23.5
                        // becomes 24, and 22.6 becomes 23.
                        angleSet.Add((int)global::System.Math.Round(dblRes));
                    }
                    else
                    {
                        // One bad part discards every angle already collected and returns a null
                        // list with failure.
                        return (false, null);
                    }
                }

                index += 1;
            }
        }

        /// <summary>
        /// Writes nothing, so every property keeps its type's default until a derived type sets
        /// values through the protected setters.
        /// </summary>
        protected ProfileTotalBase()
        {
        }

        /// <summary>
        /// Resolves every setting from the profile in one pass; no mask or layup step follows.
        /// </summary>
        protected ProfileTotalBase(Profile profile)
        {
            CreateFromProfile(profile);
        }

        /// <summary>
        /// The full copy runs first, so the mask only overrides the fields it carries. A FULL_MASK
        /// applies everything an internal mask does, plus the solid bottom/top layer count and
        /// Inset0Count. Any other mask type leaves the copy unchanged.
        /// </summary>
        protected ProfileTotalBase(ProfileTotalBase profile, MaskPart mask)
        {
            CreateFromProfile(profile);
            if (mask.MaskType == MaskType.FULL_MASK)
            {
                CreateFullFromMask(mask);
            }
            else if (mask.MaskType == MaskType.INTERNAL_MASK)
            {
                SetInternalMask(mask);
            }
        }

        /// <summary>
        /// Copies the source settings first and then lets the rule overwrite perimeter and infill
        /// choices. In the reverse order, the copy would erase the rule's values.
        /// </summary>
        protected ProfileTotalBase(ProfileTotalBase profile, LayupRule layupRule)
        {
            CreateFromProfile(profile);
            CreateFromLayupRule(layupRule);
        }

        /// <summary>
        /// Unlike SetInternalMask, this assigns both fiber flags unconditionally, so a rule can
        /// switch fiber perimeters or infill off as well as on. Inset0Count is always replaced,
        /// while the solid bottom/top layer count stays as copied.
        /// </summary>
        private void CreateFromLayupRule(LayupRule layupRule)
        {
            Inset0Count = layupRule.Inset0Count;
            GenerateFiberPerimeters = layupRule.GenerateFiberPerimeters;
            GenerateFiberInfill = layupRule.GenerateFiberInfill;
            // The rule's own flag picks the branch. With fiber perimeters, the four fiber-related
            // counts are taken and InsetXPCount stays as copied; without them, only InsetXPCount
            // is taken.
            if (layupRule.GenerateFiberPerimeters)
            {
                InsetFOuterCount = layupRule.InsetFOuterCount;
                InsetFInnerCount = layupRule.InsetFInnerCount;
                InsetXPOuterWithFiberCount = layupRule.InsetXPOuterWithFiberCount;
                InsetXPInnerWithFiberCount = layupRule.InsetXPInnerWithFiberCount;
            }
            else
            {
                InsetXPCount = layupRule.InsetXPCount;
            }

            // With fiber infill, the plastic cellular values stay as copied; without it, the fiber
            // infill type and its parameters stay as copied.
            if (layupRule.GenerateFiberInfill)
            {
                InfillFType = layupRule.InfillFType;
                // Each parameter has its own check on the type, so only the matching group is
                // copied: CELLULAR_RHOMBIC copies density and both rib angles, and
                // CELLULAR_ISOGRID copies density and angle. A type with no check here, such as
                // CELLULAR_TETRAGRID, changes only InfillFType and raises no exception.
                if (layupRule.InfillFType == FiberInfillType.SOLID)
                {
                    InfillFSolidAngleList = layupRule.InfillFSolidAngleList;
                }
                if (layupRule.InfillFType == FiberInfillType.CELLULAR_RHOMBIC)
                {
                    InfillFRhombicFillDensity = layupRule.InfillFRhombicFillDensity;
                }
                if (layupRule.InfillFType == FiberInfillType.CELLULAR_RHOMBIC)
                {
                    InfillFRhombicFirstRibAngle = layupRule.InfillFRhombicFirstRibAngle;
                }
                if (layupRule.InfillFType == FiberInfillType.CELLULAR_RHOMBIC)
                {
                    InfillFRhombicSecondRibAngle = layupRule.InfillFRhombicSecondRibAngle;
                }
                if (layupRule.InfillFType == FiberInfillType.CELLULAR_ISOGRID)
                {
                    InfillFIsogridFillDensity = layupRule.InfillFIsogridFillDensity;
                }
                if (layupRule.InfillFType == FiberInfillType.CELLULAR_ISOGRID)
                {
                    InfillFIsogridFillAngle = layupRule.InfillFIsogridFillAngle;
                }
                if (layupRule.InfillFType == FiberInfillType.CELLULAR_ANISOGRID)
                {
                    InfillFAnisogridFillDensity = layupRule.InfillFAnisogridFillDensity;
                }
                if (layupRule.InfillFType == FiberInfillType.CELLULAR_ANISOGRID)
                {
                    InfillFAnisogridFillAngle = layupRule.InfillFAnisogridFillAngle;
                }
                if (layupRule.InfillFType == FiberInfillType.CELLULAR_ANISOGRID)
                {
                    InfillFAnisogridRibsAngle = layupRule.InfillFAnisogridRibsAngle;
                }
            }
            else
            {
                // Type, angle step, angle and density come from the rule. InfillPCellularSpeed,
                // the plastic extrusion multiplier and the coefficient stay as copied.
                InfillPCellularFillType = layupRule.InfillPCellularFillType;
                InfillPCellularFillAngleStep = layupRule.InfillPCellularFillAngleStep;
                InfillPCellularFillAngle = layupRule.InfillPCellularFillAngle;
                InfillPCellularFillDensity = layupRule.InfillPCellularFillDensity;
            }
        }

        /// <summary>
        /// Lays a mask's per-region perimeter and infill choices over settings that are already
        /// copied, so it must run after a copy. For each branch, only the values of the side the
        /// mask selects are written; everything else keeps its copied value.
        /// </summary>
        protected void SetInternalMask(MaskPart mask)
        {
            // The flag is only ever raised here. When the mask says false, the inherited value is
            // kept, so an inherited true survives a mask that does not request fiber perimeters.
            if (mask.GenerateFiberPerimeters)
            {
                GenerateFiberPerimeters = mask.GenerateFiberPerimeters;
            }

            // The same one-way rule applies to fiber infill: false in the mask leaves the
            // inherited flag alone.
            if (mask.GenerateFiberInfill)
            {
                GenerateFiberInfill = mask.GenerateFiberInfill;
            }

            // The branch follows the mask's flag, not the resulting property. With an inherited
            // true and a mask false, the property stays true while only InsetXPCount is taken from
            // the mask.
            if (!mask.GenerateFiberPerimeters)
            {
                InsetXPCount = mask.InsetXPCount;
            }
            else
            {
                InsetFOuterCount = mask.InsetFOuterCount;
                InsetFInnerCount = mask.InsetFInnerCount;
                InsetXPOuterWithFiberCount = mask.InsetXPOuterWithFiberCount;
                InsetXPInnerWithFiberCount = mask.InsetXPInnerWithFiberCount;
            }

            // Keyed on the mask's flag again: fiber infill parameters come from the mask only when
            // it requests fiber infill; otherwise the four plastic cellular settings do.
            if (mask.GenerateFiberInfill)
            {
                InfillFType = mask.InfillFType;
                // Each case copies the whole group for its type, including CELLULAR_TETRAGRID,
                // which the layup path lacks; no case copies the anisogrid rib placement.
                switch (mask.InfillFType)
                {
                    case FiberInfillType.SOLID:
                        InfillFSolidAngleList = mask.InfillFSolidAngleList;
                        break;
                    case FiberInfillType.CELLULAR_RHOMBIC:
                        InfillFRhombicFillDensity = mask.InfillFRhombicFillDensity;
                        InfillFRhombicFirstRibAngle = mask.InfillFRhombicFirstRibAngle;
                        InfillFRhombicSecondRibAngle = mask.InfillFRhombicSecondRibAngle;
                        break;
                    case FiberInfillType.CELLULAR_ISOGRID:
                        InfillFIsogridFillDensity = mask.InfillFIsogridFillDensity;
                        InfillFIsogridFillAngle = mask.InfillFIsogridFillAngle;
                        break;
                    case FiberInfillType.CELLULAR_ANISOGRID:
                        InfillFAnisogridFillDensity = mask.InfillFAnisogridFillDensity;
                        InfillFAnisogridFillAngle = mask.InfillFAnisogridFillAngle;
                        break;
                    case FiberInfillType.CELLULAR_TETRAGRID:
                        InfillFTetragridFillDensity = mask.InfillFTetragridFillDensity;
                        InfillFTetragridFillAngle = mask.InfillFTetragridFillAngle;
                        InfillFTetragridRibsAngle = mask.InfillFTetragridRibsAngle;
                        InfillFTetragridSideAngle = mask.InfillFTetragridSideAngle;
                        break;
                    // Any other FiberInfillType value throws ArgumentOutOfRangeException after the
                    // fiber flags, the perimeter counts and InfillFType have already been written.
                    // When called from the mask constructor, the exception escapes that
                    // constructor.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                // Type, density, angle step and angle are written as a group, so the plastic fill
                // settings all come from the same mask.
                InfillPCellularFillType = mask.InfillPCellularFillType;
                InfillPCellularFillDensity = mask.InfillPCellularFillDensity;
                InfillPCellularFillAngleStep = mask.InfillPCellularFillAngleStep;
                InfillPCellularFillAngle = mask.InfillPCellularFillAngle;

            }
        }

        /// <summary>
        /// Covers everything an internal mask does and also sets the solid bottom/top layer count
        /// and Inset0Count. SetInternalMask touches neither of these, so the two extra assignments
        /// do not conflict with it.
        /// </summary>
        private void CreateFullFromMask(MaskPart mask)
        {
            SetInternalMask(mask);
            InfillSBottomTopLayerCount = mask.InfillSBottomTopLayerCount;
            Inset0Count = mask.Inset0Count;
        }

        /// <summary>
        /// For every setting, the profile's Over value wins when it is non-null, and the base value
        /// is used otherwise. An override of zero, false or empty text still wins, since ?? tests
        /// only for null. Each settable property declared above is assigned here, so a new property
        /// needs a line here and in the copy overload, or it stays at its default.
        /// </summary>
        private void CreateFromProfile(Profile profile)
        {
            // An override of false wins over a base of true, so an override can switch the brim
            // off, not only on.
            GenerateBrim = profile.GenerateBrimOver ?? profile.GenerateBrim;
            GenerateBrimInHoles = profile.GenerateBrimInHolesOver ?? profile.GenerateBrimInHoles;
            BrimEWCoeff = profile.BrimEWCoeffOver ?? profile.BrimEWCoeff;
            BrimExtrusionMultP = profile.BrimExtrusionMultPOver ?? profile.BrimExtrusionMultP;
            BrimLoops = profile.BrimLoopsOver ?? profile.BrimLoops;
            BrimDistanceToPart = profile.BrimDistanceToPartOver ?? profile.BrimDistanceToPart;
            InfillFCellularEW = profile.InfillFCellularEWOver ?? profile.InfillFCellularEW;
            InfillFCellularExtrusionFPercent = profile.InfillFCellularExtrusionFPercentOver ?? profile.InfillFCellularExtrusionFPercent;
            InfillFCellularSpeedCoeff = profile.InfillFCellularSpeedCoeffOver ?? profile.InfillFCellularSpeedCoeff;
            InfillFCellularMinSegmentLength = profile.InfillFCellularMinSegmentLengthOver ?? profile.InfillFCellularMinSegmentLength;
            InfillFCellularExtendIntoPerimeters = profile.InfillFCellularExtendIntoPerimetersOver ?? profile.InfillFCellularExtendIntoPerimeters;
            InfillPCellularExtrusionMultP = profile.InfillPCellularExtrusionMultPOver ?? profile.InfillPCellularExtrusionMultP;
            InfillPCellularEWCoeff = profile.InfillPCellularEWCoeffOver ?? profile.InfillPCellularEWCoeff;
            InfillPCellularFillType = profile.InfillPCellularFillTypeOver ?? profile.InfillPCellularFillType;
            InfillPCellularFillDensity = profile.InfillPCellularFillDensityOver ?? profile.InfillPCellularFillDensity;
            InfillPCellularFillAngle = profile.InfillPCellularFillAngleOver ?? profile.InfillPCellularFillAngle;
            InfillPCellularFillAngleStep = profile.InfillPCellularFillAngleStepOver ?? profile.InfillPCellularFillAngleStep;
            InfillPCellularSpeed = profile.InfillPCellularSpeedOver ?? profile.InfillPCellularSpeed;
            Inset0ExtrusionMultP = profile.Inset0ExtrusionMultPOver ?? profile.Inset0ExtrusionMultP;
            Inset0EWCoeff = profile.Inset0EWCoeffOver ?? profile.Inset0EWCoeff;
            Inset0Count = profile.Inset0CountOver ?? profile.Inset0Count;
            Inset0Speed = profile.Inset0SpeedOver ?? profile.Inset0Speed;
            OuterContourExpansion = profile.OuterContourExpansionOver ?? profile.OuterContourExpansion;
            HolesExpansion = profile.HolesExpansionOver ?? profile.HolesExpansion;
            FLExtrusionMultP = profile.FLExtrusionMultPOver ?? profile.FLExtrusionMultP;
            FLEWCoeff = profile.FLEWCoeffOver ?? profile.FLEWCoeff;
            FLThickness = profile.FLThicknessOver ?? profile.FLThickness;
            FLSpeed = profile.FLSpeedOver ?? profile.FLSpeed;
            GenerateSupportTopInterface = profile.GenerateSupportTopInterfaceOver ?? profile.GenerateSupportTopInterface;
            GenerateSupportBottomInterface = profile.GenerateSupportBottomInterfaceOver ?? profile.GenerateSupportBottomInterface;
            SupportTopInterfaceLayerCount = profile.SupportTopInterfaceLayerCountOver ?? profile.SupportTopInterfaceLayerCount;
            SupportBottomInterfaceLayerCount = profile.SupportBottomInterfaceLayerCountOver ?? profile.SupportBottomInterfaceLayerCount;
            SupportInterfaceExtrusionMultrP = profile.SupportInterfaceExtrusionMultrPOver ?? profile.SupportInterfaceExtrusionMultrP;
            SupportInterfaceShellLoopsCount = profile.SupportInterfaceShellLoopsCountOver ?? profile.SupportInterfaceShellLoopsCount;
            SupportInterfaceEWCoeff = profile.SupportInterfaceEWCoeffOver ?? profile.SupportInterfaceEWCoeff;
            SupportInterfaceFillDensity = profile.SupportInterfaceFillDensityOver ?? profile.SupportInterfaceFillDensity;
            SupportInterfaceSpeed = profile.SupportInterfaceSpeedOver ?? profile.SupportInterfaceSpeed;
            SupportInterfaceFillType = profile.SupportInterfaceFillTypeOver ?? profile.SupportInterfaceFillType;
            MacroLayerHeight = profile.MacroLayerHeightOver ?? profile.MacroLayerHeight;
            Inset0RatioToMacro = profile.Inset0RatioToMacroOver ?? profile.Inset0RatioToMacro;
            InsetXPRatioToMacro = profile.InsetXPRatioToMacroOver ?? profile.InsetXPRatioToMacro;
            InfillRatioToMacro = profile.InfillRatioToMacroOver ?? profile.InfillRatioToMacro;
            SupportThickRatioToMacro = profile.SupportThickRatioToMacroOver ?? profile.SupportThickRatioToMacro;
            DoZHop = profile.DoZHopOver ?? profile.DoZHop;
            DoAvoidCrossingPerimeters = profile.DoAvoidCrossingPerimetersOver ?? profile.DoAvoidCrossingPerimeters;
            AvoidCrossingInnerOffsetCoeff = profile.AvoidCrossingInnerOffsetCoeffOver ?? profile.AvoidCrossingInnerOffsetCoeff;
            AvoidCrossingOuterOffsetCoeff = profile.AvoidCrossingOuterOffsetCoeffOver ?? profile.AvoidCrossingOuterOffsetCoeff;
            DoRetractOnlyWhenCrossingPerimeters = profile.DoRetractOnlyWhenCrossingPerimetersOver ?? profile.DoRetractOnlyWhenCrossingPerimeters;
            DoRetractOnLayerChange = profile.DoRetractOnLayerChangeOver ?? profile.DoRetractOnLayerChange;
            DoCoastAtEnd = profile.DoCoastAtEndOver ?? profile.DoCoastAtEnd;
            DoWipeNozzle = profile.DoWipeNozzleOver ?? profile.DoWipeNozzle;
            InfillExtensionIntoPerimeters = profile.InfillExtensionIntoPerimetersOver ?? profile.InfillExtensionIntoPerimeters;
            MinLayerTimeForSlowing = profile.MinLayerTimeForSlowingOver ?? profile.MinLayerTimeForSlowing;
            TrimGapRatio = profile.TrimGapRatioOver ?? profile.TrimGapRatio;
            StartGCode = profile.StartGCodeOver ?? profile.StartGCode;
            EndGCode = profile.EndGCodeOver ?? profile.EndGCode;
            GenerateOverhangInsets = profile.GenerateOverhangInsetsOver ?? profile.GenerateOverhangInsets;
            OverhangInsetPFlowMultiplier = profile.OverhangInsetPFlowMultiplierOver ?? profile.OverhangInsetPFlowMultiplier;
            OverhangInsetPSpeed = profile.OverhangInsetPSpeedOver ?? profile.OverhangInsetPSpeed;
            OverhangInfillTemperatureShift = profile.OverhangInfillTemperatureShiftOver ?? profile.OverhangInfillTemperatureShift;
            GenerateOverhangInfill = profile.GenerateOverhangInfillOver ?? profile.GenerateOverhangInfill;
            OverhangInfillPExtrusionMult = profile.OverhangInfillPExtrusionMultOver ?? profile.OverhangInfillPExtrusionMult;
            OverhangInfillPSpeed = profile.OverhangInfillPSpeedOver ?? profile.OverhangInfillPSpeed;
            OverhangInfillPFanSpeed = profile.OverhangInfillPFanSpeedOver ?? profile.OverhangInfillPFanSpeed;
            OverhangInfillPOverrideFanSpeed = profile.OverhangInfillPOverrideFanSpeedOver ?? profile.OverhangInfillPOverrideFanSpeed;
            InsetXPExtrusionMultP = profile.InsetXPExtrusionMultPOver ?? profile.InsetXPExtrusionMultP;
            InsetXPEWCoeff = profile.InsetXPEWCoeffOver ?? profile.InsetXPEWCoeff;
            InsetXPCount = profile.InsetXPCountOver ?? profile.InsetXPCount;
            InsetXPSpeed = profile.InsetXPSpeedOver ?? profile.InsetXPSpeed;
            FiberDoZHopAfterCut = profile.FiberDoZHopAfterCutOver ?? profile.FiberDoZHopAfterCut;
            FiberPrintOrder = profile.FiberPrintOrderOver ?? profile.FiberPrintOrder;
            FiberStartMaxSpeed = profile.FiberStartMaxSpeedOver ?? profile.FiberStartMaxSpeed;
            FiberStartMinSpeed = profile.FiberStartMinSpeedOver ?? profile.FiberStartMinSpeed;
            FiberStartMinLimitSpeed = profile.FiberStartMinLimitSpeedOver ?? profile.FiberStartMinLimitSpeed;
            FiberNormalMaxSpeed = profile.FiberNormalMaxSpeedOver ?? profile.FiberNormalMaxSpeed;
            FiberNormalMinSpeed = profile.FiberNormalMinSpeedOver ?? profile.FiberNormalMinSpeed;
            FiberNormalMinLimitSpeed = profile.FiberNormalMinLimitSpeedOver ?? profile.FiberNormalMinLimitSpeed;
            FiberFinishMaxSpeed = profile.FiberFinishMaxSpeedOver ?? profile.FiberFinishMaxSpeed;
            FiberFinishMinSpeed = profile.FiberFinishMinSpeedOver ?? profile.FiberFinishMinSpeed;
            FiberFinishMinLimitSpeed = profile.FiberFinishMinLimitSpeedOver ?? profile.FiberFinishMinLimitSpeed;
            OverrideCorrectionSegmentSpeed = profile.OverrideCorrectionSegmentSpeedOver ?? profile.OverrideCorrectionSegmentSpeed;
            CorrectionMoveSpeed = profile.CorrectionMoveSpeedOver ?? profile.CorrectionMoveSpeed;
            CorrectionMoveFiberFeedrate = profile.CorrectionMoveFiberFeedrateOver ?? profile.CorrectionMoveFiberFeedrate;
            FiberMinRadius = profile.FiberMinRadiusOver ?? profile.FiberMinRadius;
            FiberMaxArcSegmentLength = profile.FiberMaxArcSegmentLengthOver ?? profile.FiberMaxArcSegmentLength;
            FiberStartLength = profile.FiberStartLengthOver ?? profile.FiberStartLength;
            FiberSlowLength = profile.FiberSlowLengthOver ?? profile.FiberSlowLength;
            FiberTensionLength = profile.FiberTensionLengthOver ?? profile.FiberTensionLength;
            FiberTensionFeedrate = profile.FiberTensionFeedrateOver ?? profile.FiberTensionFeedrate;
            FiberTensionReleaseFraction = profile.FiberTensionReleaseFractionOver ?? profile.FiberTensionReleaseFraction;
            FiberAfterCutExtrusionMultP = profile.FiberAfterCutExtrusionMultPOver ?? profile.FiberAfterCutExtrusionMultP;
            GenerateFiberInfill = profile.GenerateFiberInfillOver ?? profile.GenerateFiberInfill;
            InfillFType = profile.InfillFTypeOver ?? profile.InfillFType;
            InfillFRhombicFillDensity = profile.InfillFRhombicFillDensityOver ?? profile.InfillFRhombicFillDensity;
            InfillFRhombicFirstRibAngle = profile.InfillFRhombicFirstRibAngleOver ?? profile.InfillFRhombicFirstRibAngle;
            InfillFRhombicSecondRibAngle = profile.InfillFRhombicSecondRibAngleOver ?? profile.InfillFRhombicSecondRibAngle;
            InfillFAnisogridFillDensity = profile.InfillFAnisogridFillDensityOver ?? profile.InfillFAnisogridFillDensity;
            InfillFAnisogridFillAngle = profile.InfillFAnisogridFillAngleOver ?? profile.InfillFAnisogridFillAngle;
            InfillFAnisogridRibsAngle = profile.InfillFAnisogridRibsAngleOver ?? profile.InfillFAnisogridRibsAngle;
            InfillFIsogridFillDensity = profile.InfillFIsogridFillDensityOver ?? profile.InfillFIsogridFillDensity;
            InfillFIsogridFillAngle = profile.InfillFIsogridFillAngleOver ?? profile.InfillFIsogridFillAngle;
            // The angle string is stored raw and parsed only later by GetTrueAngles, so an invalid
            // override is accepted here and appears later as the single 0 angle fallback.
            InfillFSolidAngleList = profile.InfillFSolidAngleListOver ?? profile.InfillFSolidAngleList;
            InfillFAnisogridRibPlacement = profile.InfillFAnisogridRibPlacementOver ?? profile.InfillFAnisogridRibPlacement;
            InfillFTetragridFillDensity = profile.InfillFTetragridFillDensityOver ?? profile.InfillFTetragridFillDensity;
            InfillFTetragridFillAngle = profile.InfillFTetragridFillAngleOver ?? profile.InfillFTetragridFillAngle;
            InfillFTetragridRibsAngle = profile.InfillFTetragridRibsAngleOver ?? profile.InfillFTetragridRibsAngle;
            InfillFTetragridSideAngle = profile.InfillFTetragridSideAngleOver ?? profile.InfillFTetragridSideAngle;
            GenerateFiberPerimeters = profile.GenerateFiberPerimetersOver ?? profile.GenerateFiberPerimeters;
            InsetFOuterCount = profile.InsetFOuterCountOver ?? profile.InsetFOuterCount;
            InsetFInnerCount = profile.InsetFInnerCountOver ?? profile.InsetFInnerCount;
            InsetXPOuterWithFiberCount = profile.InsetXPOuterWithFiberCountOver ?? profile.InsetXPOuterWithFiberCount;
            InsetXPInnerWithFiberCount = profile.InsetXPInnerWithFiberCountOver ?? profile.InsetXPInnerWithFiberCount;
            InsetXFEW = profile.InsetXFEWOver ?? profile.InsetXFEW;
            InsetXFExtrusionFPercent = profile.InsetXFExtrusionFPercentOver ?? profile.InsetXFExtrusionFPercent;
            InsetXFSpeedCoeff = profile.InsetXFSpeedCoeffOver ?? profile.InsetXFSpeedCoeff;
            MinimumPerimeterLength = profile.MinimumPerimeterLengthOver ?? profile.MinimumPerimeterLength;
            GenerateSkirt = profile.GenerateSkirtOver ?? profile.GenerateSkirt;
            SkirtExtrusionMultP = profile.SkirtExtrusionMultPOver ?? profile.SkirtExtrusionMultP;
            SkirtDistance = profile.SkirtDistanceOver ?? profile.SkirtDistance;
            SkirtLoops = profile.SkirtLoopsOver ?? profile.SkirtLoops;
            InfillFSolidEW = profile.InfillFSolidEWOver ?? profile.InfillFSolidEW;
            InfillFSolidExtrusionFPercent = profile.InfillFSolidExtrusionFPercentOver ?? profile.InfillFSolidExtrusionFPercent;
            InfillFSolidSpeedCoeff = profile.InfillFSolidSpeedCoeffOver ?? profile.InfillFSolidSpeedCoeff;
            InfillFSolidMinSegmentLength = profile.InfillFSolidMinSegmentLengthOver ?? profile.InfillFSolidMinSegmentLength;
            InfillFSolidExtendIntoPerimeters = profile.InfillFSolidExtendIntoPerimetersOver ?? profile.InfillFSolidExtendIntoPerimeters;
            InfillPSolidExtrusionMultP = profile.InfillPSolidExtrusionMultPOver ?? profile.InfillPSolidExtrusionMultP;
            InfillPSolidEWCoeff = profile.InfillPSolidEWCoeffOver ?? profile.InfillPSolidEWCoeff;
            InfillSBottomTopLayerCount = profile.InfillSBottomTopLayerCountOver ?? profile.InfillSBottomTopLayerCount;
            InfillPSolidFillAngle = profile.InfillPSolidFillAngleOver ?? profile.InfillPSolidFillAngle;
            InfillPSolidFillAngleStep = profile.InfillPSolidFillAngleStepOver ?? profile.InfillPSolidFillAngleStep;
            InfillPSolidDoThinLayersOnTop = profile.InfillPSolidDoThinLayersOnTopOver ?? profile.InfillPSolidDoThinLayersOnTop;
            InfillPSolidSpeed = profile.InfillPSolidSpeedOver ?? profile.InfillPSolidSpeed;
            GenerateSupport = profile.GenerateSupportOver ?? profile.GenerateSupport;
            SupportExtrusionMultP = profile.SupportExtrusionMultPOver ?? profile.SupportExtrusionMultP;
            SupportEWCoeff = profile.SupportEWCoeffOver ?? profile.SupportEWCoeff;
            SupportFillType = profile.SupportFillTypeOver ?? profile.SupportFillType;
            SupportFillDensity = profile.SupportFillDensityOver ?? profile.SupportFillDensity;
            SupportFillAngle = profile.SupportFillAngleOver ?? profile.SupportFillAngle;
            SupportShellLoopsCount = profile.SupportShellLoopsCountOver ?? profile.SupportShellLoopsCount;
            SupportSpeed = profile.SupportSpeedOver ?? profile.SupportSpeed;
            SupportDoAirgaps = profile.SupportDoAirgapsOver ?? profile.SupportDoAirgaps;
            SupportAirGapTop = profile.SupportAirGapTopOver ?? profile.SupportAirGapTop;
            SupportAirGapBottom = profile.SupportAirGapBottomOver ?? profile.SupportAirGapBottom;
            SupportXYDistance = profile.SupportXYDistanceOver ?? profile.SupportXYDistance;
            SupportExpansion = profile.SupportExpansionOver ?? profile.SupportExpansion;
            SelfSupportDistanceCoeff = profile.SelfSupportDistanceCoeffOver ?? profile.SelfSupportDistanceCoeff;
            GenerateInternalSupport = profile.GenerateInternalSupportOver ?? profile.GenerateInternalSupport;
            GenerateWipeTower = profile.GenerateWipeTowerOver ?? profile.GenerateWipeTower;
            WipeTowerPosX = profile.WipeTowerPosXOver ?? profile.WipeTowerPosX;
            WipeTowerPosY = profile.WipeTowerPosYOver ?? profile.WipeTowerPosY;
            WipeTowerWidth = profile.WipeTowerWidthOver ?? profile.WipeTowerWidth;
            WipeTowerLength = profile.WipeTowerLengthOver ?? profile.WipeTowerLength;
            WipeTowerLoopsCount = profile.WipeTowerLoopsCountOver ?? profile.WipeTowerLoopsCount;
            WipeTowerBrimLoopsCount = profile.WipeTowerBrimLoopsCountOver ?? profile.WipeTowerBrimLoopsCount;
        }

        /// <summary>
        /// Copies every settable property from an already resolved instance, with no override
        /// lookup. The properties scaled by 1000 are not copied, because they follow from the
        /// copied doubles. Reads go through the virtual getters, so a derived source's overrides
        /// decide what is copied, and a null source throws NullReferenceException at the first
        /// read.
        /// </summary>
        private void CreateFromProfile(ProfileTotalBase profile)
        {
            GenerateBrim = profile.GenerateBrim;
            GenerateBrimInHoles = profile.GenerateBrimInHoles;
            BrimEWCoeff = profile.BrimEWCoeff;
            BrimExtrusionMultP = profile.BrimExtrusionMultP;
            BrimLoops = profile.BrimLoops;
            BrimDistanceToPart = profile.BrimDistanceToPart;
            InfillFCellularEW = profile.InfillFCellularEW;
            InfillFCellularExtrusionFPercent = profile.InfillFCellularExtrusionFPercent;
            InfillFCellularSpeedCoeff = profile.InfillFCellularSpeedCoeff;
            InfillFCellularMinSegmentLength = profile.InfillFCellularMinSegmentLength;
            InfillFCellularExtendIntoPerimeters = profile.InfillFCellularExtendIntoPerimeters;
            InfillPCellularExtrusionMultP = profile.InfillPCellularExtrusionMultP;
            InfillPCellularEWCoeff = profile.InfillPCellularEWCoeff;
            InfillPCellularFillType = profile.InfillPCellularFillType;
            InfillPCellularFillDensity = profile.InfillPCellularFillDensity;
            InfillPCellularFillAngle = profile.InfillPCellularFillAngle;
            InfillPCellularFillAngleStep = profile.InfillPCellularFillAngleStep;
            InfillPCellularSpeed = profile.InfillPCellularSpeed;
            Inset0ExtrusionMultP = profile.Inset0ExtrusionMultP;
            Inset0EWCoeff = profile.Inset0EWCoeff;
            Inset0Count = profile.Inset0Count;
            Inset0Speed = profile.Inset0Speed;
            OuterContourExpansion = profile.OuterContourExpansion;
            HolesExpansion = profile.HolesExpansion;
            FLExtrusionMultP = profile.FLExtrusionMultP;
            FLEWCoeff = profile.FLEWCoeff;
            FLThickness = profile.FLThickness;
            FLSpeed = profile.FLSpeed;
            GenerateSupportTopInterface = profile.GenerateSupportTopInterface;
            GenerateSupportBottomInterface = profile.GenerateSupportBottomInterface;
            SupportTopInterfaceLayerCount = profile.SupportTopInterfaceLayerCount;
            SupportBottomInterfaceLayerCount = profile.SupportBottomInterfaceLayerCount;
            SupportInterfaceExtrusionMultrP = profile.SupportInterfaceExtrusionMultrP;
            SupportInterfaceShellLoopsCount = profile.SupportInterfaceShellLoopsCount;
            SupportInterfaceEWCoeff = profile.SupportInterfaceEWCoeff;
            SupportInterfaceFillDensity = profile.SupportInterfaceFillDensity;
            SupportInterfaceSpeed = profile.SupportInterfaceSpeed;
            SupportInterfaceFillType = profile.SupportInterfaceFillType;
            MacroLayerHeight = profile.MacroLayerHeight;
            Inset0RatioToMacro = profile.Inset0RatioToMacro;
            InsetXPRatioToMacro = profile.InsetXPRatioToMacro;
            InfillRatioToMacro = profile.InfillRatioToMacro;
            SupportThickRatioToMacro = profile.SupportThickRatioToMacro;
            DoZHop = profile.DoZHop;
            DoAvoidCrossingPerimeters = profile.DoAvoidCrossingPerimeters;
            AvoidCrossingInnerOffsetCoeff = profile.AvoidCrossingInnerOffsetCoeff;
            AvoidCrossingOuterOffsetCoeff = profile.AvoidCrossingOuterOffsetCoeff;
            DoRetractOnlyWhenCrossingPerimeters = profile.DoRetractOnlyWhenCrossingPerimeters;
            DoRetractOnLayerChange = profile.DoRetractOnLayerChange;
            DoCoastAtEnd = profile.DoCoastAtEnd;
            DoWipeNozzle = profile.DoWipeNozzle;
            InfillExtensionIntoPerimeters = profile.InfillExtensionIntoPerimeters;
            MinLayerTimeForSlowing = profile.MinLayerTimeForSlowing;
            TrimGapRatio = profile.TrimGapRatio;
            StartGCode = profile.StartGCode;
            EndGCode = profile.EndGCode;
            GenerateOverhangInsets = profile.GenerateOverhangInsets;
            OverhangInsetPFlowMultiplier = profile.OverhangInsetPFlowMultiplier;
            OverhangInsetPSpeed = profile.OverhangInsetPSpeed;
            OverhangInfillTemperatureShift = profile.OverhangInfillTemperatureShift;
            GenerateOverhangInfill = profile.GenerateOverhangInfill;
            OverhangInfillPExtrusionMult = profile.OverhangInfillPExtrusionMult;
            OverhangInfillPSpeed = profile.OverhangInfillPSpeed;
            OverhangInfillPFanSpeed = profile.OverhangInfillPFanSpeed;
            OverhangInfillPOverrideFanSpeed = profile.OverhangInfillPOverrideFanSpeed;
            InsetXPExtrusionMultP = profile.InsetXPExtrusionMultP;
            InsetXPEWCoeff = profile.InsetXPEWCoeff;
            InsetXPCount = profile.InsetXPCount;
            InsetXPSpeed = profile.InsetXPSpeed;
            FiberDoZHopAfterCut = profile.FiberDoZHopAfterCut;
            FiberPrintOrder = profile.FiberPrintOrder;
            FiberStartMaxSpeed = profile.FiberStartMaxSpeed;
            FiberStartMinSpeed = profile.FiberStartMinSpeed;
            FiberStartMinLimitSpeed = profile.FiberStartMinLimitSpeed;
            FiberNormalMaxSpeed = profile.FiberNormalMaxSpeed;
            FiberNormalMinSpeed = profile.FiberNormalMinSpeed;
            FiberNormalMinLimitSpeed = profile.FiberNormalMinLimitSpeed;
            FiberFinishMaxSpeed = profile.FiberFinishMaxSpeed;
            FiberFinishMinSpeed = profile.FiberFinishMinSpeed;
            FiberFinishMinLimitSpeed = profile.FiberFinishMinLimitSpeed;
            OverrideCorrectionSegmentSpeed = profile.OverrideCorrectionSegmentSpeed;
            CorrectionMoveSpeed = profile.CorrectionMoveSpeed;
            CorrectionMoveFiberFeedrate = profile.CorrectionMoveFiberFeedrate;
            FiberMinRadius = profile.FiberMinRadius;
            FiberMaxArcSegmentLength = profile.FiberMaxArcSegmentLength;
            FiberStartLength = profile.FiberStartLength;
            FiberSlowLength = profile.FiberSlowLength;
            FiberTensionLength = profile.FiberTensionLength;
            FiberTensionFeedrate = profile.FiberTensionFeedrate;
            FiberTensionReleaseFraction = profile.FiberTensionReleaseFraction;
            FiberAfterCutExtrusionMultP = profile.FiberAfterCutExtrusionMultP;
            GenerateFiberInfill = profile.GenerateFiberInfill;
            InfillFType = profile.InfillFType;
            InfillFRhombicFillDensity = profile.InfillFRhombicFillDensity;
            InfillFRhombicFirstRibAngle = profile.InfillFRhombicFirstRibAngle;
            InfillFRhombicSecondRibAngle = profile.InfillFRhombicSecondRibAngle;
            InfillFAnisogridFillDensity = profile.InfillFAnisogridFillDensity;
            InfillFAnisogridFillAngle = profile.InfillFAnisogridFillAngle;
            InfillFAnisogridRibsAngle = profile.InfillFAnisogridRibsAngle;
            InfillFIsogridFillDensity = profile.InfillFIsogridFillDensity;
            InfillFIsogridFillAngle = profile.InfillFIsogridFillAngle;
            InfillFSolidAngleList = profile.InfillFSolidAngleList;
            InfillFAnisogridRibPlacement = profile.InfillFAnisogridRibPlacement;
            InfillFTetragridFillDensity = profile.InfillFTetragridFillDensity;
            InfillFTetragridFillAngle = profile.InfillFTetragridFillAngle;
            InfillFTetragridRibsAngle = profile.InfillFTetragridRibsAngle;
            InfillFTetragridSideAngle = profile.InfillFTetragridSideAngle;
            GenerateFiberPerimeters = profile.GenerateFiberPerimeters;
            InsetFOuterCount = profile.InsetFOuterCount;
            InsetFInnerCount = profile.InsetFInnerCount;
            InsetXPOuterWithFiberCount = profile.InsetXPOuterWithFiberCount;
            InsetXPInnerWithFiberCount = profile.InsetXPInnerWithFiberCount;
            InsetXFEW = profile.InsetXFEW;
            InsetXFExtrusionFPercent = profile.InsetXFExtrusionFPercent;
            InsetXFSpeedCoeff = profile.InsetXFSpeedCoeff;
            MinimumPerimeterLength = profile.MinimumPerimeterLength;
            GenerateSkirt = profile.GenerateSkirt;
            SkirtExtrusionMultP = profile.SkirtExtrusionMultP;
            SkirtDistance = profile.SkirtDistance;
            SkirtLoops = profile.SkirtLoops;
            InfillFSolidEW = profile.InfillFSolidEW;
            InfillFSolidExtrusionFPercent = profile.InfillFSolidExtrusionFPercent;
            InfillFSolidSpeedCoeff = profile.InfillFSolidSpeedCoeff;
            InfillFSolidMinSegmentLength = profile.InfillFSolidMinSegmentLength;
            InfillFSolidExtendIntoPerimeters = profile.InfillFSolidExtendIntoPerimeters;
            InfillPSolidExtrusionMultP = profile.InfillPSolidExtrusionMultP;
            InfillPSolidEWCoeff = profile.InfillPSolidEWCoeff;
            InfillSBottomTopLayerCount = profile.InfillSBottomTopLayerCount;
            InfillPSolidFillAngle = profile.InfillPSolidFillAngle;
            InfillPSolidFillAngleStep = profile.InfillPSolidFillAngleStep;
            InfillPSolidDoThinLayersOnTop = profile.InfillPSolidDoThinLayersOnTop;
            InfillPSolidSpeed = profile.InfillPSolidSpeed;
            GenerateSupport = profile.GenerateSupport;
            SupportExtrusionMultP = profile.SupportExtrusionMultP;
            SupportEWCoeff = profile.SupportEWCoeff;
            SupportFillType = profile.SupportFillType;
            SupportFillDensity = profile.SupportFillDensity;
            SupportFillAngle = profile.SupportFillAngle;
            SupportShellLoopsCount = profile.SupportShellLoopsCount;
            SupportSpeed = profile.SupportSpeed;
            SupportDoAirgaps = profile.SupportDoAirgaps;
            SupportAirGapTop = profile.SupportAirGapTop;
            SupportAirGapBottom = profile.SupportAirGapBottom;
            SupportXYDistance = profile.SupportXYDistance;
            SupportExpansion = profile.SupportExpansion;
            SelfSupportDistanceCoeff = profile.SelfSupportDistanceCoeff;
            GenerateInternalSupport = profile.GenerateInternalSupport;
            GenerateWipeTower = profile.GenerateWipeTower;
            WipeTowerPosX = profile.WipeTowerPosX;
            WipeTowerPosY = profile.WipeTowerPosY;
            WipeTowerWidth = profile.WipeTowerWidth;
            WipeTowerLength = profile.WipeTowerLength;
            WipeTowerLoopsCount = profile.WipeTowerLoopsCount;
            WipeTowerBrimLoopsCount = profile.WipeTowerBrimLoopsCount;
        }
    }
}
