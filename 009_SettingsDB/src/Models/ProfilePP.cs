/*
 * Turns a profile's settings, together with the extruder and material chosen for each printing
 * role, into what a print job reads per role: extrusion widths in whole micrometres and extrusion
 * amounts per millimetre. Each constructor hands its settings to the base class and then runs
 * Calculate. Calculate fills the properties through one helper per role, and the helpers read
 * settings inherited from the base as well as results that earlier helpers have already stored.
 * The role slots come from an ISessionPP, and the SessionSet constructors pass their set in as
 * that session. Afterwards, the layer-aware getters choose between the normal width and the
 * first-layer width.
 */
using System;
using SettingsDB.Helpers;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.Settings.Profile;

namespace SettingsDB.Models
{
    /// <summary>
    /// The profile as a print job reads it: the profile's totals (with a mask or layup rule laid
    /// over them) and the extrusion widths and extrusion per millimetre that follow from the
    /// extruder and material of the slot chosen for each role.
    /// </summary>
    public class ProfilePP : ProfileTotal
    {
        /// <summary>
        /// Only Calculate sets this. It takes InsetXPOuterWithFiberCount when fiber perimeters are
        /// on and InsetXPCount otherwise.
        /// </summary>
        public int LoopsCountForInsetXP { get; private set; }

        /// <summary>
        /// EWUM properties hold extrusion widths as whole micrometres. PerMM properties come from
        /// ExtrusionUtil, and an FL suffix marks the first-layer variant, which is computed at
        /// FLThicknessUM. A property whose helper returns early keeps its default of zero on a new
        /// instance.
        /// </summary>
        public virtual int BrimEWUM { get; protected set; }
        public virtual double BrimExtrusionFilamentPerMM { get; protected set; }

        public virtual int InfillPCellularEWUM { get; protected set; }
        public virtual double InfillPCellularExtrusionFilamentPerMM { get; protected set; }
        /// <summary>
        /// The cellular group has no first-layer width of its own, so this rate is computed with
        /// the normal InfillPCellularEWUM.
        /// </summary>
        public virtual double InfillPCellularExtrusionFilamentPerMMFL { get; protected set; }

        public virtual int InfillPSolidEWUM { get; protected set; }
        public virtual int InfillPSolidEWUMFL { get; protected set; }
        public virtual double InfillPSolidExtrusionFilamentPerMM { get; protected set; }
        public virtual double InfillPSolidExtrusionFilamentPerMMFL { get; protected set; }

        public virtual int InfillFCellularEWUM { get; protected set; }
        public virtual double InfillFCellularExtrusionFilamentPerMM { get; protected set; }
        public virtual double InfillFCellularExtrusionFilamentPerMMFL { get; protected set; }
        /// <summary>
        /// This is a fraction, the percent setting divided by 100, so a setting of 40 stores 0.4.
        /// </summary>
        public virtual double InfillFCellularExtrusionFiberPerMM { get; protected set; }

        public virtual int InfillFSolidEWUM { get; protected set; }
        public virtual double InfillFSolidExtrusionFilamentPerMM { get; protected set; }
        public virtual double InfillFSolidExtrusionFilamentPerMMFL { get; protected set; }
        public virtual double InfillFSolidExtrusionFiberPerMM { get; protected set; }

        public virtual int Inset0EWUM { get; protected set; }
        public virtual int Inset0EWUMFL { get; protected set; }
        public virtual double Inset0ExtrusionFilamentPerMM { get; protected set; }
        /// <summary>
        /// This rate is computed with the normal Inset0EWUM. That is the width GetEWUMInset0
        /// returns for layer 0 when the profile has no bottom solid layers.
        /// </summary>
        public virtual double Inset0ExtrusionFilamentNoSolidPerMMFL { get; protected set; }
        public virtual double Inset0ExtrusionFilamentPerMMFL { get; protected set; }

        public virtual int InsetXFEWUM { get; protected set; }
        public virtual double InsetXFExtrusionFilamentPerMM { get; protected set; }
        public virtual double InsetXFExtrusionFilamentPerMMFL { get; protected set; }
        public virtual double InsetXFExtrusionFiberPerMM { get; protected set; }

        public virtual int InsetXPEWUM { get; protected set; }
        public virtual int InsetXPEWUMFL { get; protected set; }
        public virtual double InsetXPExtrusionFilamentPerMM { get; protected set; }
        public virtual double InsetXPExtrusionFilamentPerMMFL { get; protected set; }
        public virtual double InsetXPExtrusionFilamentNoSolidPerMMFL { get; protected set; }

