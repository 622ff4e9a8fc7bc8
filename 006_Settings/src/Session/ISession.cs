/*
 * Aggregates what one session exposes: its memento, the machine-state holder, a settings object
 * for each path category (global, brim, infill, overhang, inset, skirt, support), and separate
 * lists of plastic-only and plastic-fiber extruders. The rule queries take an ILayupRule and
 * report whether fiber perimeters or fiber infill are generated and which fiber infill type
 * applies. GetRegionDataForHeight picks a region-data entry from a supplied list for an integer
 * height.
 */
using System.Collections.Generic;

namespace Settings.Session
{
    public interface ISession
    {
        Memento.ISessionMemento SessionMemento { get; }
        Printer.IHolder Holder { get; }
        // common settings
        Entities.IGlobalSettings GlobalSettings { get; }
        Entities.Brim.IBrimSettings BrimSettings { get; }
        Entities.Infill.IInfillSettings InfillSettings { get; }
        Entities.Infill.IInfillPlasticSolidSettings InfillPlasticSolidSettings { get; }
        Entities.Overhang.IOverhangInfillSettings OverhangInfillSettings { get; }
        Entities.Overhang.IOverhangInsetSettings OverhangInsetSettings { get; }
        Entities.Infill.IInfillPlasticCellularSettings InfillPlasticCellularSettings { get; }
        /// <summary>
        /// Fiber infill has one global settings object, while the solid and cellular ones are typed
        /// to the shared base interface.
        /// </summary>
        Entities.Infill.IInfillFiberSettings InfillFiberSettingsGlobal { get; }
        Entities.Infill.IInfillFiberSettingsBase InfillFiberSolidSettings { get; }
        Entities.Infill.IInfillFiberSettingsBase InfillFiberCellularSettings { get; }
        Entities.Inset.IInsetSettings InsetSettings { get; }
        Entities.Inset.IInset0PlasticSettings Inset0PlasticSettings { get; }
        Entities.Inset.IInsetXPlasticSettings InsetXPlasticSettings { get; }
        Entities.Inset.IInsetFiberSettings InsetFiberSettings { get; }
        Entities.Skirt.ISkirtSettings SkirtSettings { get; }
        Entities.Support.ISupportCalculatedSettings SupportCalculatedSettings { get; }

        /// <summary>
        /// Both lists are exposed as List&lt;T&gt;, so callers can add or remove extruders
        /// directly.
        /// </summary>
        List<Printer.IExtruderP> ExtruderPs { get; }
        List<Printer.IExtruderPF> ExtruderPFs { get; }
        bool IsFiberPerimetersGenerated(Memento.ILayupRule lr);
        bool IsFiberInfillGenerated(Memento.ILayupRule lr);
        Aura.Models.Enums.FiberInfillType GetFiberInfillType(Memento.ILayupRule lr);

        /// <summary>
        /// The caller passes the list in rather than the session reading its own, so the caller
        /// decides which regions are searched.
        /// </summary>
        LayupData.IRegionData GetRegionDataForHeight(System.Collections.Generic.List<LayupData.IRegionData> regionDatas, int height);
    }
}
