/*
 * Presents a fixed set of print parameters. It owns a SessionPP built from the session model and
 * forwards the edition, printer, role slots and SEM lists to it. It pairs that session with a
 * ProfilePP and precomputes per-entity sizes from the profile. Sets derived with a mask rule or a
 * layup rule share the source set's SessionPP instance and build only a new profile and size
 * table. In each public constructor the profile must exist before GetEntitiesSizes runs, because
 * every entry reads Profile.
 */
using System.Collections.Generic;
using Aura.Models.Enums;
using SettingsDB.Enums;
using LM.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using EntityTypeSize = Aura.Models.Entities.PrintData.EntityTypeSize;
using SettingsDB.Factory;

namespace SettingsDB.Models
{
    /// <summary>
    /// Imutable Print Parameters class
    /// </summary>
    public class SessionSet : ISessionPP
    {
        /// <summary>
        /// Profile (print profile)
        /// </summary>
        public ProfilePP Profile { get; private set; }

        /// <summary>
        /// Session 
        /// </summary>
        private readonly ISessionPP _session;

        /// <summary>
        /// Edition and PPType are not virtual and always read through _session.
        /// </summary>
        public LM.Enums.Edition Edition => _session.Edition;
        public virtual Settings.PrinterSettings Printer => _session.Printer;
        public virtual Settings.PrintSettings.ISEMPPPlastic Inset0Slot => _session.Inset0Slot;
        public virtual Settings.PrintSettings.ISEMPPPlastic InsetPlasticSlot => _session.InsetPlasticSlot;
        public virtual Settings.PrintSettings.ISEMPPPlastic InfillSolidSlot => _session.InfillSolidSlot;
        public virtual Settings.PrintSettings.ISEMPPPlastic InfillPlasticCellularSlot => _session.InfillPlasticCellularSlot;
        public virtual Settings.PrintSettings.ISEMPPPlastic SupportSlot => _session.SupportSlot;
        public virtual Settings.PrintSettings.ISEMPPPlastic InterfaceSupportSlot => _session.InterfaceSupportSlot;
        public virtual Settings.PrintSettings.ISEMPPPlastic BrimSlot => _session.BrimSlot;
        public virtual Settings.PrintSettings.ISEMPPPlastic SkirtSlot => _session.SkirtSlot;

        public virtual Settings.PrintSettings.ISEMPPComposite InsetFiberSlot => _session.InsetFiberSlot;
        public virtual Settings.PrintSettings.ISEMPPComposite InfillFiberSlot => _session.InfillFiberSlot;

        /// <summary>
        /// Postprocessor type attribute.
        /// </summary>
        public Aura.Models.Enums.PostprocessorType PPType => _session.Printer.PostprocessorType.Total;
        /// <summary>
        /// Returns the SessionPP's own list objects, so changes made through one object are seen by
        /// every set sharing that session.
        /// </summary>
        public virtual List<ISEMPPComposite> CurrentSessionCSEMs => _session.CurrentSessionCSEMs;
        public virtual List<ISEMPPPlastic> CurrentSessionPSEMs => _session.CurrentSessionPSEMs;
        /// <summary>
        /// Filled once in each public constructor; derived types may replace it.
        /// </summary>
        public Dictionary<EntityType, EntityTypeSize> EntitySizes { get; protected set; }

        #region Constructors

