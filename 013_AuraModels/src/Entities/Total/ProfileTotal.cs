/*
 * Derives per-feature extrusion values for a print profile from the extruder and material pair
 * supplied for each feature, and exposes them as read-only computed properties. Every public
 * constructor hands ten SEM totals to Calculate, which runs one calculation per feature in a fixed
 * order: plastic insets, plastic infill, support, brim, skirt, and then the fiber features only
 * when fiber perimeters or fiber infill are enabled. Coefficients, ratios, multipliers and
 * switches such as GenerateBrim come from ProfileTotalBase and are only read here. The results
 * feed the layer-aware getters at the end, which choose between regular and FL widths by layer
 * index.
 */
using Aura.Models.DTO.Engine.PrintLayer;
using Aura.Models.DTO.Settings;
using Aura.Models.Entities.Project;
using Aura.Util.Extensions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Aura.Models.Entities.Total {
    /// <summary>
    /// Computed values exist only after a public constructor has run Calculate. Nothing in this
    /// class recomputes them afterwards, so a changed base setting needs a new instance.
    /// </summary>
    public class ProfileTotal : ProfileTotalBase {
        #region Init
        /// <summary>
        /// Runs no calculation, so every computed property keeps its default of 0 unless a derived
        /// class sets it.
        /// </summary>
        protected ProfileTotal() : base() { }
        /// <summary>
        /// Takes each feature's SEM total directly instead of reading them from a SettingsSetTotal.
        /// The base constructor has already received the profile when Calculate starts reading its
        /// settings.
        /// </summary>
        public ProfileTotal(Profile profile, SEMPlasticTotal inset0SEM, SEMPlasticTotal insetXPSEM, SEMPlasticTotal infillPSEM, SEMPlasticTotal infillPCellularSEM, SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM, SEMPlasticTotal brimSEM, SEMPlasticTotal skirtSEM, SEMCompositeTotal insetXFSEM, SEMCompositeTotal infillFSEM) : base(profile) {
            Calculate(inset0SEM, insetXPSEM, infillPSEM, infillPCellularSEM, supportSEM, supportInterfaceSEM, brimSEM, skirtSEM, insetXFSEM, infillFSEM);
        }
        /// <summary>
        /// Reads the ten SEM totals from settingsSet but takes the profile separately, so the
        /// settings read during Calculate come from the profile argument, not from
        /// settingsSet.Profile.
        /// </summary>
        public ProfileTotal(SettingsSetTotal settingsSet, Profile profile)
            : base(profile) {
            // Each SEM property maps one-to-one onto a Calculate parameter, with two exceptions:
            // InfillPSolidSEM fills infillPSEM, and InfillFSEM feeds both fiber infill steps.
            Calculate(settingsSet.Inset0SEM,
                settingsSet.InsetXPSEM,
                settingsSet.InfillPSolidSEM,
                settingsSet.InfillPCellularSEM,
                settingsSet.SupportSEM,
                settingsSet.SupportInterfaceSEM,
                settingsSet.BrimSEM,
                settingsSet.SkirtSEM,
                settingsSet.InsetXFSEM,
                settingsSet.InfillFSEM);
        }

        /// <summary>
        /// Performs the same calculation, but takes the profile from settingsSet and passes a
        /// MaskPart to the base constructor. Whatever the base does with the mask is finished
        /// before Calculate reads any settings.
        /// </summary>
        public ProfileTotal(SettingsSetTotal settingsSet,
            MaskPart mask)
    : base(settingsSet.Profile, mask) {
            Calculate(settingsSet.Inset0SEM,
                settingsSet.InsetXPSEM,
                settingsSet.InfillPSolidSEM,
                settingsSet.InfillPCellularSEM,
                settingsSet.SupportSEM,
                settingsSet.SupportInterfaceSEM,
                settingsSet.BrimSEM,
                settingsSet.SkirtSEM,
                settingsSet.InsetXFSEM,
                settingsSet.InfillFSEM);
        }


        /// <summary>
        /// Uses the same SEM mapping for a LayupRule; only the base construction differs.
        /// </summary>
        public ProfileTotal(SettingsSetTotal settingsSet,
            LayupRule layupRule)
          : base(settingsSet.Profile, layupRule) {
            Calculate(settingsSet.Inset0SEM,
                settingsSet.InsetXPSEM,
                settingsSet.InfillPSolidSEM,
                settingsSet.InfillPCellularSEM,
                settingsSet.SupportSEM,
                settingsSet.SupportInterfaceSEM,
                settingsSet.BrimSEM,
                settingsSet.SkirtSEM,
                settingsSet.InsetXFSEM,
                settingsSet.InfillFSEM);
        }
        /// <summary>
        /// Order matters here: SupportCalculate reads Inset0EWUM, so Inset0PlasticCalculate must
        /// run first. Because this method is virtual and called from constructors, an override in a
        /// subclass runs before that subclass's own constructor body. It therefore cannot rely on
        /// fields the subclass sets there.
        /// </summary>
        protected virtual void Calculate(SEMPlasticTotal inset0SEM,
            SEMPlasticTotal insetXPSEM,
            SEMPlasticTotal infillPSEM,
            SEMPlasticTotal infillPCellularSEM,
            SEMPlasticTotal supportSEM,
            SEMPlasticTotal supportInterfaceSEM,
            SEMPlasticTotal brimSEM,
            SEMPlasticTotal skirtSEM,
            SEMCompositeTotal insetXFSEM,
            SEMCompositeTotal infillFSEM) {
            Inset0PlasticCalculate(inset0SEM);
            InsetXPlasticCalculate(insetXPSEM);
            InfillPlasticSolidCalculate(infillPSEM);
            InfillPlasticCellularCalculate(infillPCellularSEM);
            SupportCalculate(supportSEM, supportInterfaceSEM);
            BrimCalculate(brimSEM);
            SkirtCalculate(skirtSEM);
            // Fiber work is skipped entirely when neither flag is set, which leaves every InsetXF
            // and InfillF property at 0. Both infill fiber methods receive the same infillFSEM;
            // solid and cellular differ only in their width and percent settings.
            if (GenerateFiberPerimeters || GenerateFiberInfill) {
                InsetFiberCalculate(insetXFSEM);
                InfillFiberCellularCalculate(infillFSEM);
                InfillFiberSolidCalculate(infillFSEM);
            }
            // Picks the loop count for plastic insets. With fiber perimeters on,
            // InsetXPOuterWithFiberCount replaces InsetXPCount: for example, InsetXPCount 3 and
            // InsetXPOuterWithFiberCount 1 give 1.
            LoopsCountForInsetXP = GenerateFiberPerimeters ? InsetXPOuterWithFiberCount : InsetXPCount;
        }
        #endregion

        #region Mapped
        /// <summary>
        /// Every computed property is NotMapped, so Entity Framework stores no column for it and
        /// the Column order never reaches a table. JsonProperty Order and Display Order give the
        /// same sequence for serialization and display. This one has a private setter, so only
        /// Calculate assigns it.
        /// </summary>
        [NotMapped]
        [Column(Order = 0)]
        [JsonProperty(PropertyName = nameof(LoopsCountForInsetXP), Order = 0)]
        [Display(Order = 0, Name = nameof(LoopsCountForInsetXP))]
        public int LoopsCountForInsetXP { get; private set; }

        [NotMapped]
        [Column(Order = 1)]
        [JsonProperty(PropertyName = nameof(BrimEWUM), Order = 1)]
        [Display(Order = 1, Name = nameof(BrimEWUM))]
        public virtual int BrimEWUM { get; protected set; }
        [NotMapped]
        [Column(Order = 2)]
        [JsonProperty(PropertyName = nameof(BrimExtrusionFilamentPerMM), Order = 2)]
        [Display(Order = 2, Name = nameof(BrimExtrusionFilamentPerMM))]
        public virtual double BrimExtrusionFilamentPerMM { get; protected set; }
        /// <summary>
        /// Returns at once when GenerateBrim is false, so brimSEM is not read and both brim values
        /// stay 0. Otherwise the width comes from BrimEWCoeff and the nozzle diameter. The filament
        /// rate uses FLThicknessUM as the layer height, with the material multiplier scaled by
        /// BrimExtrusionMultP.
        /// </summary>
        protected virtual void BrimCalculate(SEMPlasticTotal brimSEM) {
            if (!GenerateBrim)
                return;
            var extruder = brimSEM.Extruder;
            var material = brimSEM.Material;
            BrimEWUM = ExtrusionCalculator.GetEWPlasticUM(BrimEWCoeff, extruder.NozzleDiameter.ToUM());
            BrimExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * BrimExtrusionMultP, BrimEWUM);
        }

        [NotMapped]
        [Column(Order = 3)]
        [JsonProperty(PropertyName = nameof(InfillPCellularEWUM), Order = 3)]
        [Display(Order = 3, Name = nameof(InfillPCellularEWUM))]
        public virtual int InfillPCellularEWUM { get; protected set; }

        [NotMapped]
        [Column(Order = 4)]
        [JsonProperty(PropertyName = nameof(InfillPCellularExtrusionFilamentPerMM), Order = 4)]
        [Display(Order = 4, Name = nameof(InfillPCellularExtrusionFilamentPerMM))]
        public virtual double InfillPCellularExtrusionFilamentPerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 5)]
        [JsonProperty(PropertyName = nameof(InfillPCellularExtrusionFilamentPerMMFL), Order = 5)]
        [Display(Order = 5, Name = nameof(InfillPCellularExtrusionFilamentPerMMFL))]
        public virtual double InfillPCellularExtrusionFilamentPerMMFL { get; protected set; }
        /// <summary>
        /// Runs unconditionally, so infillPCellularSEM and its Extruder and Material must be
        /// non-null. The regular rate uses MacroLayerHeightUM divided by InfillRatioToMacro as its
        /// height: 300 with a ratio of 2 gives 150. The FL rate keeps the same width but switches
        /// to FLThicknessUM and FLExtrusionMultP.
        /// </summary>
        protected virtual void InfillPlasticCellularCalculate(SEMPlasticTotal infillPCellularSEM) {
            var extruder = infillPCellularSEM.Extruder;
            var material = infillPCellularSEM.Material;
            InfillPCellularEWUM = ExtrusionCalculator.GetEWPlasticUM(InfillPCellularEWCoeff, extruder.NozzleDiameter.ToUM());
            InfillPCellularExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeightUM / InfillRatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * InfillPCellularExtrusionMultP, InfillPCellularEWUM);
            InfillPCellularExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, InfillPCellularEWUM);
        }
        [NotMapped]
        [Column(Order = 6)]
        [JsonProperty(PropertyName = nameof(InfillPSolidEWUM), Order = 6)]
        [Display(Order = 6, Name = nameof(InfillPSolidEWUM))]
        public virtual int InfillPSolidEWUM { get; protected set; }

        [NotMapped]
        [Column(Order = 7)]
        [JsonProperty(PropertyName = nameof(InfillPSolidEWUMFL), Order = 7)]
        [Display(Order = 7, Name = nameof(InfillPSolidEWUMFL))]
        public virtual int InfillPSolidEWUMFL { get; protected set; }

        [NotMapped]
        [Column(Order = 8)]
        [JsonProperty(PropertyName = nameof(InfillPSolidExtrusionFilamentPerMM), Order = 8)]
        [Display(Order = 8, Name = nameof(InfillPSolidExtrusionFilamentPerMM))]
        public virtual double InfillPSolidExtrusionFilamentPerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 9)]
        [JsonProperty(PropertyName = nameof(InfillPSolidExtrusionFilamentPerMMFL), Order = 9)]
        [Display(Order = 9, Name = nameof(InfillPSolidExtrusionFilamentPerMMFL))]
        public virtual double InfillPSolidExtrusionFilamentPerMMFL { get; protected set; }
        /// <summary>
        /// Unlike cellular infill, solid infill gets a separate FL width from GetEWUMFL with
        /// FLEWCoeff. Its FL filament rate is computed from that FL width rather than from
        /// InfillPSolidEWUM. The regular rate divides MacroLayerHeight.ToUM() by
        /// InfillRatioToMacro.
        /// </summary>
        protected virtual void InfillPlasticSolidCalculate(SEMPlasticTotal infillPSEM) {
            var extruder = infillPSEM.Extruder;
            var material = infillPSEM.Material;
            InfillPSolidEWUM = ExtrusionCalculator.GetEWPlasticUM(InfillPSolidEWCoeff, extruder.NozzleDiameter.ToUM());
            InfillPSolidEWUMFL = ExtrusionCalculator.GetEWUMFL(FLEWCoeff, InfillPSolidEWUM);
            InfillPSolidExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / InfillRatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * InfillPSolidExtrusionMultP, InfillPSolidEWUM);
            InfillPSolidExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, InfillPSolidEWUMFL);
        }

        [NotMapped]
        [Column(Order = 10)]
        [JsonProperty(PropertyName = nameof(InfillFCellularEWUM), Order = 10)]
        [Display(Order = 10, Name = nameof(InfillFCellularEWUM))]
        public virtual int InfillFCellularEWUM { get; protected set; }

        [NotMapped]
        [Column(Order = 11)]
        [JsonProperty(PropertyName = nameof(InfillFCellularExtrusionFilamentPerMM), Order = 11)]
        [Display(Order = 11, Name = nameof(InfillFCellularExtrusionFilamentPerMM))]
        public virtual double InfillFCellularExtrusionFilamentPerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 12)]
        [JsonProperty(PropertyName = nameof(InfillFCellularExtrusionFilamentPerMMFL), Order = 12)]
        [Display(Order = 12, Name = nameof(InfillFCellularExtrusionFilamentPerMMFL))]
        public virtual double InfillFCellularExtrusionFilamentPerMMFL { get; protected set; }

        [NotMapped]
        [Column(Order = 13)]
        [JsonProperty(PropertyName = nameof(InfillFCellularExtrusionFiberPerMM), Order = 13)]
        [Display(Order = 13, Name = nameof(InfillFCellularExtrusionFiberPerMM))]
        public virtual double InfillFCellularExtrusionFiberPerMM { get; protected set; }
        /// <summary>
        /// Returns early and leaves these values untouched when the SEM, its Material or its
        /// Extruder is null. The width is not derived from the nozzle: InfillFCellularEW is
        /// multiplied by 1000 and the cast truncates, so 0.4567 gives 456. The percent setting
        /// becomes a fraction, so 30 gives 0.3.
        /// </summary>
        protected virtual void InfillFiberCellularCalculate(SEMCompositeTotal infillFSEM) {
            var material = infillFSEM?.Material;
            var extruder = infillFSEM?.Extruder;
            if (material == null || extruder == null)
                return;
            InfillFCellularEWUM = (int)(InfillFCellularEW * 1000);
            InfillFCellularExtrusionFiberPerMM = InfillFCellularExtrusionFPercent / 100.0;
            InfillFCellularExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(MacroLayerHeightUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InfillFCellularEWUM);
            // The FL rate is the composite result at FLThicknessUM multiplied by a fixed 1.35,
            // with no rounding, unlike the inset fiber FL rate.
            InfillFCellularExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(FLThicknessUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InfillFCellularEWUM) * 1.35;
        }

        [NotMapped]
        [Column(Order = 14)]
        [JsonProperty(PropertyName = nameof(InfillFSolidEWUM), Order = 14)]
        [Display(Order = 14, Name = nameof(InfillFSolidEWUM))]
        public virtual int InfillFSolidEWUM { get; protected set; }

        [NotMapped]
        [Column(Order = 15)]
        [JsonProperty(PropertyName = nameof(InfillFSolidExtrusionFilamentPerMM), Order = 15)]
        [Display(Order = 15, Name = nameof(InfillFSolidExtrusionFilamentPerMM))]
        public virtual double InfillFSolidExtrusionFilamentPerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 16)]
        [JsonProperty(PropertyName = nameof(InfillFSolidExtrusionFilamentPerMMFL), Order = 16)]
        [Display(Order = 16, Name = nameof(InfillFSolidExtrusionFilamentPerMMFL))]
        public virtual double InfillFSolidExtrusionFilamentPerMMFL { get; protected set; }

        [NotMapped]
        [Column(Order = 17)]
        [JsonProperty(PropertyName = nameof(InfillFSolidExtrusionFiberPerMM), Order = 17)]
        [Display(Order = 17, Name = nameof(InfillFSolidExtrusionFiberPerMM))]
        public virtual double InfillFSolidExtrusionFiberPerMM { get; protected set; }
        /// <summary>
        /// Mirrors the cellular fiber calculation with the solid width and percent settings. It
        /// keeps the same null guard, the truncating cast of InfillFSolidEW * 1000 and the 1.35
        /// factor on the FL rate.
        /// </summary>
        protected virtual void InfillFiberSolidCalculate(SEMCompositeTotal infillFSEM) {
            var material = infillFSEM?.Material;
            var extruder = infillFSEM?.Extruder;
            if (material == null || extruder == null)
                return;
            InfillFSolidEWUM = (int)(InfillFSolidEW * 1000);
            InfillFSolidExtrusionFiberPerMM = InfillFSolidExtrusionFPercent / 100.0;
            InfillFSolidExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(MacroLayerHeightUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InfillFSolidEWUM);
            InfillFSolidExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(FLThicknessUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InfillFSolidEWUM) * 1.35;
        }

        [NotMapped]
        [Column(Order = 18)]
        [JsonProperty(PropertyName = nameof(Inset0EWUM), Order = 18)]
        [Display(Order = 18, Name = nameof(Inset0EWUM))]
        public virtual int Inset0EWUM { get; protected set; }

        [NotMapped]
        [Column(Order = 19)]
        [JsonProperty(PropertyName = nameof(Inset0EWUMFL), Order = 19)]
        [Display(Order = 19, Name = nameof(Inset0EWUMFL))]
        public virtual int Inset0EWUMFL { get; protected set; }

        [NotMapped]
        [Column(Order = 20)]
        [JsonProperty(PropertyName = nameof(Inset0ExtrusionFilamentPerMM), Order = 20)]
        [Display(Order = 20, Name = nameof(Inset0ExtrusionFilamentPerMM))]
        public virtual double Inset0ExtrusionFilamentPerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 21)]
        [JsonProperty(PropertyName = nameof(Inset0ExtrusionFilamentNoSolidPerMMFL), Order = 21)]
        [Display(Order = 21, Name = nameof(Inset0ExtrusionFilamentNoSolidPerMMFL))]
        public virtual double Inset0ExtrusionFilamentNoSolidPerMMFL { get; protected set; }

        [NotMapped]
        [Column(Order = 22)]
        [JsonProperty(PropertyName = nameof(Inset0ExtrusionFilamentPerMMFL), Order = 22)]
        [Display(Order = 22, Name = nameof(Inset0ExtrusionFilamentPerMMFL))]
        public virtual double Inset0ExtrusionFilamentPerMMFL { get; protected set; }
        /// <summary>
        /// Produces three filament rates. The regular rate uses MacroLayerHeight.ToUM() /
        /// Inset0RatioToMacro with Inset0EWUM. NoSolid FL keeps Inset0EWUM but uses FLThicknessUM
        /// and FLExtrusionMultP. FL also switches to Inset0EWUMFL. Inset0EWUM must be set here
        /// before SupportCalculate reads it.
        /// </summary>
        protected virtual void Inset0PlasticCalculate(SEMPlasticTotal inset0SEM) {
            var extruder = inset0SEM.Extruder;
            var material = inset0SEM.Material;
            Inset0EWUM                       = ExtrusionCalculator.GetEWPlasticUM(Inset0EWCoeff, extruder.NozzleDiameter.ToUM());
            Inset0EWUMFL                     = ExtrusionCalculator.GetEWUMFL(FLEWCoeff, Inset0EWUM);
            Inset0ExtrusionFilamentPerMM     = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / Inset0RatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * Inset0ExtrusionMultP, Inset0EWUM);
            Inset0ExtrusionFilamentNoSolidPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, Inset0EWUM);
            Inset0ExtrusionFilamentPerMMFL   = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, Inset0EWUMFL);
        }

        [NotMapped]
        [Column(Order = 23)]
        [JsonProperty(PropertyName = nameof(InsetXFEWUM), Order = 23)]
        [Display(Order = 23, Name = nameof(InsetXFEWUM))]
        public virtual int InsetXFEWUM { get; protected set; }

        [NotMapped]
        [Column(Order = 24)]
        [JsonProperty(PropertyName = nameof(InsetXFExtrusionFilamentPerMM), Order = 24)]
        [Display(Order = 24, Name = nameof(InsetXFExtrusionFilamentPerMM))]
        public virtual double InsetXFExtrusionFilamentPerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 25)]
        [JsonProperty(PropertyName = nameof(InsetXFExtrusionFilamentPerMMFL), Order = 25)]
        [Display(Order = 25, Name = nameof(InsetXFExtrusionFilamentPerMMFL))]
        public virtual double InsetXFExtrusionFilamentPerMMFL { get; protected set; }

        [NotMapped]
        [Column(Order = 26)]
        [JsonProperty(PropertyName = nameof(InsetXFExtrusionFiberPerMM), Order = 26)]
        [Display(Order = 26, Name = nameof(InsetXFExtrusionFiberPerMM))]
        public virtual double InsetXFExtrusionFiberPerMM { get; protected set; }
        /// <summary>
        /// Guarded like the infill fiber methods, and its width is again a truncated setting times
        /// 1000 rather than a nozzle-based value. The FL rate is scaled by 1.35 and then rounded to
        /// three decimals with Math.Round, which rounds exact midpoints to even by default.
        /// </summary>
        protected virtual void InsetFiberCalculate(SEMCompositeTotal insetXFSEM) {
            var material = insetXFSEM?.Material;
            var extruder = insetXFSEM?.Extruder;
            if (material == null || extruder == null)
                return;
            InsetXFEWUM = (int)(InsetXFEW * 1000);
            InsetXFExtrusionFiberPerMM = InsetXFExtrusionFPercent / 100.0;
            InsetXFExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(MacroLayerHeightUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InsetXFEWUM);
            InsetXFExtrusionFilamentPerMMFL = Math.Round(ExtrusionCalculator.GetExtrusionPlasticPerMMCompositeExtruder(FLThicknessUM, material.FiberDiameter.ToUM(), material.PlasticDiameter.ToUM(), material.ExtrusionMultiplierP, InsetXFEWUM) * 1.35, 3);
        }

        [NotMapped]
        [Column(Order = 27)]
        [JsonProperty(PropertyName = nameof(InsetXPEWUM), Order = 27)]
        [Display(Order = 27, Name = nameof(InsetXPEWUM))]
        public virtual int InsetXPEWUM { get; protected set; }

        [NotMapped]
        [Column(Order = 28)]
        [JsonProperty(PropertyName = nameof(InsetXPEWUMFL), Order = 28)]
        [Display(Order = 28, Name = nameof(InsetXPEWUMFL))]
        public virtual int InsetXPEWUMFL { get; protected set; }

        [NotMapped]
        [Column(Order = 29)]
        [JsonProperty(PropertyName = nameof(InsetXPExtrusionFilamentPerMM), Order = 29)]
        [Display(Order = 29, Name = nameof(InsetXPExtrusionFilamentPerMM))]
        public virtual double InsetXPExtrusionFilamentPerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 30)]
        [JsonProperty(PropertyName = nameof(InsetXPExtrusionFilamentPerMMFL), Order = 30)]
        [Display(Order = 30, Name = nameof(InsetXPExtrusionFilamentPerMMFL))]
        public virtual double InsetXPExtrusionFilamentPerMMFL { get; protected set; }

        [NotMapped]
        [Column(Order = 31)]
        [JsonProperty(PropertyName = nameof(InsetXPExtrusionFilamentNoSolidPerMMFL), Order = 31)]
        [Display(Order = 31, Name = nameof(InsetXPExtrusionFilamentNoSolidPerMMFL))]
        public virtual double InsetXPExtrusionFilamentNoSolidPerMMFL { get; protected set; }
        /// <summary>
        /// Follows the same three-rate pattern as Inset0, with InsetXP coefficients and
        /// InsetXPRatioToMacro for the regular height. GetInsetXPlasticEWUM later chooses between
        /// InsetXPEWUM and InsetXPEWUMFL.
        /// </summary>
        protected virtual void InsetXPlasticCalculate(SEMPlasticTotal insetXPSEM) {
            var extruder = insetXPSEM.Extruder;
            var material = insetXPSEM.Material;
            InsetXPEWUM = ExtrusionCalculator.GetEWPlasticUM(InsetXPEWCoeff, extruder.NozzleDiameter.ToUM());
            InsetXPEWUMFL = ExtrusionCalculator.GetEWUMFL(FLEWCoeff, InsetXPEWUM);
            InsetXPExtrusionFilamentPerMM     = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / InsetXPRatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * InsetXPExtrusionMultP, InsetXPEWUM);
            InsetXPExtrusionFilamentNoSolidPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, InsetXPEWUM);
            InsetXPExtrusionFilamentPerMMFL = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, InsetXPEWUMFL);
        }

        [NotMapped]
        [Column(Order = 32)]
        [JsonProperty(PropertyName = nameof(SkirtEWUM), Order = 32)]
        [Display(Order = 32, Name = nameof(SkirtEWUM))]
        public virtual int SkirtEWUM { get; protected set; }
        [NotMapped]
        [Column(Order = 33)]
        [JsonProperty(PropertyName = nameof(SkirtExtrusionFilamentPerMM), Order = 33)]
        [Display(Order = 33, Name = nameof(SkirtExtrusionFilamentPerMM))]
        public virtual double SkirtExtrusionFilamentPerMM { get; protected set; }
        /// <summary>
        /// Skipped when GenerateSkirt is false, leaving both skirt values at 0. The width
        /// coefficient is a fixed 1.35 rather than a profile setting. Like the brim, the rate uses
        /// FLThicknessUM as its height.
        /// </summary>
        protected virtual void SkirtCalculate(SEMPlasticTotal skirtSEM) {
            if (!GenerateSkirt)
                return;
            var extruder = skirtSEM.Extruder;
            var material = skirtSEM.Material;
            SkirtEWUM = ExtrusionCalculator.GetEWPlasticUM(1.35, extruder.NozzleDiameter.ToUM());
            SkirtExtrusionFilamentPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * SkirtExtrusionMultP, SkirtEWUM);
        }

        [NotMapped]
        [Column(Order = 34)]
        [JsonProperty(PropertyName = nameof(SelfSupportDistanceUM), Order = 34)]
        [Display(Order = 34, Name = nameof(SelfSupportDistanceUM))]
        public virtual int SelfSupportDistanceUM { get; protected set; }

        [NotMapped]
        [Column(Order = 35)]
        [JsonProperty(PropertyName = nameof(SupportEWUMRegular), Order = 35)]
        [Display(Order = 35, Name = nameof(SupportEWUMRegular))]
        public virtual int SupportEWUMRegular { get; protected set; }

        [NotMapped]
        [Column(Order = 36)]
        [JsonProperty(PropertyName = nameof(SupportEWUMInterface), Order = 36)]
        [Display(Order = 36, Name = nameof(SupportEWUMInterface))]
        public virtual int SupportEWUMInterface { get; protected set; }

        [NotMapped]
        [Column(Order = 37)]
        [JsonProperty(PropertyName = nameof(SupportEWUMFL), Order = 37)]
        [Display(Order = 37, Name = nameof(SupportEWUMFL))]
        public virtual int SupportEWUMFL { get; protected set; }

        [NotMapped]
        [Column(Order = 38)]
        [JsonProperty(PropertyName = nameof(SupportExtrusionFilamentThinPerMM), Order = 38)]
        [Display(Order = 38, Name = nameof(SupportExtrusionFilamentThinPerMM))]
        public virtual double SupportExtrusionFilamentThinPerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 39)]
        [JsonProperty(PropertyName = nameof(SupportExtrusionFilamentThickPerMM), Order = 39)]
        [Display(Order = 39, Name = nameof(SupportExtrusionFilamentThickPerMM))]
        public virtual double SupportExtrusionFilamentThickPerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 40)]
        [JsonProperty(PropertyName = nameof(SupportExtrusionFilamentInterfacePerMM), Order = 40)]
        [Display(Order = 40, Name = nameof(SupportExtrusionFilamentInterfacePerMM))]
        public virtual double SupportExtrusionFilamentInterfacePerMM { get; protected set; }

        [NotMapped]
        [Column(Order = 41)]
        [JsonProperty(PropertyName = nameof(SupportExtrusionFilamentPerMMFL), Order = 41)]
        [Display(Order = 41, Name = nameof(SupportExtrusionFilamentPerMMFL))]
        public virtual double SupportExtrusionFilamentPerMMFL { get; protected set; }
        /// <summary>
        /// SelfSupportDistanceUM is computed before the GenerateSupport check, so it is set even
        /// with support off. It depends on Inset0EWUM from the earlier Inset0 step: a coefficient
        /// of 1.5 with Inset0EWUM 450 gives 675. Math.Round uses banker's rounding, so 412.5
        /// becomes 412.
        /// </summary>
        protected virtual void SupportCalculate(SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM) {
            SelfSupportDistanceUM = (int)Math.Round(SelfSupportDistanceCoeff * Inset0EWUM);
            if (!GenerateSupport)
                return;
            // With support on, both SEMs need an extruder and a material. The regular and
            // interface widths come from their own nozzles and coefficients, and the FL width and
            // FL rate derive from the regular support width and material.
            var extruder = supportSEM.Extruder;
            var material = supportSEM.Material;
            var extruderI = supportInterfaceSEM.Extruder;
            var materialI = supportInterfaceSEM.Material;
            SupportEWUMRegular                 = ExtrusionCalculator.GetEWPlasticUM(SupportEWCoeff, extruder.NozzleDiameter.ToUM());
            SupportEWUMInterface               = ExtrusionCalculator.GetEWPlasticUM(SupportInterfaceEWCoeff, extruderI.NozzleDiameter.ToUM());
            SupportEWUMFL                      = ExtrusionCalculator.GetEWUMFL(FLEWCoeff, SupportEWUMRegular);
            SupportExtrusionFilamentPerMMFL    = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * FLExtrusionMultP, SupportEWUMFL);
            // The thin and interface rates both divide the macro height by Inset0RatioToMacro,
            // while the thick rate uses SupportThickRatioToMacro. The interface rate takes its
            // diameter and multiplier from the interface material, scaled by
            // SupportInterfaceExtrusionMultrP.
            SupportExtrusionFilamentThinPerMM  = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / Inset0RatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * SupportExtrusionMultP, SupportEWUMRegular);
            SupportExtrusionFilamentThickPerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / SupportThickRatioToMacro, material.FilamentDiameter.ToUM(), material.ExtrusionMultiplier * SupportExtrusionMultP, SupportEWUMRegular);
            SupportExtrusionFilamentInterfacePerMM = ExtrusionCalculator.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeight.ToUM() / Inset0RatioToMacro, materialI.FilamentDiameter.ToUM(), materialI.ExtrusionMultiplier * SupportInterfaceExtrusionMultrP, SupportEWUMInterface);
        }
        #endregion

        #region Unmapped
        /// <summary>
        /// Returns the FL width only on layer 0 and only when InfillSBottomTopLayerCount is
        /// positive; layer 0 with a count of 0 gets Inset0EWUM. Every other layer index, including
        /// a negative one, gets the regular width.
        /// </summary>
        public virtual int GetEWUMInset0(int layerIndex) =>
            layerIndex != 0 || InfillSBottomTopLayerCount <= 0 ? Inset0EWUM : Inset0EWUMFL;
        /// <summary>
        /// Applies the same rule as GetEWUMInset0 with the condition inverted: layer 0 with a
        /// positive count gives InsetXPEWUMFL, and everything else gives InsetXPEWUM.
        /// </summary>
        public virtual int GetInsetXPlasticEWUM(int layerIndex) =>
            layerIndex == 0 && InfillSBottomTopLayerCount > 0 ? InsetXPEWUMFL : InsetXPEWUM;
        /// <summary>
        /// With a top interface, the overhang infill keeps SupportFillAngle; without one it is
        /// turned by 90, so 45 becomes 135. The sum is not wrapped, so 300 gives 390.
        /// </summary>
        public virtual double GetOverhangInfillAngle() {
            return GenerateSupportTopInterface ? SupportFillAngle : SupportFillAngle + 90;
        }
        /// <summary>
        /// Uses the same layer-0 rule as the inset getters, returning InfillPSolidEWUMFL only for
        /// layer 0 when InfillSBottomTopLayerCount is positive.
        /// </summary>
        public virtual int GetInfillPSolidEWUM(int layerIndex)
            => (layerIndex != 0 || InfillSBottomTopLayerCount <= 0) ? InfillPSolidEWUM : InfillPSolidEWUMFL;
        #endregion
    }
}