        public virtual int SkirtEWUM { get; protected set; }
        public virtual double SkirtExtrusionFilamentPerMM { get; protected set; }

        /// <summary>
        /// This is set even when support generation is off, because SupportCalculate assigns it
        /// before checking GenerateSupport.
        /// </summary>
        public virtual int SelfSupportDistanceUM { get; protected set; }
        /// <summary>
        /// These three support widths are filled only when GenerateSupport is true. The interface
        /// width comes from the interface slot's nozzle, and the other two come from the regular
        /// slot's nozzle.
        /// </summary>
        public virtual int SupportEWUMRegular { get; protected set; }
        public virtual int SupportEWUMInterface { get; protected set; }
        public virtual int SupportEWUMFL { get; protected set; }
        public virtual double SupportExtrusionFilamentThinPerMM { get; protected set; }
        public virtual double SupportExtrusionFilamentThickPerMM { get; protected set; }
        public virtual double SupportExtrusionFilamentInterfacePerMM { get; protected set; }
        public virtual double SupportExtrusionFilamentPerMMFL { get; protected set; }

        /// <summary>
        /// Runs no Calculate, so every property keeps its default. Because it is protected, only
        /// derived classes can call it.
        /// </summary>
        protected ProfilePP()
        {
        }

        /// <summary>
        /// The base receives the profile without a mask or layup rule, and the role slots come from
        /// the separate session.
        /// </summary>
        public ProfilePP(ISessionPP session, ProfileSettings profile) : base(profile)
        {
            // Calculate is virtual, so an override in a derived class runs here, before that
            // derived class's own constructor body.
            Calculate(session);
        }

        /// <summary>
        /// The set supplies both the profile for the base and the role slots for Calculate. The
        /// mask goes to the base together with the profile.
        /// </summary>
        public ProfilePP(SessionSet set, MaskRule mask) : base(set.Profile, mask)
        {
            Calculate(set);
        }

        /// <summary>
        /// Same as the mask constructor, except that the layup rule is laid over the set's profile
        /// instead.
        /// </summary>
        public ProfilePP(SessionSet set, LayupRule layupRule) : base(set.Profile, layupRule)
        {
            Calculate(set);
        }

        /// <summary>
        /// Inset0PlasticCalculate must stay ahead of SupportCalculate, because SupportCalculate
        /// reads Inset0EWUM to get SelfSupportDistanceUM. If the order were swapped, that distance
        /// would be computed from zero or from an older width.
        /// </summary>
        protected virtual void Calculate(ISessionPP session)
        {
            Inset0PlasticCalculate(session.Inset0Slot);
            InsetXPlasticCalculate(session.InsetPlasticSlot);
            InfillPlasticSolidCalculate(session.InfillSolidSlot);
            InfillPlasticCellularCalculate(session.InfillPlasticCellularSlot);
            SupportCalculate(session.SupportSlot, session.InterfaceSupportSlot);
            BrimCalculate(session.BrimSlot);
            SkirtCalculate(session.SkirtSlot);
            // Either fiber flag runs all three fiber helpers, so turning on fiber infill alone
            // also computes the fiber inset values. Each helper still returns early when its slot
            // lacks a composite material or a composite extruder.
            if (GenerateFiberPerimeters || GenerateFiberInfill)
            {
                InsetFiberCalculate(session.InsetFiberSlot);
                InfillFiberCellularCalculate(session.InfillFiberSlot);
                InfillFiberSolidCalculate(session.InfillFiberSlot);
            }
            // For example, InsetXPCount 3 and InsetXPOuterWithFiberCount 1 give 1 with fiber
            // perimeters on and 3 with them off.
            LoopsCountForInsetXP = GenerateFiberPerimeters ? InsetXPOuterWithFiberCount : InsetXPCount;
        }

        /// <summary>
        /// The cast truncates toward zero, so fractions of a micrometre are dropped rather than
        /// rounded. For example, 1.75 mm gives 1750.
        /// </summary>
        private static int ToUM(double mm) => (int)(mm * 1000);