        /// <summary>
        /// Leaves _session, Profile and EntitySizes null, so the forwarding members fail with
        /// NullReferenceException unless a derived type overrides them; Edition and PPType cannot
        /// be overridden.
        /// </summary>
        protected SessionSet()
        {
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="session"></param>
        /// <param name="edition"></param>
        public SessionSet(ISessionModel session, Edition edition)
        {
            _session = new SessionPP(session, edition);
            // The profile receives the new SessionPP and the model's profile, and it must be set
            // before the size table reads it.
            Profile = new ProfilePP(_session, session.Profile);
            EntitySizes = GetEntitiesSizes();
        }

        public SessionSet(SessionSet set, MaskRule mask)
        {
            // Only the reference is copied, so the derived set and the source share the printer,
            // slots and SEM wrappers.
            _session = set._session;
            // The new profile is built from the whole source set together with the mask rule.
            Profile = new ProfilePP(set, mask);
            EntitySizes = GetEntitiesSizes();
        }

        public SessionSet(SessionSet set, LayupRule layupRule)
        {
            // Shares the source session just as the mask-rule constructor does; only the profile
            // input differs.
            _session = set._session;
            Profile = new ProfilePP(set, layupRule);
            EntitySizes = GetEntitiesSizes();
        }

        #endregion Constructors

        #region MaterialPropertyObjecCalculation

        /// <summary>
        /// Builds one EntityTypeSize per entity type from the current Profile. Each key is added
        /// once, and FIBER_PREPARATION is added on both branches, so the table always holds the
        /// same key set. Values whose names contain UM are divided by 1000d, while InsetXFEW and
        /// InfillFSolidEW pass through unscaled.
        /// </summary>
        private Dictionary<EntityType, EntityTypeSize> GetEntitiesSizes()
        {
            var sizes = new Dictionary<EntityType, EntityTypeSize>();

            //Direct EW (height, width) evaluation.
            sizes.Add(EntityType.BRIM, new EntityTypeSize(Profile.FLThickness, Profile.BrimEWUM / 1000d, 0, 0));
            // Brim and skirt pass zero for the last two arguments.
            sizes.Add(EntityType.SKIRT, new EntityTypeSize(Profile.FLThickness, Profile.SkirtEWUM / 1000d, 0, 0));
            // The third argument divides the macro layer height by a per-entity ratio. For
            // example, MacroLayerHeight 0.3 with InfillRatioToMacro 2 gives 0.15, and
            // InfillPSolidEWUM 450 gives a fourth argument of 0.45.
            sizes.Add(EntityType.INFILL_SOLID_P, new EntityTypeSize(Profile.FLThickness, Profile.InfillPSolidEWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.InfillRatioToMacro, Profile.InfillPSolidEWUM / 1000d));
            sizes.Add(EntityType.MICRO_INFILL_P, new EntityTypeSize(Profile.FLThickness, Profile.Inset0EWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.Inset0EWUM / 1000d));
            // Cellular infill uses InfillPCellularEWUM for both widths.
            sizes.Add(EntityType.INFILL_CELLULAR_P, new EntityTypeSize(Profile.FLThickness, Profile.InfillPCellularEWUM / 1000d,
                Profile.MacroLayerHeight / Profile.InfillRatioToMacro, Profile.InfillPCellularEWUM / 1000d));
            sizes.Add(EntityType.INSET0, new EntityTypeSize(Profile.FLThickness, Profile.Inset0EWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.Inset0EWUM / 1000d));
            // Fiber insets and fiber infill use the full MacroLayerHeight with no ratio.
            sizes.Add(EntityType.INSET_XF, new EntityTypeSize(Profile.FLThickness, Profile.InsetXFEW,
                Profile.MacroLayerHeight, Profile.InsetXFEWUM / 1000d));
            sizes.Add(EntityType.INSET_XP, new EntityTypeSize(Profile.FLThickness, Profile.InsetXPEWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.InsetXPRatioToMacro, Profile.InsetXPEWUM / 1000d));
            // Interface and thin support take Inset0RatioToMacro; only thick support uses
            // SupportThickRatioToMacro.
            sizes.Add(EntityType.SUPPORT_INTERFACE, new EntityTypeSize(Profile.FLThickness, Profile.SupportEWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.SupportEWUMInterface / 1000d));
            sizes.Add(EntityType.SUPPORT_THICK, new EntityTypeSize(Profile.FLThickness, Profile.SupportEWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.SupportThickRatioToMacro, Profile.SupportEWUMRegular / 1000d));
            sizes.Add(EntityType.SUPPORT_THIN, new EntityTypeSize(Profile.FLThickness, Profile.SupportEWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.SupportEWUMRegular / 1000d));
            // Wipe tower and overhang micro infill repeat the INSET0 values, and overhang solid
            // infill repeats the INFILL_SOLID_P values.
            sizes.Add(EntityType.WIPE_TOWER, new EntityTypeSize(Profile.FLThickness, Profile.Inset0EWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.Inset0EWUM / 1000d));
            sizes.Add(EntityType.OVERHANG_SOLID_INFILL, new EntityTypeSize(Profile.FLThickness, Profile.InfillPSolidEWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.InfillRatioToMacro, Profile.InfillPSolidEWUM / 1000d));
            sizes.Add(EntityType.OVERHANG_MICRO_INFILL, new EntityTypeSize(Profile.FLThickness, Profile.Inset0EWUMFL / 1000d,
                Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.Inset0EWUM / 1000d));
            if (InsetFiberSlot != null)
            {
                // The height comes from the inset-fiber composite's priming line rather than from
                // FLThickness.
                sizes.Add(EntityType.FIBER_PREPARATION, new EntityTypeSize(InsetFiberSlot.Composite.PrimingLineHeight.Total, Profile.InsetXFEW, 0, 0));
            }
            else
            {
                // Without an inset fiber slot, the entry is all zeros.
                sizes.Add(EntityType.FIBER_PREPARATION, new EntityTypeSize(0, 0, 0, 0));
            }
            // InfillFSolidEW fills both the second and fourth arguments.
            sizes.Add(EntityType.INFILL_FIBER, new EntityTypeSize(Profile.FLThickness, Profile.InfillFSolidEW,
                Profile.MacroLayerHeight, Profile.InfillFSolidEW));
            return sizes;
        }

        #endregion MaterialPropertyObjecCalculation
    }
}
