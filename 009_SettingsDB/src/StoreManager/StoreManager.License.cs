/*
 * Aligns the in-memory setting stores with a license edition. UpdateSettingsByLicense reads each
 * store from the database and adds the licensed printers, profiles, plastics and composites that
 * are missing from memory, together with their child settings. It then calls ClearBadLicense,
 * which removes from memory, through RemoveWithoutDB, whatever does not match the edition. Every
 * store comes from _factory, and the GetPMSettings overloads query the live PM store, so their
 * results reflect earlier adds and removals. CheckItemsLicense grades a list of items against an
 * edition, and ResetDowngradeSettings resets the current session's objects.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Windows;
using LM.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.Factory;
using Aura.Util.Extensions;
using System.Runtime.InteropServices;
using System.Security;
using SettingsDB.Stores;
using SettingsDB.Settings.Profile;
using SettingsDB.Enums;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        #region Methods

        /// <summary>
        /// Removes from memory the settings that do not belong to goodEditionPackage, removing each
        /// item's dependent children before the item itself so no child is left pointing at a
        /// missing parent.
        /// </summary>
        protected virtual void ClearBadLicense(EditionPackage goodEditionPackage)
        {
            var profileSettingsStore = _factory.GetSettingStore<ProfileSettings>();
            var plasticSettingsStore = _factory.GetSettingStore<PlasticSettings>();
            var pmSettingsStore = _factory.GetSettingStore<PMSettings>();
            var compositeSettingsStore = _factory.GetSettingStore<CompositeSettings>();
            var printerSettingsStore = _factory.GetSettingStore<PrinterSettings>();

            // Pruning only happens for editions that include the NEAT flag. For any other edition,
            // everything loaded into memory stays there.
            if (!goodEditionPackage.HasFlag(EditionPackage.NEAT))
                return;

            // A setting survives only when its EditionPackage equals goodEditionPackage exactly,
            // so a shared bit is not enough. The filter is copied into an array first so that
            // removing from the store does not alter the sequence being walked.
            ProfileSettings[] badProfileSettings = profileSettingsStore.Settings.Where(x => x.EditionPackage != goodEditionPackage).ToList().ToArray();
            foreach (var profileSettings in badProfileSettings)
            {
                var pms = GetPMSettings(profileSettings);
                // GetPMSettings returns a lazy query over the PM store, so ToList takes a snapshot
                // before RemoveWithoutDB changes that store.
                pms.ToList().ForEach(_factory.GetSettingStore<PMSettings>().RemoveWithoutDB);
            }
            badProfileSettings.ToList().ForEach(_factory.GetSettingStore<ProfileSettings>().RemoveWithoutDB);

            PlasticSettings[] badPlasticSettings = plasticSettingsStore.Settings.Where(x => x.EditionPackage != goodEditionPackage).ToList().ToArray();
            foreach (var act in badPlasticSettings)
            {
                // PM settings linked to this plastic are removed before the plastic itself.
                var pms = GetPMSettings(act);
                pms.ToList().ForEach(pmSettingsStore.RemoveWithoutDB);
            }
            badPlasticSettings.ToList().ForEach(_factory.GetSettingStore<PlasticSettings>().RemoveWithoutDB);

            CompositeSettings[] badCompositeSettings = compositeSettingsStore.Settings.Where(x => x.EditionPackage != goodEditionPackage).ToList().ToArray();
            foreach (var act in badCompositeSettings)
            {
                var pms = GetPMSettings(act);
                pms.ToList().ForEach(pmSettingsStore.RemoveWithoutDB);
            }
            badCompositeSettings.ToList().ForEach(_factory.GetSettingStore<CompositeSettings>().RemoveWithoutDB);
            PrinterSettings[] badPrinterSettings = printerSettingsStore.Settings.Where(x => x.EditionPackage != goodEditionPackage).ToList().ToArray();
            foreach (var printerSettings in badPrinterSettings)
            {
                // Each tuple pairs a slot-extruder-material setting (Item1) with its slot (Item2).
                // Both lists are walked from the same snapshot, so the second ForEach still sees
                // every pair after the first has removed entries.
                var sems = GetSEMsForPrinter(printerSettings).ToList();

                sems.ForEach(t => _factory.GetSettingStore<SlotExtruderMaterialSetting>().RemoveWithoutDB(t.Item1));
                sems.ForEach(t => _factory.GetSettingStore<SlotSettings>().RemoveWithoutDB(t.Item2));
                GetExtrudersPByPrinter(printerSettings).ToList().ForEach(_factory.GetSettingStore<ExtruderPSettings>().RemoveWithoutDB);
                GetExtrudersCByPrinter(printerSettings).ToList().ForEach(_factory.GetSettingStore<ExtruderCSettings>().RemoveWithoutDB);
            }
            // Printers go last, after their slots, SEMs and extruders have been removed.
            badPrinterSettings.ToList().ForEach(printerSettingsStore.RemoveWithoutDB);
        }

        /// <summary>
        /// Loads into memory the database settings that the edition allows and that are not there
        /// yet, then prunes memory with ClearBadLicense.
        /// </summary>
        public virtual void UpdateSettingsByLicense(EditionPackage editionPackage)
        {
            var profileSettingsStore = _factory.GetSettingStore<ProfileSettings>();
            var plasticSettingsStore = _factory.GetSettingStore<PlasticSettings>();
            var pmSettingsStore = _factory.GetSettingStore<PMSettings>();
            var compositeSettingsStore = _factory.GetSettingStore<CompositeSettings>();
            var printerSettingsStore = _factory.GetSettingStore<PrinterSettings>();
            var slotExtuderMaterialSettingStore = _factory.GetSettingStore<SlotExtruderMaterialSetting>();
            var slotSettingsStore = _factory.GetSettingStore<SlotSettings>();
            var extruderPSettingsStore = _factory.GetSettingStore<ExtruderPSettings>();
            var extruderCSettingsStore = _factory.GetSettingStore<ExtruderCSettings>();

            // Parent kinds are filtered by edition here. PM, extruder, slot and SEM rows are
            // loaded unfiltered, because they are only added below when their parent is newly
            // added.
            var plasticSettingsClearFromDB = GetSettingsByLicense(editionPackage, plasticSettingsStore.GetAllFromDb());
            var compositeSettingsClearFromDb = GetSettingsByLicense(editionPackage, compositeSettingsStore.GetAllFromDb());
            var profileSettingsClearFromDb = GetSettingsByLicense(editionPackage, profileSettingsStore.GetAllFromDb());
            var pmSettingsClearFromDb = pmSettingsStore.GetAllFromDb();
            var printerSettingsClearFromDb = GetSettingsByLicense(editionPackage, printerSettingsStore.GetAllFromDb());
            var extruderPSettingsClearFromDb = extruderPSettingsStore.GetAllFromDb();
            var extruderCSettingsClearFromDb = extruderCSettingsStore.GetAllFromDb();
            var slotSettingsClearFromDb = slotSettingsStore.GetAllFromDb();
            var slotExtruderMaterialSettingClearFromDb = slotExtuderMaterialSettingStore.GetAllFromDb();

            // Matching is by GUID, so an item already in memory keeps its in-memory copy and is
            // not replaced by the database one. Plastics and composites are added without
            // children; PM rows enter through the profile loop.
            plasticSettingsClearFromDB.Where(s => !plasticSettingsStore.Settings.Select(t => t.GUID).Contains(s.GUID)).ToList().ForEach(plasticSettingsStore.AddToSettings);
            compositeSettingsClearFromDb.Where(s => !compositeSettingsStore.Settings.Select(t => t.GUID).Contains(s.GUID)).ToList().ForEach(compositeSettingsStore.AddToSettings);

            #region ProfileSettings
            // Only profiles that are new to memory are handled, so PM rows of profiles already
            // loaded are not reloaded here.
            var profileSettingsClearFromMem = profileSettingsClearFromDb.Where(s => !profileSettingsStore.Settings.Select(t => t.GUID).Contains(s.GUID)).ToList();

            foreach (ProfileSettings profileSettings in profileSettingsClearFromMem)
            {
                // The memory snapshot is retaken for each profile, so PM rows added for an earlier
                // profile count as present for later ones.
                var pmsM = pmSettingsStore.Settings.ToList();
                var pmsDB = pmSettingsClearFromDb.Where(t => t.ProfileGuid == profileSettings.GUID);
                pmSettingsClearFromDb.Where(t =>
                    !pmsM.Select(p => p.GUID).Contains(t.GUID) &&
                    t.ProfileGuid == profileSettings.GUID).ToList()
                    .ForEach(pmSettingsStore.AddToSettings);
            }

            // Profiles are added after their PM settings.
            profileSettingsClearFromMem.ForEach(profileSettingsStore.AddToSettings);

            #endregion


            #region PrinterSettings

            var printerSettingsClearFromMem = printerSettingsClearFromDb.Where(s => !printerSettingsStore.Settings.Select(t => t.GUID).Contains(s.GUID)).ToList();

            foreach (var printerSettings in printerSettingsClearFromMem)
            {
                var extruderPSettings = extruderPSettingsClearFromDb.Where(ep => ep.ParentGUID == printerSettings.GUID).ToList();
                extruderPSettings.Where(s => !extruderPSettingsStore.Settings.Select(t => t.GUID).Contains(s.GUID)).ToList().ForEach(extruderPSettingsStore.AddToSettings);

                var extruderCSettings = extruderCSettingsClearFromDb.Where(ep => ep.ParentGUID == printerSettings.GUID).ToList();
                extruderCSettings.Where(s => !extruderCSettingsStore.Settings.Select(t => t.GUID).Contains(s.GUID)).ToList().ForEach(extruderCSettingsStore.AddToSettings);


                // Slots already in memory are dropped here, so the SEM loop below only loads SEMs
                // for slots added in this pass.
                var printerSlotSettings = slotSettingsClearFromDb.Where(ep => ep.ParentGUID == printerSettings.GUID).Where(s => !slotSettingsStore.Settings.Select(t => t.GUID).Contains(s.GUID)).ToList();
                printerSlotSettings.ForEach(slotSettingsStore.AddToSettings);


                foreach (var slotSettings in printerSlotSettings)
                {
                    var slotExtruderMaterialSettings = slotExtruderMaterialSettingClearFromDb.Where(ses => ses.PrinterSlotGuid == slotSettings.GUID).ToList();
                    slotExtruderMaterialSettings.Where(s => !slotExtuderMaterialSettingStore.Settings.Select(t => t.GUID).Contains(s.GUID)).ToList().ForEach(slotExtuderMaterialSettingStore.AddToSettings);
                }
            }
            // Printers are added after all of their children.
            printerSettingsClearFromMem.ForEach(printerSettingsStore.AddToSettings);
            #endregion

            // Pruning runs after loading, so a newly added item whose EditionPackage only overlaps
            // the edition, rather than equalling it, is removed again when the edition has NEAT.
            ClearBadLicense(editionPackage);
        }




        /// <summary>
        /// Keeps the items sharing at least one flag bit with the edition. For example, an item
        /// tagged 0b0010 passes an edition of 0b0110 because the AND gives 0b0010, but fails 0b0101
        /// because the AND gives 0.
        /// </summary>
        protected virtual IList<T> GetSettingsByLicense<T>(EditionPackage editionPackage, IList<T> settings) where T : ILicensedSettings =>
            settings.Where(c => (c.EditionPackage & editionPackage) != 0).ToList();

        /// <summary>
        /// Returns INVALID_LICENSE at the first licensed item whose edition shares no bit with
        /// editionPackage. Otherwise it returns RESET_TO_BASE if any updatable item reported a
        /// downgrade, and OK if none did or the list is empty.
        /// </summary>
        protected virtual ProjectLicenseCheckResultFlags CheckItemsLicense<T>(IList<T> items, EditionPackage editionPackage) where T : IBaseSettings
        {
            bool onlyCheck = false;
            foreach (var i in items)
            {
                if (!(i is ILicensedSettings ils) || (ils.EditionPackage & editionPackage) != 0)
                {
                    if (i is IBaseSettingsUpdate c)
                    {
                        // The compound OR always evaluates its right side, so
                        // CheckDowngradeSettings runs on every passing item even after one has
                        // already returned true.
                        onlyCheck |= c.CheckDowngradeSettings();
                    }
                    continue;
                }

                return ProjectLicenseCheckResultFlags.INVALID_LICENSE;
            }

            if (onlyCheck)
                return ProjectLicenseCheckResultFlags.RESET_TO_BASE;

            return ProjectLicenseCheckResultFlags.OK;
        }



        /// <summary>
        /// Resets to their base the overrides that the edition disables in the session's printer,
        /// profile, slots, extruders and materials, as a RESET_TO_BASE result of a project asks.
        /// </summary>
        public virtual void ResetDowngradeSettings()
        {
            var items = new IBaseSettings[] { SessionModel.Printer, SessionModel.Profile }
                .Concat(SessionModel.CurrentSessionSEMs.SelectMany(sem => new IBaseSettings[] { sem.Slot, sem.Extruder, sem.Material }));
            // OfType skips nulls and any item that is not a BaseSettings, so a missing printer,
            // profile or SEM part is passed over.
            foreach (var item in items.OfType<BaseSettings>())
            {
                item.ResetDowngradeSettings();
            }
        }

        public virtual PMSettings GetPMSettings(ProfileSettings profileSettings, IMaterial material)
        {
            // SingleOrDefault gives null when no PM setting matches and throws when more than one
            // matches the profile and material pair.
            return _factory.GetSettingStore<PMSettings>().Settings.SingleOrDefault(t => t.ProfileGuid == profileSettings.GUID && t.GetMaterialGuid() == material.GUID);
        }

        protected virtual IEnumerable<PMSettings> GetPMSettings(ProfileSettings profileSettings)
        {
            // The result is a lazy query over the live store, so callers that remove items must
            // copy it first.
            return _factory.GetSettingStore<PMSettings>().Settings.Where(t => t.ProfileGuid == profileSettings.GUID);
        }

        protected virtual IEnumerable<PMSettings> GetPMSettings(IMaterial material)
        {
            return _factory.GetSettingStore<PMSettings>().Settings.Where(t => t.GetMaterialGuid() == material.GUID);
        }

        #endregion
    }
}