        /// <summary>
        /// The rate is computed at FLThicknessUM, so brim extrusion always uses the first-layer
        /// thickness. With GenerateBrim off, no brim property is assigned.
        /// </summary>
        protected virtual void BrimCalculate(ISEMPPPlastic brimSEM)
        {
            if (!GenerateBrim)
                return;
            // The slot is read without a null check, so it must be non-null whenever brim is on.
            var extruder = brimSEM.ExtruderP;
            var material = brimSEM.Plastic;
            BrimEWUM = ExtrusionUtil.GetEWPlasticUM(BrimEWCoeff, extruder.NozzleDiameterUM);
            // The material's multiplier is scaled by the role multiplier, so 1.0 and 0.9 pass 0.9
            // to ExtrusionUtil. The filament diameter goes in as micrometres, so 1.75 becomes
            // 1750.
            BrimExtrusionFilamentPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * BrimExtrusionMultP, BrimEWUM);
        }

        protected virtual void InfillPlasticCellularCalculate(ISEMPPPlastic infillPCellularSEM)
        {
            var extruder = infillPCellularSEM.ExtruderP;
            var material = infillPCellularSEM.Plastic;
            InfillPCellularEWUM = ExtrusionUtil.GetEWPlasticUM(InfillPCellularEWCoeff, extruder.NozzleDiameterUM);
            // The layer height here is the macro layer height divided by InfillRatioToMacro, so
            // 300 and 2 give 150.
            InfillPCellularExtrusionFilamentPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeightUM / InfillRatioToMacro, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * InfillPCellularExtrusionMultP, InfillPCellularEWUM);
            // The first-layer rate keeps the normal cellular width and uses FLExtrusionMultP in
            // place of the cellular role multiplier.
            InfillPCellularExtrusionFilamentPerMMFL = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * FLExtrusionMultP, InfillPCellularEWUM);
        }

        protected virtual void InfillPlasticSolidCalculate(ISEMPPPlastic infillPSEM)
        {
            var extruder = infillPSEM.ExtruderP;
            var material = infillPSEM.Plastic;
            InfillPSolidEWUM = ExtrusionUtil.GetEWPlasticUM(InfillPSolidEWCoeff, extruder.NozzleDiameterUM);
            // The cast truncates: FLEWCoeffToNormal 1.2 with a 450 µm width gives 540, and 1.15 ×
            // 450 = 517.5 gives 517.
            InfillPSolidEWUMFL = (int)(FLEWCoeffToNormal * InfillPSolidEWUM);
            InfillPSolidExtrusionFilamentPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeightUM / InfillRatioToMacro, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * InfillPSolidExtrusionMultP, InfillPSolidEWUM);
            // Unlike the cellular rate, this first-layer rate uses the first-layer width from the
            // line above.
            InfillPSolidExtrusionFilamentPerMMFL = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * FLExtrusionMultP, InfillPSolidEWUMFL);
        }

        protected virtual void InfillFiberCellularCalculate(ISEMPPComposite infillFSEM)
        {
            // The null-conditional operator lets a null slot reach the early return below instead
            // of throwing.
            var material = infillFSEM?.Composite;
            var extruder = infillFSEM?.ExtruderC;
            if (material == null || extruder == null)
                return;
            // The width comes straight from the InfillFCellularEW setting in millimetres, not from
            // a nozzle coefficient, so 0.9 gives 900.
            InfillFCellularEWUM = ToUM(InfillFCellularEW);
            InfillFCellularExtrusionFiberPerMM = InfillFCellularExtrusionFPercent / 100.0;
            // This uses the full macro layer height with no ratio, and the material's multiplier
            // with no role multiplier.
            InfillFCellularExtrusionFilamentPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(MacroLayerHeightUM, ToUM(material.FiberDiameter.Total), ToUM(material.PlasticDiameter.Total), material.ExtrusionMultiplierP.Total, InfillFCellularEWUM);
            // The first-layer rate is the same formula at FLThicknessUM, scaled by the fixed 1.35
            // instead of FLExtrusionMultP.
            InfillFCellularExtrusionFilamentPerMMFL = ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(FLThicknessUM, ToUM(material.FiberDiameter.Total), ToUM(material.PlasticDiameter.Total), material.ExtrusionMultiplierP.Total, InfillFCellularEWUM) * 1.35;
        }

        /// <summary>
        /// Follows the same steps as the cellular fiber helper, using the solid settings. It reads
        /// the same InfillFiberSlot that Calculate passes to the cellular helper.
        /// </summary>
        protected virtual void InfillFiberSolidCalculate(ISEMPPComposite infillFSEM)
        {
            var material = infillFSEM?.Composite;
            var extruder = infillFSEM?.ExtruderC;
            if (material == null || extruder == null)
                return;
            InfillFSolidEWUM = ToUM(InfillFSolidEW);
            InfillFSolidExtrusionFiberPerMM = InfillFSolidExtrusionFPercent / 100.0;
            InfillFSolidExtrusionFilamentPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(MacroLayerHeightUM, ToUM(material.FiberDiameter.Total), ToUM(material.PlasticDiameter.Total), material.ExtrusionMultiplierP.Total, InfillFSolidEWUM);
            InfillFSolidExtrusionFilamentPerMMFL = ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(FLThicknessUM, ToUM(material.FiberDiameter.Total), ToUM(material.PlasticDiameter.Total), material.ExtrusionMultiplierP.Total, InfillFSolidEWUM) * 1.35;
        }

        protected virtual void Inset0PlasticCalculate(ISEMPPPlastic inset0SEM)
        {
            var extruder = inset0SEM.ExtruderP;
            var material = inset0SEM.Plastic;
            // The width comes from Inset0EWCoeff and the slot extruder's nozzle diameter. The next
            // line widens it for the first layer, using the same truncation as the solid-infill
            // helper.
            Inset0EWUM = ExtrusionUtil.GetEWPlasticUM(Inset0EWCoeff, extruder.NozzleDiameterUM);
            Inset0EWUMFL = (int)(FLEWCoeffToNormal * Inset0EWUM);
            // The layer height is the macro height divided by Inset0RatioToMacro, so 300 and 1
            // give 300.
            Inset0ExtrusionFilamentPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeightUM / Inset0RatioToMacro, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * Inset0ExtrusionMultP, Inset0EWUM);
            Inset0ExtrusionFilamentNoSolidPerMMFL = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * FLExtrusionMultP, Inset0EWUM);
            // This is the first-layer rate for when layer 0 uses the widened Inset0EWUMFL, which
            // happens when bottom solid layers exist.
            Inset0ExtrusionFilamentPerMMFL = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * FLExtrusionMultP, Inset0EWUMFL);
        }

        protected virtual void InsetFiberCalculate(ISEMPPComposite insetXFSEM)
        {
            var material = insetXFSEM?.Composite;
            var extruder = insetXFSEM?.ExtruderC;
            if (material == null || extruder == null)
                return;
            // Like the fiber infill helpers, this takes the width directly from a millimetre
            // setting, InsetXFEW.
            InsetXFEWUM = ToUM(InsetXFEW);
            InsetXFExtrusionFiberPerMM = InsetXFExtrusionFPercent / 100.0;
            InsetXFExtrusionFilamentPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(MacroLayerHeightUM, ToUM(material.FiberDiameter.Total), ToUM(material.PlasticDiameter.Total), material.ExtrusionMultiplierP.Total, InsetXFEWUM);
            // Only this fiber first-layer rate is rounded to three decimals, so 0.04567 becomes
            // 0.046.
            InsetXFExtrusionFilamentPerMMFL = Math.Round(ExtrusionUtil.GetExtrusionPlasticPerMMCompositeExtruder(FLThicknessUM, ToUM(material.FiberDiameter.Total), ToUM(material.PlasticDiameter.Total), material.ExtrusionMultiplierP.Total, InsetXFEWUM) * 1.35, 3);
        }

        /// <summary>
        /// Mirrors Inset0PlasticCalculate, using the InsetXP coefficient, multiplier and ratio. It
        /// gives the same pair of first-layer rates, one at the normal width and one at the widened
        /// width.
        /// </summary>
        protected virtual void InsetXPlasticCalculate(ISEMPPPlastic insetXPSEM)
        {
            var extruder = insetXPSEM.ExtruderP;
            var material = insetXPSEM.Plastic;
            InsetXPEWUM = ExtrusionUtil.GetEWPlasticUM(InsetXPEWCoeff, extruder.NozzleDiameterUM);
            InsetXPEWUMFL = (int)(FLEWCoeffToNormal * InsetXPEWUM);
            InsetXPExtrusionFilamentPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeightUM / InsetXPRatioToMacro, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * InsetXPExtrusionMultP, InsetXPEWUM);
            InsetXPExtrusionFilamentNoSolidPerMMFL = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * FLExtrusionMultP, InsetXPEWUM);
            InsetXPExtrusionFilamentPerMMFL = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * FLExtrusionMultP, InsetXPEWUMFL);
        }

        protected virtual void SkirtCalculate(ISEMPPPlastic skirtSEM)
        {
            // With GenerateSkirt off, no skirt property is assigned, and the slot is not read.
            if (!GenerateSkirt)
                return;
            var extruder = skirtSEM.ExtruderP;
            var material = skirtSEM.Plastic;
            // The width coefficient is the fixed 1.35 rather than a profile setting. The rate
            // below is computed at first-layer thickness.
            SkirtEWUM = ExtrusionUtil.GetEWPlasticUM(1.35, extruder.NozzleDiameterUM);
            SkirtExtrusionFilamentPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * SkirtExtrusionMultP, SkirtEWUM);
        }

        protected virtual void SupportCalculate(ISEMPPPlastic supportSEM, ISEMPPPlastic supportInterfaceSEM)
        {
            // Math.Round rounds halves to even. A coefficient of 1.5 and a width of 400 give 600,
            // and an exact 600.5 would also give 600.
            SelfSupportDistanceUM = (int)Math.Round(SelfSupportDistanceCoeff * Inset0EWUM);
            if (!GenerateSupport)
                return;
            var extruder = supportSEM.ExtruderP;
            var material = supportSEM.Plastic;
            // The interface slot is read only when support is on, and it must then be non-null,
            // like the main slot.
            var extruderI = supportInterfaceSEM.ExtruderP;
            var materialI = supportInterfaceSEM.Plastic;
            SupportEWUMRegular = ExtrusionUtil.GetEWPlasticUM(SupportEWCoeff, extruder.NozzleDiameterUM);
            SupportEWUMInterface = ExtrusionUtil.GetEWPlasticUM(SupportInterfaceEWCoeff, extruderI.NozzleDiameterUM);
            SupportEWUMFL = (int)(FLEWCoeffToNormal * SupportEWUMRegular);
            // First-layer support uses the regular slot's material and the widened regular width.
            SupportExtrusionFilamentPerMMFL = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(FLThicknessUM, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * FLExtrusionMultP, SupportEWUMFL);
            // Thin support takes its layer height from Inset0RatioToMacro, and thick support takes
            // it from SupportThickRatioToMacro. Both use the regular width and
            // SupportExtrusionMultP.
            SupportExtrusionFilamentThinPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeightUM / Inset0RatioToMacro, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * SupportExtrusionMultP, SupportEWUMRegular);
            SupportExtrusionFilamentThickPerMM = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeightUM / SupportThickRatioToMacro, ToUM(material.FilamentDiameter.Total), material.ExtrusionMultiplierP.Total * SupportExtrusionMultP, SupportEWUMRegular);
            // The interface rate takes its filament diameter and multiplier from the interface
            // slot's material. It uses the interface width and SupportInterfaceExtrusionMultrP, at
            // the Inset0 layer height.
            SupportExtrusionFilamentInterfacePerMM = ExtrusionUtil.GetExtrusionPlasticPerMMPlasticExtruder(MacroLayerHeightUM / Inset0RatioToMacro, ToUM(materialI.FilamentDiameter.Total), materialI.ExtrusionMultiplierP.Total * SupportInterfaceExtrusionMultrP, SupportEWUMInterface);
        }

        /// <summary>
        /// Layer 0 gets the widened width only when the profile has bottom solid layers. Layer 0
        /// with InfillSBottomLayerCount 3 gives Inset0EWUMFL, layer 0 with 0 gives Inset0EWUM, and
        /// every other layer gets Inset0EWUM.
        /// </summary>
        public virtual int GetEWUMInset0(int layerIndex) =>
            layerIndex != 0 || InfillSBottomLayerCount <= 0 ? Inset0EWUM : Inset0EWUMFL;

        /// <summary>
        /// Applies the same rule as GetEWUMInset0, written as the positive test.
        /// </summary>
        public virtual int GetInsetXPlasticEWUM(int layerIndex) =>
            layerIndex == 0 && InfillSBottomLayerCount > 0 ? InsetXPEWUMFL : InsetXPEWUM;

        /// <summary>
        /// SupportFillAngle 45 gives 45 with a top interface and 135 without one. The sum is not
        /// wrapped, so 300 gives 390.
        /// </summary>
        public virtual double GetOverhangInfillAngle()
        {
            return GenerateSupportTopInterface ? SupportFillAngle : SupportFillAngle + 90;
        }

        /// <summary>
        /// Applies the same layer-0 rule to solid plastic infill: the widened width is used only on
        /// layer 0 with bottom solid layers.
        /// </summary>
        public virtual int GetInfillPSolidEWUM(int layerIndex)
            => (layerIndex != 0 || InfillSBottomLayerCount <= 0) ? InfillPSolidEWUM : InfillPSolidEWUMFL;
    }
}
