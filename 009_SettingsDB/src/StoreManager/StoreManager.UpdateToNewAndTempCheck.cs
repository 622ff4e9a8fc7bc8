/*
 * Brings the settings stores in line with data imported from a path, and compares temporary
 * settings with their stored counterparts. Imported profiles, their PM settings, other setting
 * types and the session are matched to stored entries by GUID. This happens either as a full
 * add/remove/merge through UpdateToNew or as an add-or-fill upsert, after which SyncAP clears the
 * approval flag on stored entries missing from the import. The temp checks pair each non-temp
 * setting with a temp entry of the same GUID. CheckForUpdateTempSettings reports pairs whose
 * stored version is ahead, and UpdateTempSettings passes all paired GUIDs of four types to
 * per-type update methods.
 */
using Aura.Util.Extensions;
using SettingsDB.Factory;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.Stores;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Unity.Interception.Utilities;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        /// <summary>
        /// Profiles and their PM settings are imported from the same path, and PM entries are
        /// grouped by ProfileGuid. Each group is tied to the imported profile with that GUID, or to
        /// null when none matches. Each profile's PM settings are reconciled first, then the
        /// profiles themselves.
        /// </summary>
        protected virtual void UpdateToNewProfiles(string path)
        {
            ISettingsStore<ProfileSettings> profilesStore = _factory.GetSettingStore<ProfileSettings>();
            var profiles = _factory.ExportImportHelper.Import<ProfileSettings>(path).ToList();
            AssignAPToSettings(profilesStore, profiles);
            IList<PMSettings> pmSettings = _factory.ExportImportHelper.Import<PMSettings>(path);
            var grouped = pmSettings.GroupBy(pm => pm.ProfileGuid, (key, items) => new { Profile = profiles.FirstOrDefault(p => p.GUID == key), Second = items }).ToList();
            var collection = profilesStore.ReadAll();
            // Stored profiles that were approved before the import.
            var differenceBefore = collection.Where(a => (a.IsBelmetoApproved.Total)).ToList();
            // Compared by GUID, so an approved stored profile with GUID X goes to LowAP only when
            // no imported profile has GUID X.
            var except = differenceBefore.Except(profiles, a => a.GUID, a => a.GUID);
            except.ForEach(a => LowAP(a));
            // Re-filtered after LowAP has run, keeping only entries whose approval flag now reads
            // false; this list becomes the current set for the profile reconciliation at the end.
            differenceBefore = differenceBefore.Where(a => !(a.IsBelmetoApproved.Total)).ToList();

            foreach (var profileSettings in profiles)
            {
                // Matches by reference, because each group's Profile came from this same profiles
                // list; an imported profile with no PM entries gets null here and an empty list
                // below.
                var targetProfileWithPMS = grouped.SingleOrDefault(a => a.Profile == profileSettings);

                IList<PMSettings> defaultPMs = targetProfileWithPMS != null ? targetProfileWithPMS.Second.ToList() : new List<PMSettings>();

                // Stored PM settings of this profile: imported ones not among them are added,
                // stored ones not imported are removed, and shared GUIDs are filled in place.
                var oldPMsOfProfile = _factory.GetSettingStore<PMSettings>().ReadAll().Where(a => a.ProfileGuid == profileSettings.GUID).ToList();

                UpdateToNew(defaultPMs.ToList(), oldPMsOfProfile, true);
            }

            // Only profiles left in differenceBefore count as current, so any imported profile
            // whose GUID is not there is added to the store, and each differenceBefore entry with
            // no imported match is removed.
            UpdateToNew(profiles, differenceBefore, true);
        }

        /// <summary>
        /// Reconciles a store by GUID: news absent from currents are added, currents absent from
        /// news are removed, and pairs with equal GUIDs have the current object filled from the new
        /// one. For example, news {A, B} and currents {B, C} add A, remove C and fill B.
        /// </summary>
        public virtual void UpdateToNew<T>(List<T> news, List<T> currents, bool removeApIfNotInNews = true)
            where T : class, IBaseSettings
        {
            ISettingsStore<T> store = _factory.GetSettingStore<T>();

            var add = news.Except(currents, a => a.GUID, a => a.GUID);
            var remove = currents.Except(news, a => a.GUID, a => a.GUID);

            // The inner join on GUID pairs each current with its new counterpart, so the existing
            // instance is updated by FillFrom instead of being swapped in the store.
            var merged = currents.Join(news, a => a.GUID, a => a.GUID, (current, n) => new Tuple<T, T>(current, n)).ToList();

            add.ForEach(a => store.Add(a));
            remove.ForEach(a => store.Remove(a));
            merged.ForEach(a => a.Item1.FillFrom(a.Item2));

            // Approval flags are only touched for setting types that implement IBelmetoApproved.
            if (removeApIfNotInNews)
                if (typeof(T).GetInterfaces().Contains(typeof(IBelmetoApproved)))
                    SyncAP(news);
        }

        /// <summary>
        /// Unlike UpdateToNew, this only adds or fills: stored entries missing from the import
        /// stay, though SyncAP still clears their approval flag when T implements IBelmetoApproved.
        /// </summary>
        protected virtual void UpdateToNewNoChildren<T>(string path)
            where T : class, IBaseSettings
        {
            ISettingsStore<T> store = _factory.GetSettingStore<T>();

            var datas = _factory.ExportImportHelper.Import<T>(path);

            // AssignAPToSettings is called only for the plastic and composite types, with the
            // imported list cast to the concrete type.
            if (typeof(T) == typeof(PlasticSettings))
            {
                AssignAPToSettings(_factory.GetSettingStore<PlasticSettings>(), datas.Cast<PlasticSettings>().ToList());
            }
            else if (typeof(T) == typeof(CompositeSettings))
            {
                AssignAPToSettings(_factory.GetSettingStore<CompositeSettings>(), datas.Cast<CompositeSettings>().ToList());
            }

            if (typeof(T).GetInterfaces().Contains(typeof(IBelmetoApproved)))
            {
                SyncAP(datas);
            }

            foreach (var data in datas)
            {
                // An entry with an unknown GUID is added as imported; a known one is filled in
                // place from the imported copy.
                var writable = store.Read(data.GUID, false);
                if (writable == null)
                {
                    store.Add(data);
                    continue;
                }
                writable.FillFrom(data);
            }
        }

        /// <summary>
        /// Only the first imported session is used; an empty import leaves the stored session
        /// untouched, and otherwise the live store.Session object is filled in place.
        /// </summary>
        protected virtual void UpdateToNewSessionAP(string path)
        {
            ISessionStore store = _factory.SessionStore;

            var session = _factory.ExportImportHelper.Import<SessionSettings>(path).FirstOrDefault();

            if (session == null)
            {
                return;
            }

            SessionSettings writable = store.Session;

            writable.FillFrom(session);
        }

        /// <summary>
        /// Clears the approval flag, followed by FixChanges, on every stored T that is approved but
        /// whose GUID is not among newAP. For example, with newAP {A} and approved stored entries
        /// {A, B}, only B is cleared.
        /// </summary>
        protected virtual void SyncAP<T>(IEnumerable<T> newAP)
            where T : class, IBaseSettings
        {
            List<Guid> belmetoProfilesGUIDs = newAP.Select(p => p.GUID).ToList();

            List<IBelmetoApproved> app = _factory
                .GetSettingStore<T>()
                .Settings
                .OfType<IBelmetoApproved>()
                .Where(approved =>
                    approved.IsBelmetoApproved.Total && !belmetoProfilesGUIDs.Contains(((IBaseSettings)approved).GUID)
                )
                .ToList();

            foreach (var item in app)
            {
                item.IsBelmetoApproved.Total = false;
                item.IsBelmetoApproved.FixChanges();
            }
        }

        /// <summary>
        /// All four CheckFor calls run regardless of earlier results, since each can only set
        /// needToUpdate to true and never back to false; the flag ends true when any list is
        /// non-empty.
        /// </summary>
        public (bool needUpdate, List<string> printerSettings, List<string> profileSettings, List<string> plasticSettings, List<string> compositeSettings) CheckForUpdateTempSettings()
        {
            bool needToUpdate = false;

            var printerSettingsOrdered = this.CheckFor<PrinterSettings>(ref needToUpdate);
            var profileSettingsOrdered = this.CheckFor<ProfileSettings>(ref needToUpdate);
            var plasticSettingsOrdered = this.CheckFor<PlasticSettings>(ref needToUpdate);
            var compositeSettingsOrdered = this.CheckFor<CompositeSettings>(ref needToUpdate);

            return (needToUpdate, printerSettingsOrdered, profileSettingsOrdered, plasticSettingsOrdered, compositeSettingsOrdered);
        }

        private List<string> CheckFor<T>(ref bool changeThatCheckForUpdateVariableByRef)
            where T : class, IBaseSettings
        {
            List<string> OrderedByNameWhatIsOutdated = this.CheckFor(_factory.GetSettingStore<T>());

            if (OrderedByNameWhatIsOutdated.Count > 0)
            {
                changeThatCheckForUpdateVariableByRef = true;
            }

            return OrderedByNameWhatIsOutdated;
        }

        /// <summary>
        /// For each GUID with both a non-temp and a temp entry, adds the temp entry's name with
        /// both versions, but only where the non-temp version is higher. Entries must also
        /// implement IBaseSettingsUpdate and IBaseSettingsWithName, or the casts throw.
        /// </summary>
        private List<string> CheckFor<T>(ISettingsStore<T> settingStore)
            where T : class, IBaseSettings
        {
            List<string> settingsVersionsString = new List<string>(); // to do not throw exception if count is zero
            var settingGUIDs = this.CountDifferences(settingStore);

            // add strings
            foreach (var SettingGUID in settingGUIDs)
            {
                T ownTemp;
                T currentTemp;
                int lastVersion;
                int ownVersion;
                string name;

                // Neither First call can fail, because CountDifferences only yields GUIDs present
                // in both groups; with duplicate GUIDs the first match is used.
                ownTemp = settingStore.Settings.First(a => a.GUID == SettingGUID && !a.IsTemp);
                currentTemp = settingStore.Settings.First(a => a.GUID == SettingGUID && a.IsTemp);
                lastVersion = ((IBaseSettingsUpdate)ownTemp).GetVersion();
                ownVersion = ((IBaseSettingsUpdate)currentTemp).GetVersion();

                // Skips pairs where the temp entry is as new or newer, e.g. stored 4 and temp 4.
                if (lastVersion <= ownVersion)
                {
                    continue;
                }

                name = ((IBaseSettingsWithName)currentTemp).Name.Total;

                // Stored version 5 and temp version 3 give "Name 3/5".
                settingsVersionsString.Add($"{name} {ownVersion}/{lastVersion}");
            }

            return settingsVersionsString;
        }

        /// <summary>
        /// Returns the GUIDs of non-temp settings that also have a temp entry with the same GUID,
        /// in the order of the non-temp list; versions are not compared here.
        /// </summary>
        private List<Guid> CountDifferences<T>(ISettingsStore<T> settingStore)
            where T : class, IBaseSettings
        {
            var (dont, contains) = this.SplitCollectionToC<T>(settingStore);
            List<Guid> settingsGUIDs = dont.Select(a => a.GUID).Where(
                settingGUID =>
                            contains.Where(containsGUID => containsGUID.GUID.Equals(settingGUID))
                            .FirstOrDefault() != null).ToList();
            return settingsGUIDs;
        }

        /// <summary>
        /// The first list holds stored settings, the second the temporary ones.
        /// </summary>
        private (List<T>, List<T>) SplitCollectionToC<T>(ISettingsStore<T> settingStore)
            where T : class, IBaseSettings
        {
            var contains = this.CheckFor(settingStore, true);
            var dont = this.CheckFor(settingStore, false);
            return (dont, contains);
        }

        /// <summary>
        /// True selects temp settings, false the non-temp ones.
        /// </summary>
        private List<T> CheckFor<T>(ISettingsStore<T> settingStore, bool containedInThat)
            where T : class, IBaseSettings
        {
            List<T> settings = settingStore.Settings.Where(setting =>
                                containedInThat ? setting.IsTemp : !setting.IsTemp)
                    .ToList();

            return settings;
        }

        /// <summary>
        /// For each of the four types, all GUIDs paired between non-temp and temp entries are
        /// passed on. This includes pairs CheckForUpdateTempSettings would not report, since no
        /// version comparison happens here.
        /// </summary>
        public void UpdateTempSettings()
        {
            var diffPrinterSettings = this.CountDifferences(_factory.GetSettingStore<PrinterSettings>());
            this.UpdatePrinterSettingsForGuids(diffPrinterSettings);

            var diffProfileSettingGUIDs = this.CountDifferences(_factory.GetSettingStore<ProfileSettings>());
            this.UpdateProfileSettingsForGuids(diffProfileSettingGUIDs);

            var diffPlasticsSettingGUIDs = this.CountDifferences(_factory.GetSettingStore<PlasticSettings>());
            this.UpdateGenericSettingsForGuids<PlasticSettings>(diffPlasticsSettingGUIDs);

            var diffCompositesGUIDs = this.CountDifferences(_factory.GetSettingStore<CompositeSettings>());
            this.UpdateGenericSettingsForGuids<CompositeSettings>(diffCompositesGUIDs);
        }
    }
}
