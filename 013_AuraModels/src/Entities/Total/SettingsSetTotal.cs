/*
 * Holds one complete set of print settings: a printer, a profile, eight plastic
 * slot-extruder-material pairings for the printed features, and two composite pairings for fiber
 * insets and fiber infill. Two copy constructors reuse the printer and every pairing of an
 * existing set by reference and rebuild only the profile, from either a layup rule or a mask part.
 * GetPlasticSEMs and GetCompositeSEMs reduce the pairings to one per slot index, keeping the first
 * feature in a fixed order. GetSizesByEntityTypes maps each entity type to an EntityTypeSize built
 * from profile widths and layer heights.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Models.Entities.PrintData;
using Aura.Models.Entities.Project;
using Aura.Models.Enums;

namespace Aura.Models.Entities.Total
{
    public class SettingsSetTotal
    {
        #region Fields
        private readonly PrinterTotal _printer;
        private readonly ProfileTotal _profile;

        /// <summary>
        /// One pairing per plastic feature; several may point at the same slot number, which
        /// GetPlasticSEMs collapses to one entry.
        /// </summary>
        private readonly SEMPlasticTotal _inset0SEM;
        private readonly SEMPlasticTotal _insetXPSEM;
        private readonly SEMPlasticTotal _infillPSolidSEM;
        private readonly SEMPlasticTotal _infillPCellularSEM;
        private readonly SEMPlasticTotal _supportSEM;
        private readonly SEMPlasticTotal _supportInterfaceSEM;
        private readonly SEMPlasticTotal _brimSEM;
        private readonly SEMPlasticTotal _skirtSEM;

        /// <summary>
        /// The composite pairings may be null; GetCompositeSEMs and the FIBER_PREPARATION entry
        /// both test for that before use.
        /// </summary>
        private readonly SEMCompositeTotal _insetXFSEM;
        private readonly SEMCompositeTotal _infillFSEM;
        #endregion Fields

        /// <summary>
        /// All getters are virtual, and the methods below read these getters rather than the
        /// fields, so an override changes what GetPlasticSEMs, GetCompositeSEMs and
        /// GetSizesByEntityTypes see.
        /// </summary>
        public virtual PrinterTotal Printer => _printer;
        public virtual ProfileTotal Profile => _profile;

        public virtual SEMPlasticTotal Inset0SEM => _inset0SEM;
        public virtual SEMPlasticTotal InsetXPSEM => _insetXPSEM;
        public virtual SEMPlasticTotal InfillPSolidSEM => _infillPSolidSEM;
        public virtual SEMPlasticTotal InfillPCellularSEM => _infillPCellularSEM;
        public virtual SEMPlasticTotal SupportSEM => _supportSEM;
        public virtual SEMPlasticTotal SupportInterfaceSEM => _supportInterfaceSEM;
        public virtual SEMPlasticTotal BrimSEM => _brimSEM;
        public virtual SEMPlasticTotal SkirtSEM => _skirtSEM;

        public virtual SEMCompositeTotal InsetXFSEM => _insetXFSEM;
        public virtual SEMCompositeTotal InfillFSEM => _infillFSEM;

        #region Constructors
        /// <summary>
        /// Leaves every field null; the methods below dereference Profile and the plastic pairings,
        /// so a subclass must supply them before those methods are called.
        /// </summary>
        protected SettingsSetTotal()
        {
        }

        /// <summary>
        /// Stores each reference as passed, with no null checks; the assignment order differs from
        /// the parameter order, so match by name when editing.
        /// </summary>
        public SettingsSetTotal(PrinterTotal printer, ProfileTotal profile, SEMPlasticTotal inset0SEM, SEMPlasticTotal insetXpsem, SEMPlasticTotal infillPSolidSEM, SEMPlasticTotal infillPCellularSEM, SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM, SEMPlasticTotal brimSEM, SEMPlasticTotal skirtSEM, SEMCompositeTotal insetXfsem, SEMCompositeTotal infillFsem) {
            _printer = printer;
            _inset0SEM = inset0SEM;
            _insetXPSEM = insetXpsem;
            _infillPSolidSEM = infillPSolidSEM;
            _infillPCellularSEM = infillPCellularSEM;
            _supportSEM = supportSEM;
            _supportInterfaceSEM = supportInterfaceSEM;
            _brimSEM = brimSEM;
            _skirtSEM = skirtSEM;
            _profile = profile;
            _insetXFSEM = insetXfsem;
            _infillFSEM = infillFsem;
        }

        /// <summary>
        /// The printer and all ten pairings are copied by reference, so the new set shares them
        /// with settingsSet. Only the profile is new, built by ProfileTotal from settingsSet and
        /// the layup rule; settingsSet must not be null.
        /// </summary>
        public SettingsSetTotal(SettingsSetTotal settingsSet, LayupRule layupRule)
        {
            _printer = settingsSet.Printer;
            _inset0SEM = settingsSet.Inset0SEM;
            _insetXPSEM = settingsSet.InsetXPSEM;
            _infillPSolidSEM = settingsSet.InfillPSolidSEM;
            _infillPCellularSEM = settingsSet.InfillPCellularSEM;
            _supportSEM = settingsSet.SupportSEM;
            _supportInterfaceSEM = settingsSet.SupportInterfaceSEM;
            _brimSEM = settingsSet.BrimSEM;
            _skirtSEM = settingsSet.SkirtSEM;
            _profile = new ProfileTotal(settingsSet, layupRule);
            _insetXFSEM = settingsSet.InsetXFSEM;
            _infillFSEM = settingsSet.InfillFSEM;
        }

        /// <summary>
        /// Same copy as the layup-rule constructor, except that the new profile is built from
        /// settingsSet and the mask part.
        /// </summary>
        public SettingsSetTotal(SettingsSetTotal settingsSet, MaskPart maskPart)
        {
            _printer = settingsSet.Printer;
            _inset0SEM = settingsSet.Inset0SEM;
            _insetXPSEM = settingsSet.InsetXPSEM;
            _infillPSolidSEM = settingsSet.InfillPSolidSEM;
            _infillPCellularSEM = settingsSet.InfillPCellularSEM;
            _supportSEM = settingsSet.SupportSEM;
            _supportInterfaceSEM = settingsSet.SupportInterfaceSEM;
            _brimSEM = settingsSet.BrimSEM;
            _skirtSEM = settingsSet.SkirtSEM;
            _profile = new ProfileTotal(settingsSet, maskPart);
            _insetXFSEM = settingsSet.InsetXFSEM;
            _infillFSEM = settingsSet.InfillFSEM;
        }
        #endregion Constructors

        /// <summary>
        /// Returns one entry per distinct slot number, in the order of the checks below. When two
        /// features use the same slot, the earlier feature's pairing is kept; for example, if
        /// support and brim both use slot 2, only SupportSEM is listed. None of the eight plastic
        /// pairings may be null, because Exists reads Slot.Index without a null check.
        /// </summary>
        public virtual List<SEMPlasticTotal> GetPlasticSEMs()
        {
            var plasticSEMs = new List<SEMPlasticTotal>();

            // Inset0SEM is always added, because the list is still empty at this check and Exists
            // finds no match.
            if(!Exists(Inset0SEM, plasticSEMs)) plasticSEMs.Add(Inset0SEM);
            if(!Exists(InsetXPSEM, plasticSEMs)) plasticSEMs.Add(InsetXPSEM);
            if(!Exists(InfillPSolidSEM, plasticSEMs)) plasticSEMs.Add(InfillPSolidSEM);
            if(!Exists(InfillPCellularSEM, plasticSEMs)) plasticSEMs.Add(InfillPCellularSEM);
            if(!Exists(SupportSEM, plasticSEMs)) plasticSEMs.Add(SupportSEM);
            if(!Exists(SupportInterfaceSEM, plasticSEMs)) plasticSEMs.Add(SupportInterfaceSEM);
            if(!Exists(BrimSEM, plasticSEMs)) plasticSEMs.Add(BrimSEM);
            if(!Exists(SkirtSEM, plasticSEMs)) plasticSEMs.Add(SkirtSEM);

            return plasticSEMs;
        }

        /// <summary>
        /// Unlike GetPlasticSEMs, null composite pairings are skipped, so the result holds zero,
        /// one or two entries; if both use the same slot index, only InsetXFSEM is kept. Composite
        /// slots are never compared with plastic ones, so one slot index may appear in both lists.
        /// </summary>
        public virtual List<SEMCompositeTotal> GetCompositeSEMs()
        {
            var compositeSEMs = new List<SEMCompositeTotal>();

            if(InsetXFSEM != null) {
                if(!Exists(InsetXFSEM, compositeSEMs)) compositeSEMs.Add(InsetXFSEM);
            }

            if(InfillFSEM != null) {
                if(!Exists(InfillFSEM, compositeSEMs)) compositeSEMs.Add(InfillFSEM);
            }

            return compositeSEMs;
        }

        /// <summary>
        /// Builds a new dictionary on each call from the current Profile. Every width is divided by
        /// 1000, and most layer heights are MacroLayerHeight divided by a per-feature ratio; for
        /// example, with double values, a MacroLayerHeight of 0.6 and a ratio of 3 give 0.2. Each
        /// EntityType may appear only once, because the collection initializer calls Add, which
        /// throws on a repeated key.
        /// </summary>
        public virtual Dictionary<EntityType, EntityTypeSize> GetSizesByEntityTypes()
        {
            // INSET0, MICRO_INFILL_P, WIPE_TOWER and OVERHANG_MICRO_INFILL share the Inset0 widths
            // and ratio. INFILL_SOLID_P and OVERHANG_SOLID_INFILL share the solid infill values,
            // and INFILL_CELLULAR_P passes its cellular width twice. SUPPORT_THIN and
            // SUPPORT_INTERFACE divide by Inset0RatioToMacro, while SUPPORT_THICK uses its own
            // ratio. BRIM and SKIRT pass 0 for the last two values. INSET_XF and INFILL_FIBER use
            // MacroLayerHeight undivided and come from Profile even when no composite pairing
            // exists. FIBER_PREPARATION uses InsetXFSEM's priming line height in place of
            // FLThickness, or all zeros when InsetXFSEM is null.
            return new Dictionary<EntityType, EntityTypeSize>() {
                {
                    EntityType.INSET0, new EntityTypeSize(Profile.FLThickness, Profile.Inset0EWUMFL / 1000,
                        Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.Inset0EWUM / 1000)
                },
                {
                    EntityType.MICRO_INFILL_P, new EntityTypeSize(Profile.FLThickness, Profile.Inset0EWUMFL / 1000,
                        Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.Inset0EWUM / 1000)
                },
                {
                    EntityType.WIPE_TOWER, new EntityTypeSize(Profile.FLThickness, Profile.Inset0EWUMFL / 1000,
                        Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.Inset0EWUM / 1000)
                },
                {
                    EntityType.OVERHANG_MICRO_INFILL, new EntityTypeSize(Profile.FLThickness,
                        Profile.Inset0EWUMFL / 1000, Profile.MacroLayerHeight / Profile.Inset0RatioToMacro,
                        Profile.Inset0EWUM / 1000)
                },
                {
                    EntityType.INSET_XP, new EntityTypeSize(Profile.FLThickness, Profile.InsetXPEWUMFL / 1000,
                        Profile.MacroLayerHeight / Profile.InsetXPRatioToMacro, Profile.InsetXPEWUM / 1000)
                },
                {
                    EntityType.INFILL_SOLID_P, new EntityTypeSize(Profile.FLThickness,
                        Profile.InfillPSolidEWUMFL / 1000, Profile.MacroLayerHeight / Profile.InfillRatioToMacro,
                        Profile.InfillPSolidEWUM / 1000)
                },
                {
                    EntityType.OVERHANG_SOLID_INFILL, new EntityTypeSize(Profile.FLThickness,
                        Profile.InfillPSolidEWUMFL / 1000, Profile.MacroLayerHeight / Profile.InfillRatioToMacro,
                        Profile.InfillPSolidEWUM / 1000)
                },
                {
                    EntityType.INFILL_CELLULAR_P, new EntityTypeSize(Profile.FLThickness,
                        Profile.InfillPCellularEWUM / 1000, Profile.MacroLayerHeight / Profile.InfillRatioToMacro,
                        Profile.InfillPCellularEWUM / 1000)
                },
                {
                    EntityType.SUPPORT_THICK, new EntityTypeSize(Profile.FLThickness,
                        Profile.SupportEWUMFL / 1000,
                        Profile.MacroLayerHeight / Profile.SupportThickRatioToMacro,
                        Profile.SupportEWUMRegular / 1000)
                },
                {
                    EntityType.SUPPORT_THIN, new EntityTypeSize(Profile.FLThickness, Profile.SupportEWUMFL / 1000,
                        Profile.MacroLayerHeight / Profile.Inset0RatioToMacro, Profile.SupportEWUMRegular / 1000)
                },
                {
                    EntityType.SUPPORT_INTERFACE, new EntityTypeSize(Profile.FLThickness,
                        Profile.SupportEWUMFL / 1000, Profile.MacroLayerHeight / Profile.Inset0RatioToMacro,
                        Profile.SupportEWUMInterface / 1000)
                },
                {
                    EntityType.BRIM,
                    new EntityTypeSize(Profile.FLThickness, Profile.BrimEWUM / 1000, 0, 0)
                },
                {
                    EntityType.SKIRT,
                    new EntityTypeSize(Profile.FLThickness, Profile.SkirtEWUM / 1000, 0, 0)
                },
                {
                    EntityType.INSET_XF,
                    new EntityTypeSize(Profile.FLThickness, Profile.InsetXFEWUM / 1000,
                        Profile.MacroLayerHeight, Profile.InsetXFEWUM / 1000)
                },
                {
                    EntityType.FIBER_PREPARATION, InsetXFSEM != null
                        ? new EntityTypeSize(InsetXFSEM.Material.PrimingLineHeight,
                            Profile.InsetXFEWUM / 1000, 0, 0)
                        : new EntityTypeSize(0, 0, 0, 0)
                },
                {
                    EntityType.INFILL_FIBER, new EntityTypeSize(Profile.FLThickness,
                        Profile.InfillFSolidEWUM / 1000, Profile.MacroLayerHeight, Profile.InfillFSolidEWUM / 1000)
                }
            };
        }

        /// <summary>
        /// Slots are matched by Index, not by reference, so two distinct pairings on the same slot
        /// number count as duplicates. Both semDTO and every listed item must have a non-null Slot.
        /// </summary>
        private static bool Exists(ISEMTotal semDTO, List<SEMPlasticTotal> plasticSEMs)
        {
            return plasticSEMs.Count(item => item.Slot.Index == semDTO.Slot.Index) > 0;
        }
        
        /// <summary>
        /// Applies the same slot-index test as the plastic overload, but only against other
        /// composite pairings already listed.
        /// </summary>
        private static bool Exists(SEMCompositeTotal semDTO, List<SEMCompositeTotal> compositeSEMs)
        {
            return compositeSEMs.Count(item => item.Slot.Index == semDTO.Slot.Index) > 0;
        }
    }
}
