/*
 * Resolves conflicts and clears for printers, profiles and generic temporary settings. Each
 * variant walks a dictionary that maps an incoming item to a ConflictMode. With FILL_OLD_FROM_NEW
 * it reads the stored item with the same GUID, fills it from the incoming one and, for printers
 * and profiles, updates the children. With SAVE_OLD_AS_COPY it clones the incoming item and passes
 * the clone and the matching children to LowAP. Cleared items go to AddExistItem together with
 * children found by ParentGUID, ProfileGuid or PrinterSlotGuid; the temporary variant instead
 * passes each one to LowAP and writes it to the store.
 */
using System.Linq;
using Aura.Util.Extensions;
using Unity.Interception.Utilities;
using Newtonsoft.Json;
using SettingsDB.Attributes;
using SettingsDB.Enums;
using SettingsDB.Factory;
using SettingsDB.Properties;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using Slot = SettingsDB.Settings.SlotSettings;
using ExtruderP = SettingsDB.Settings.ExtruderPSettings;
using ExtruderC = SettingsDB.Settings.ExtruderCSettings;
using Printer = SettingsDB.Settings.PrinterSettings;
using PMSetting = SettingsDB.Settings.PMSettings;
using SEMSettings = SettingsDB.Settings.SlotExtruderMaterialSetting;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Stores;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        /// <summary>
        /// Pairs old and new SEM settings through an inner join on GUID. An item present in only
        /// one collection gets no pair, and a GUID repeated on one side pairs with each match on
        /// the other. Both full collections are still passed on along with the pairs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual void UpdateChildren(IReadOnlyCollection<SEMSettings> newSEMSettings, IReadOnlyCollection<SEMSettings> oldSEMSettings)
        {
            IList<(SEMSettings oldSetting, SEMSettings newSetting)> joinedChildrens = oldSEMSettings
                .Join(newSEMSettings,
                    oi => oi.GUID,
                    ni => ni.GUID,
                    (old, nw) => (old, nw)).ToList();
            UpdateNotAPListBSContainer(oldSEMSettings, newSEMSettings, joinedChildrens);
        }

        /// <summary>
        /// All conflicts are handled before any clears, so a printer listed in both goes through
        /// its conflict branch first. The sems list is used only in the clears pass.
        /// </summary>
        protected virtual void ProcessConflictsAndClears(Dictionary<Printer, ConflictMode> conflicts, IReadOnlyCollection<Printer> clears, IList<ExtruderC> extrudersC, IList<ExtruderP> extrudersP, IList<Slot> slots, IList<SEMSettings> sems)
        {
            if (conflicts.TrueAny())
            {
                foreach (KeyValuePair<Printer, ConflictMode> kvp in conflicts)
                {
                    // ConflictMode values other than the two cases below leave the entry
                    // unhandled.
                    switch (kvp.Value)
                    {
                        case ConflictMode.FILL_OLD_FROM_NEW:
                            Printer old = _factory.GetSettingStore<Printer>().Read(kvp.Key.GUID, false);
                            FillSettingsByApproval(old, kvp.Key);
                            // The slots and both extruder lists are updated against the incoming
                            // printer only after the printer itself has been filled.
                            UpdateChildren(slots, kvp.Key);
                            UpdateChildren(extrudersC, kvp.Key);
                            UpdateChildren(extrudersP, kvp.Key);
                            break;
                        case ConflictMode.SAVE_OLD_AS_COPY:
                            Printer oldItemFull = _factory.GetSettingStore<Printer>().Clone(kvp.Key, true); ;

                            LowAP(oldItemFull);
                            // Only children whose ParentGUID equals the incoming printer's GUID go
                            // to LowAP; SEM settings are not passed here.
                            extrudersC.Where(es => es.ParentGUID == kvp.Key.GUID).ForEach(LowAP);
                            extrudersP.Where(es => es.ParentGUID == kvp.Key.GUID).ForEach(LowAP);
                            slots.Where(es => es.ParentGUID == kvp.Key.GUID).ForEach(LowAP);
                            break;
                    }
                }
            }

            if (clears.TrueAny())
            {
                foreach (Printer clear in clears)
                {
                    AddExistItem(clear);
                    // The slot set is materialized because it is used twice: for AddExistItem and
                    // to find SEMs by PrinterSlotGuid. Example: clearing printer g with slot S1
                    // (parent g), slot S2 (another parent) and SEM E1 pointing at S1 adds g, S1
                    // and E1, but not S2.
                    var clearSlots = slots.Where(s => s.ParentGUID == clear.GUID).ToList();
                    clearSlots.ForEach(AddExistItem);
                    clearSlots.ForEach(sd => sems.Where(se => se.PrinterSlotGuid == sd.GUID).ForEach(AddExistItem));
                    extrudersC.Where(s => s.ParentGUID == clear.GUID).ForEach(AddExistItem);
                    extrudersP.Where(s => s.ParentGUID == clear.GUID).ForEach(AddExistItem);
                }
            }
        }

        protected virtual void ProcessConflictsAndClears(Dictionary<ProfileSettings, ConflictMode> conflicts, IReadOnlyCollection<ProfileSettings> clears, IList<PMSetting> pmSettingses)
        {

            if (conflicts.TrueAny())
            {
                foreach (KeyValuePair<ProfileSettings, ConflictMode> kvp in conflicts)
                {
                    switch (kvp.Value)
                    {
                        case ConflictMode.FILL_OLD_FROM_NEW:
                            ProfileSettings old = _factory.GetSettingStore<ProfileSettings>().Read(kvp.Key.GUID, false);
                            FillSettingsByApproval(old, kvp.Key);
                            // The selector makes UpdateChildren match PM settings to the profile
                            // by ProfileGuid.
                            UpdateChildren(pmSettingses, e => e.ProfileGuid, kvp.Key);
                            break;
                        case ConflictMode.SAVE_OLD_AS_COPY:
                            ProfileSettings oldItemFull = _factory.GetSettingStore<ProfileSettings>().Clone(kvp.Key, true);

                            LowAP(oldItemFull);
                            // This lazy query is enumerated once, by the ForEach below.
                            IEnumerable<PMSetting> olds = pmSettingses.Where(es => es.ProfileGuid == kvp.Key.GUID);

                            olds.ForEach(LowAP);
                            break;
                    }
                }
            }

            if (clears.TrueAny())
            {
                foreach (ProfileSettings clear in clears)
                {
                    AddExistItem(clear);
                    // ToList collects every matching PM setting before AddExistItem runs on any of
                    // them.
                    pmSettingses.Where(s => s.ProfileGuid == clear.GUID).ToList().ForEach(AddExistItem);
                }
            }
        }

        protected virtual void ProcessConflictsAndClearsForTemp<TModel>(Dictionary<TModel, ConflictMode> conflicts, IEnumerable<TModel> clears) where TModel : class, IBaseSettings
        {
            TModel old;
            // The store for the model type is fetched once and serves both the FILL_OLD_FROM_NEW
            // read and the writes of cleared items.
            ISettingsStore<TModel> _store = _factory.GetSettingStore<TModel>();

            if (conflicts.TrueAny())
            {
                foreach (KeyValuePair<TModel, ConflictMode> kvp in conflicts)
                {
                    switch (kvp.Value)
                    {
                        case ConflictMode.FILL_OLD_FROM_NEW:
                            old = _store.Read(kvp.Key.GUID, false);
                            FillSettingsByApproval(old, kvp.Key);
                            break;
                        case ConflictMode.SAVE_OLD_AS_COPY:
                            TModel oldItemFull = CloneItemSettings(kvp.Key, true, true);
                            break;
                    }
                }
            }

            // Unlike the other variants, this loop has no TrueAny guard, so clears must be
            // non-null; an empty sequence writes nothing. LowAP runs before WriteToDB, so the
            // written item carries its effect.
            foreach (TModel clear in clears)
            {
                LowAP(clear);
                _store.WriteToDB(clear);
            }
        }
    }
}
