/*
 * Turns a saved session memento into live settings objects. The constructor first builds each
 * distinct plastic material once and shares it between the plastic-only and plastic-fiber
 * extruders. It then creates one extruder per material assignment, matched to the printer's
 * extruder memento by index. Next it asks the factory for every settings group, passing the
 * extruders looked up by index and the shared calculator. Some groups take earlier groups as
 * input, so the construction order matters. The query methods let a layup rule override the
 * session-wide fiber settings, and pick the region data that covers a height.
 */
using Aura.Models.Enums;
namespace Settings.Session
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Aura.Engine.Util;

    using Settings.Entities;
    using Settings.Entities.Brim;
    using Settings.Entities.Infill;
    using Settings.Entities.Inset;
    using Settings.Entities.Overhang;
    using Settings.Entities.Skirt;
    using Settings.Entities.Support;
    using Settings.LayupData;
    using Settings.Memento;
    using Settings.Printer;

    /// <summary>
    /// Holds the settings and extruders of one session; every property is set once, in the
    /// constructor.
    /// </summary>
    public sealed class Session : ISession
    {
        #region Properties

        public ISessionMemento SessionMemento { get; private set; }

        public IHolder Holder { get; private set; }

        public IGlobalSettings GlobalSettings { get; private set; }

        public IBrimSettings BrimSettings { get; private set; }

        public IInfillSettings InfillSettings { get; private set; }

        public IOverhangInfillSettings OverhangInfillSettings { get; private set; }

        public IOverhangInsetSettings OverhangInsetSettings { get; private set; }

        public IInfillPlasticSolidSettings InfillPlasticSolidSettings { get; private set; }

        public IInfillPlasticCellularSettings InfillPlasticCellularSettings { get; private set; }

        public IInfillFiberSettings InfillFiberSettingsGlobal { get; private set; }

        public IInfillFiberSettingsBase InfillFiberSolidSettings { get; private set; }

        public IInfillFiberSettingsBase InfillFiberCellularSettings { get; private set; }

        public IInsetSettings InsetSettings { get; private set; }

        public IInset0PlasticSettings Inset0PlasticSettings { get; private set; }

        public IInsetXPlasticSettings InsetXPlasticSettings { get; private set; }

        public IInsetFiberSettings InsetFiberSettings { get; private set; }

        public ISkirtSettings SkirtSettings { get; private set; }

        public ISupportCalculatedSettings SupportCalculatedSettings { get; private set; }

        /// <summary>
        /// Plastic-only extruders, one per entry of the memento's plastic material list and in the
        /// same order.
        /// </summary>
        public List<IExtruderP> ExtruderPs { get; }

        /// <summary>
        /// Plastic-fiber extruders; empty when no fiber material is found.
        /// </summary>
        public List<IExtruderPF> ExtruderPFs { get; }

        #endregion

        #region Constructors and Destructors

        public Session(ISessionMemento memento, IExtrusionCalculator calculator, ISettingsFactory factory)
        {
            // With no factory the constructor stops here, so every property stays null, including
            // both extruder lists.
            if (factory == null)
            {
                return;
            }

            this.SessionMemento = memento;
            this.Holder = factory.CreateHolder();
            this.ExtruderPs = new List<IExtruderP>();
            // Plastic materials from both extruder kinds are merged and deduplicated with the
            // comparer, so a material used by several extruders is created only once.
            var materialMementos =
                memento.ExtrudersPMaterials.Select(x => x.Material)
                    .Union(memento.ExtrudersPFMaterials.Select(x => x.MaterialP))
                    .Distinct(MaterialPMemento.MaterialPMementoComparer);
            var materials = new Dictionary<MaterialPMemento, Material.IMaterialP>();
            foreach (var materialMemento in materialMementos)
            {
                var material = factory.CreateMaterialP(materialMemento);
                materials.Add(materialMemento, material);
            }

            foreach (var pMaterialMemento in memento.ExtrudersPMaterials)
            {
                // SingleOrDefault yields null when the printer has no extruder with this index,
                // and that null goes to the factory; it throws if two extruders share the index.
                var pMemento = this.SessionMemento.Printer.ExtrudersP.SingleOrDefault(x => x.ExtruderIndex.Equals(pMaterialMemento.Index));
                // Single throws when no key, or more than one key, equals the assigned material.
                var pMaterial = materials.Single(x => x.Key.Equals(pMaterialMemento.Material));
                var extruder = factory.CreatExtruderP(pMaterial.Value, pMemento);
                this.ExtruderPs.Add(extruder);
            }

            this.ExtruderPFs = new List<IExtruderPF>();
            IEnumerable<MaterialFMemento> fiberMementos =
                memento.ExtrudersPFMaterials.Select(x => x.MaterialF)
                    .Distinct(MaterialFMemento.MaterialFMementoComparer);
            Dictionary<IMaterialFMemento, Material.IMaterialF> fibers =
                new Dictionary<IMaterialFMemento, Material.IMaterialF>();
            // Fiber materials and plastic-fiber extruders are built only when this check reports
            // fiber mementos; otherwise ExtruderPFs stays empty.
            if (fiberMementos.TrueAny())
            {
                foreach (var fiberMemento in fiberMementos)
                {
                    var fiber = factory.CreateMaterialF(fiberMemento);
                    fibers.Add(fiberMemento, fiber);
                }

                foreach (var pfMaterialMemento in memento.ExtrudersPFMaterials)
                {
                    var pfMemento =
                        this.SessionMemento.Printer.ExtrudersPF.SingleOrDefault(x => x.ExtruderIndex.Equals(pfMaterialMemento.Index));
                    // The plastic half comes from the same dictionary as above, which already
                    // holds plastic-fiber materials through the Union.
                    var pMaterial = materials.Single(x => x.Key.Equals(pfMaterialMemento.MaterialP));
                    var fMaterial = fibers.Single(x => x.Key.Equals(pfMaterialMemento.MaterialF));
                    var extruder = factory.CreatExtruderPF(pMaterial.Value, fMaterial.Value, pfMemento);
                    this.ExtruderPFs.Add(extruder);
                }
            }

            this.GlobalSettings = factory.CreateGlobalSettings(memento);
            this.BrimSettings = factory.CraeteBrimSettings(memento, this.GetExtruder(memento.BrimExtruder), calculator);
            // InfillSettings must exist before the two plastic infill groups below, which receive
            // it.
            this.InfillSettings = factory.CreateInfillSettings(memento);
            this.InfillPlasticSolidSettings = factory.CreateInfillPlasticSolidSettings(
                memento,
                this.GetExtruder(memento.InfillSolidExtruder),
                calculator,
                this.InfillSettings);
            this.InfillPlasticCellularSettings = factory.CreateInfillPlasticCellularSettings(
                memento,
                this.GetExtruder(memento.InfillPlasticCellularExtruder),
                calculator,
                this.InfillSettings);
            // A fiber extruder index with no value yields a null extruder here.
            this.InfillFiberSettingsGlobal = factory.CreateInfillFiberSettings(memento, this.GetExtruderF(memento.InfillFiberExtruder));
            this.InfillFiberSolidSettings = factory.CreateInfillFiberSolidSettings(memento, calculator);
            this.InfillFiberCellularSettings = factory.CreateInfillFiberCellularSettings(memento, calculator);
            this.InsetSettings = factory.CreateInsetSettings();
            // Inset0PlasticSettings is built before the support and overhang infill groups, which
            // take it as input.
            this.Inset0PlasticSettings = factory.CreateInset0PlasticSettings(
                memento,
                this.GetExtruder(memento.Inset0Extruder),
                calculator);
            this.InsetXPlasticSettings = factory.CreateInsetXPlasticSettings(
                memento,
                this.GetExtruder(memento.InsetPlasticExtruder),
                calculator);
            this.InsetFiberSettings = factory.CreateInsetFiberSettings(
                memento,
                this.GetExtruderF(memento.InsetFiberExtruder), calculator);
            this.SkirtSettings = factory.CreateSkirtSettings(memento, this.GetExtruder(memento.SkirtExtruder), calculator);
            this.SupportCalculatedSettings = factory.CreateSupportCalculatedSettings(
                memento,
                this.GetExtruder(memento.SupportExtruder),
                this.GetExtruder(memento.InterfaceSupportExtruder),
                calculator,
                this.Inset0PlasticSettings);
            // Needs both plastic inset groups, so it has to stay after them.
            this.OverhangInfillSettings = factory.CreateOverhangInfillSettings(
                memento,
                this.Inset0PlasticSettings,
                this.InsetXPlasticSettings);
            this.OverhangInsetSettings = factory.CreateOverhangInsetSettings(memento);
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null layup rule falls back to the session-wide fiber perimeter flag; otherwise the
        /// rule's own value wins. The next two methods follow the same pattern.
        /// </summary>
        public bool IsFiberPerimetersGenerated(ILayupRule lr)
        {
            if (lr == null)
            {
                return this.InsetFiberSettings.GenerateFiberPerimeters;
            }

            return lr.TrueGenerateFiberPerimeters;
        }

        public bool IsFiberInfillGenerated(ILayupRule lr)
        {
            if (lr == null)
            {
                return this.InfillFiberSettingsGlobal.GenerateFiberInfill;
            }

            return lr.TrueGenerateFiberInfill;
        }

        public FiberInfillType GetFiberInfillType(ILayupRule lr)
        {
            if (lr == null)
            {
                return this.InfillFiberSettingsGlobal.FiberInfillType;
            }

            return lr.TrueFiberInfillType;
        }

        /// <summary>
        /// Returns null when layup rules are off, or when there are fewer than two region datas;
        /// otherwise it returns the first covering entry or null.
        /// </summary>
        public IRegionData GetRegionDataForHeight(List<IRegionData> regionDatas, int height)
        {
            if (!this.SessionMemento.Profile.LayupRule.TrueUseLayupRules)
            {
                return null;
            }

            if (!regionDatas.TrueAny() || regionDatas.Count == 1)
            {
                return null;
            }

            // The entries are sorted by ascending priority, and the last one, which has the
            // highest priority value, is dropped. For example, with priorities 1, 2 and 3, the
            // entry with priority 3 is never returned. OrderBy is stable, so entries with equal
            // priority keep their input order.
            var sortedRegionDatas = regionDatas.OrderBy(x => x.Priority).ToList();
            sortedRegionDatas = sortedRegionDatas.Take(sortedRegionDatas.Count - 1).ToList();
            // Both bounds are inclusive: an entry spanning 0 to 1000 matches heights 0 and 1000.
            var value = sortedRegionDatas.FirstOrDefault(x => x.StartHeightUM <= height && x.EndHeightUM >= height);

            return value;
        }

        /// <summary>
        /// Returns null when no plastic extruder has this index; throws if several have it.
        /// </summary>
        private IExtruderP GetExtruder(int x)
        {
            return this.ExtruderPs.SingleOrDefault(e => e.ExtruderIndex == x);
        }

        private IExtruderPF GetExtruderF(int? x)
        {
            if (!x.HasValue)
            {
                return null;
            }

            // The int? comparison is lifted, and only runs here once a value is known to be
            // present.
            return this.ExtruderPFs.SingleOrDefault(e => e.ExtruderIndex == x);
        }

        #endregion
    }
}
