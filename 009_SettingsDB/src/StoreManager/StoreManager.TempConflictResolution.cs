/*
 * Resolves import conflicts and clears for printers and profiles held in temporary lists, then
 * writes the results to the setting stores from `_factory`. For printers, only one conflict is
 * handled: it either fills the stored printer and re-parents the temp extruders and slots to it,
 * or clones the incoming printer. For profiles, every conflict is handled, and
 * `SyncProfileMaterials` keeps the profile-material links in step. `RemoveUnresolvedPMs` changes
 * the caller's list in place. Because of that, links whose plastic or composite is missing are
 * also left out of the writes that handle clears.
 */
using Aura.Util.Extensions;

using SettingsDB.Enums;
using SettingsDB.Factory;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Stores;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Unity.Interception.Utilities;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        /// <summary>
        /// Handles printer conflicts and clears. Slot-material links are read from the store for
        /// both the temp slots and the stored slots, so a fill can copy the links from one set to
        /// the other.
        /// </summary>
        protected virtual void ProcessConflictsAndClearsForTemp(
            Dictionary<PrinterSettings, ConflictMode> conflicts,
            IReadOnlyCollection<PrinterSettings> clears,
            List<ExtruderCSettings> tempExtrudersC,
            List<ExtruderPSettings> tempExtrudersP,
            List<SlotSettings> tempSlots)
        {
            var printerStore = _factory.GetSettingStore<PrinterSettings>();
            var slotStore = _factory.GetSettingStore<SlotSettings>();
            var semStore = _factory.GetSettingStore<SlotExtruderMaterialSetting>();

            if (conflicts.TrueAny())
            {
                // Only the first entry of the dictionary is processed, even when several conflicts
                // are passed in.
                var conflict = conflicts.FirstOrDefault();
                var clone = printerStore.Read(conflict.Key.GUID, false);

                var oldsSlots = tempSlots.Where(v => v.ParentGUID == conflict.Key.GUID);
                // Material links whose slot belongs to the temp slots of the
                // conflicting printer.
                var oldsSEMSlotsInParameters = oldsSlots.Join(semStore.ReadAll(), k => k.GUID, v => v.PrinterSlotGuid, (k, v) => v).ToList();

                var newsSlots = slotStore.ReadByParent(conflict.Key.GUID, false).ToList();
                // Links that already belong to the printer's slots stored in the database.
                var newsSEMSlotsInParameters = semStore.ReadAll().Join(newsSlots, v => v.PrinterSlotGuid, k => k.GUID, (v, k) => v).ToList();
                
                switch (conflict.Value)
                {
                    case ConflictMode.FILL_OLD_FROM_NEW: 
                        FillSettingsByApproval(clone, conflict.Key);
                        
                        // Slot-material links are copied only when the stored printer is not fully
                        // approved.
                        if (!clone.IsBelmetoApproved.Total)
                        {
                            UpdateChildren(oldsSEMSlotsInParameters, newsSEMSlotsInParameters);
                        }
                        
                        // The temp children are attached to the stored printer read at the start
                        // of this method.
                        UpdateChildren(tempExtrudersP, clone);
                        UpdateChildren(tempExtrudersC, clone);
                        UpdateChildren(tempSlots, clone);
                        break;

                    case ConflictMode.OVERWRITE_OLD_CLONE_NEW:
                        clone = this.CloneItemSettings(conflict.Key, true, true);
                        break;
                }
            }

            if (clears.TrueAny())
            {
                var slotsOfNotOverwrite = tempSlots;
                // This join is built before anything below writes to the store. It therefore
                // matches the links as they were before this step, using the temp slot GUIDs.
                var semOfNotOverwrite = slotsOfNotOverwrite.Join(semStore.ReadAll(), k => k.GUID, v => v.PrinterSlotGuid, (k, v) => v).ToList();

                foreach (var item in clears)
                {
                    // Each cleared printer goes through `LowAP` before it is written.
                    this.LowAP(item);
                    printerStore.WriteToDB(item);
                }

                tempSlots.ForEach(slotStore.WriteToDB);
                tempExtrudersC.ForEach(_factory.GetSettingStore<ExtruderCSettings>().WriteToDB);
                tempExtrudersP.ForEach(_factory.GetSettingStore<ExtruderPSettings>().WriteToDB);
                semOfNotOverwrite.ForEach(semStore.WriteToDB);
            }
        }
        /// <summary>
        /// Profile version of the method. Unlike the printer version, it loops over every conflict.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual void ProcessConflictsAndClearsForTemp(
            Dictionary<ProfileSettings, ConflictMode> conflicts,
            List<ProfileSettings> clears,
            IList<PMSettings> tempPMSettings)
        {
            var profileStore = _factory.GetSettingStore<ProfileSettings>();
            var pmStore = _factory.GetSettingStore<PMSettings>();

            foreach (var conflict in conflicts)
            {
                ProfileSettings clone;
                var nameInDB = profileStore.Read(conflict.Key.GUID, false);
                var mode = conflict.Value;

                // Profile-material links stored for the conflicting profile. A fill passes them on
                // so they can be removed.
                var pmsInDB = pmStore.ReadAll().Where(v => v.ProfileGuid == conflict.Key.GUID).ToList();

                switch (mode)
                {
                    case ConflictMode.FILL_OLD_FROM_NEW:
                        FillSettingsByApproval(nameInDB, conflict.Key);
                        SyncProfileMaterials(nameInDB, conflict.Key, pmsInDB, tempPMSettings);
                        break;

                    case ConflictMode.OVERWRITE_OLD_CLONE_NEW:
                        clone = profileStore.Clone(conflict.Key, true);
                        this.LowAP(clone);
                        // With no stored profile, `SyncProfileMaterials` builds fresh links on the
                        // new clone from the temp list.
                        SyncProfileMaterials(null, clone, null, tempPMSettings);
                        break;
                }
            }

            if (clears.TrueAny())
            {
                foreach (var item in clears)
                {
                    this.LowAP(item);
                    profileStore.WriteToDB(item);
                }

                if (tempPMSettings != null)
                {
                    // This writes `tempPMSettings` after `SyncProfileMaterials` has already
                    // removed any unresolved entries from it.
                    tempPMSettings.ForEach(pmStore.WriteToDB);
                }
            }
        }

        /// <summary>
        /// Picks a path from which arguments are null. With a stored profile that is fully
        /// approved, nothing changes. With a stored profile that is not approved, its stored links
        /// are replaced by clones of the temp links. With no stored profile, a new link is created
        /// on `updated` for each temp link's material.
        /// </summary>
        private void SyncProfileMaterials(ProfileSettings clone, ProfileSettings updated, IList<PMSettings> pmsInDB, IList<PMSettings> pms)
        {
            if (clone != null && updated != null && ((IBelmetoApproved)clone).IsBelmetoApproved.Total) return;
            if (clone != null && updated != null && pms != null)
            {
                RemoveUnresolvedPMs(pms);
                pmsInDB.ForEach(RemoveItemSettings);
                pms.ForEach(ClonePmSettings);
            }
            if (clone == null && updated != null && pms != null)
            {
                RemoveUnresolvedPMs(pms);

                foreach (var pm in pms)
                {
                    Guid? id = pm.PlasticGuid;
                    // The plastic is used when `PlasticGuid` is set; otherwise the composite is
                    // read.
                    IMaterial material = id != null
                        ? (IMaterial)_factory.GetSettingStore<PlasticSettings>().Read((Guid)id, false)
                        : _factory.GetSettingStore<CompositeSettings>().Read((Guid)pm.CompositeGuid, false);
                    CreateAndAddNewPM(updated, material);
                }
            }
        }
        /// <summary>
        /// Removes, in place, each link whose plastic or composite GUID points to nothing in its
        /// store.
        /// </summary>
        private void RemoveUnresolvedPMs(IList<PMSettings> pms)
        {
            // The loop walks backwards so that `RemoveAt` shifts only entries already visited. For
            // example, with a count of 3, removing index 2 leaves indices 0 and 1 as they were.
            for (int i = pms.Count - 1; i >= 0; i--)
            {
                if (pms[i].PlasticGuid != null)
                {
                    if (_factory.GetSettingStore<PlasticSettings>().Read((Guid)pms[i].PlasticGuid, false) == null)
                    {
                        pms.RemoveAt(i);
                        // `continue` is needed because after the removal, `pms[i]` no longer
                        // refers to the entry just checked.
                        continue;
                    }
                }

                if (pms[i].CompositeGuid != null)
                {
                    if (_factory.GetSettingStore<CompositeSettings>().Read((Guid)pms[i].CompositeGuid, false) == null)
                    {
                        pms.RemoveAt(i);
                    }
                }
            }
        }
    }
}
