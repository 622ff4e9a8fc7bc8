/*
 * Merges printer settings imported from the file at a path into the stored settings, along with
 * each printer's slots, slot materials and two kinds of extruder settings. Imported child records
 * are grouped by parent GUID and tied to the imported printer with that GUID. Stored non-temporary
 * printers that are missing from the import are passed to LowAP. For each imported printer, its
 * imported children and the stored children read for that printer go to UpdateToNew, and the
 * printers themselves are merged last.
 */
namespace SettingsDB.StoreManager
{
    using Aura.Util.Extensions;
    using SettingsDB;
    using SettingsDB.Factory;
    using SettingsDB.Settings;
    using SettingsDB.Stores;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Unity.Interception.Utilities;

    public partial class StoreManager
    {
        /// <summary>
        /// This method is used to update old printers in the setting store to the new one.
        /// </summary>
        protected virtual void UpdateToNewPrinters(string path)
        {
            ISettingsStore<PrinterSettings> settingStore = null;
            IList<SlotSettings> importedSlots = null;
            IList<SlotExtruderMaterialSetting> importedMaterials = null;
            IList<ExtruderPSettings> importedExtrudersP = null;
            IList<ExtruderCSettings> importedExtrudersC = null;
            List<SlotSettings> source = null;
            List<SlotExtruderMaterialSetting> materialsToBeAdded = null;
            settingStore = this._factory.GetSettingStore<PrinterSettings>();
            List<PrinterSettings> toImport = this._factory.ExportImportHelper.Import<PrinterSettings>(path).ToList<PrinterSettings>();
            this.AssignAPToSettings<PrinterSettings>(settingStore, toImport);
            importedSlots = this._factory.ExportImportHelper.Import<SlotSettings>(path);
            importedMaterials = this._factory.ExportImportHelper.Import<SlotExtruderMaterialSetting>(path);
            importedExtrudersP = this._factory.ExportImportHelper.Import<ExtruderPSettings>(path);
            importedExtrudersC = this._factory.ExportImportHelper.Import<ExtruderCSettings>(path);
            // Groups slots by ParentGUID and attaches the imported printer with that GUID, or null
            // when none matches. For slots with parents A, A and B where only printer A is
            // imported, this gives two groups: A with two slots, and B with a null printer that
            // the loop below never picks up.
            var listOfScopes = importedSlots.GroupBy(x => x.ParentGUID,
                (key, g) => new { Printer = toImport.FirstOrDefault(p => p.GUID == key), Slots = g }).ToList();
            var listOfScopesp = importedExtrudersP.GroupBy(x => x.ParentGUID,
                (key, g) => new { Printer = toImport.FirstOrDefault(p => p.GUID == key), Extruders = (IEnumerable<ExtruderPSettings>)g }).ToList();
            var listOfScopesc = importedExtrudersC.GroupBy(x => x.ParentGUID,
                (key, g) => new { Printer = toImport.FirstOrDefault(p => p.GUID == key), Extruders = (IEnumerable<ExtruderCSettings>)g }).ToList();
            // Materials carry no printer GUID, so each one is joined to the imported slot whose
            // GUID equals its PrinterSlotGuid and then grouped by that slot's ParentGUID.
            // Materials whose slot is not in the import drop out of the inner join.
            var listOfScopesM = importedMaterials.Join(importedSlots, m => m.PrinterSlotGuid, s => s.GUID, (m, s) => (MatSetting: m, SlotSetting: s))
                .GroupBy(t => t.SlotSetting.ParentGUID,
                    (key, g) => new { Printer = toImport.FirstOrDefault(p => p.GUID == key), Materials = g.Select(t => t.MatSetting) }).ToList();
            // Temporary printers in the store are left out. Any remaining stored printer whose
            // GUID matches no imported printer is passed to LowAP.
            List<PrinterSettings> listA = settingStore.ReadAll().Where<PrinterSettings>(delegate (PrinterSettings x) {
                return !x.IsTemp;
            }).ToList<PrinterSettings>();
            (from x in listA.Except<PrinterSettings>(toImport, x => x.GUID, x => x.GUID)
             select x).ForEach<PrinterSettings>(new Action<PrinterSettings>(this.LowAP<PrinterSettings>));
            // Applies the placeholder filter again after LowAP, so any printer that is now temporary is left out of the final merge.
            listA = (from x in listA
                     where !x.IsTemp
                     select x).ToList<PrinterSettings>();
            foreach (PrinterSettings p in toImport)
            {
                var slotScope = listOfScopes.SingleOrDefault(g => g.Printer == p);
                // A printer with no imported slots gets an empty list rather than null, so
                // UpdateToNew still receives both lists.
                List<SlotSettings> toBeAdded = slotScope != null ? slotScope.Slots.ToList<SlotSettings>() : new List<SlotSettings>();
                // The stored slots are read before UpdateToNew runs on them, and this same list is
                // used below to find the materials attached to the printer's existing slots.
                source = this._factory.GetSettingStore<SlotSettings>().ReadByParent(p.GUID, false).ToList<SlotSettings>();
                this.UpdateToNew<SlotSettings>(toBeAdded, source, true);
                materialsToBeAdded = listOfScopesM.SingleOrDefault(g => g.Printer == p)?.Materials.ToList<SlotExtruderMaterialSetting>() ?? new List<SlotExtruderMaterialSetting>();
                // Stored materials are reached through the stored slot list, keeping only those
                // whose slot belongs to this printer.
                List<SlotExtruderMaterialSetting> leftSettings = (from m in this._factory.GetSettingStore<SlotExtruderMaterialSetting>().ReadAll()
                                                                  join s in source on m.PrinterSlotGuid equals s.GUID
                                                                  where s.ParentGUID == p.GUID
                                                                  select m).ToList<SlotExtruderMaterialSetting>();
                this.UpdateToNew<SlotExtruderMaterialSetting>(materialsToBeAdded, leftSettings, true);

                // Extruder P and C settings follow the same pattern as slots: the imported group,
                // or an empty list, is merged against the stored records read for this printer's
                // GUID.
                var exPScope = listOfScopesp.SingleOrDefault(g => g.Printer == p);
                List<ExtruderPSettings> exPImort = exPScope != null ? exPScope.Extruders.ToList<ExtruderPSettings>() : new List<ExtruderPSettings>();
                List<ExtruderPSettings> exP = this._factory.GetSettingStore<ExtruderPSettings>().ReadByParent(p.GUID, false).ToList<ExtruderPSettings>();
                this.UpdateToNew<ExtruderPSettings>(exPImort, exP, true);

                var exCScope = listOfScopesc.SingleOrDefault(g => g.Printer == p);
                List<ExtruderCSettings> exCImort = exCScope != null ? exCScope.Extruders.ToList<ExtruderCSettings>() : new List<ExtruderCSettings>();
                List<ExtruderCSettings> exC = this._factory.GetSettingStore<ExtruderCSettings>().ReadByParent(p.GUID, false).ToList<ExtruderCSettings>();
                this.UpdateToNew<ExtruderCSettings>(exCImort, exC, true);
            }
            // Printers are merged only after all of their child records, against the filtered
            // stored list rather than the whole store.
            this.UpdateToNew<PrinterSettings>(toImport, listA, true);
        }

    }
}
