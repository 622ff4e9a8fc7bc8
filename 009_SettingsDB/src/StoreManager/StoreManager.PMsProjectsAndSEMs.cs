/*
 * Reads and updates setting stores taken from the shared factory. Profile-material settings are
 * found by profile, material and temp flag, and new ones are created or cloned for a profile. A
 * recent-project store is capped in size and mirrored into a display collection of at most ten
 * entries. Project metadata is read from a project file or updated in it. Slot-extruder-material
 * records link a slot to an extruder and a material, and get a session model when their slot
 * belongs to the session's printer. Both methods in this file that change the recent-project store
 * then rebuild the display collection.
 */
using Aura.Models;
using Aura.Models.Enums;
using SettingsDB.Factory;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.Settings.ProjectSettings;
using SettingsDB.Settings.Profile;
using SettingsDB.Stores;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SettingsDB.DataBase;
using SettingsDB.Enums;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        #region PMSettings

        public virtual PMSettings GetPMSettings(ProfileSettings profile, IMaterial material, bool isTemp)
        {
            // SingleOrDefault returns null when nothing matches and throws when two settings share
            // the same profile, material and temp flag, so the store must hold at most one per
            // combination.
            return _factory.GetSettingStore<PMSettings>().Settings.SingleOrDefault(x =>
                x.ProfileGuid == profile.GUID &&
                x.GetMaterialGuid() == material.GUID &&
                x.IsTemp == isTemp
            );
        }

        public virtual void CreateAndAddNewPM(ProfileSettings profile, IMaterial material)
        {
            // Both arguments are checked before the store is touched, so a rejected call adds
            // nothing.
            if (material == null || profile == null)
                throw new Exception();

            // The new setting takes the profile's temp flag, so it pairs with a temp or a saved
            // profile to match.
            var newPM = new PMSettings(profile.GUID, profile.IsTemp, material);
            _factory.GetSettingStore<PMSettings>().Add(newPM);
        }

        protected virtual void ClonePM(PMSettings pmSettings, ProfileSettings profileNew)
        {
            // The clone is tied to the new profile's GUID and temp flag, so GetPMSettings finds it
            // through profileNew.
            var pmNew = _factory.GetSettingStore<PMSettings>().Clone(pmSettings, profileNew.GUID, profileNew.IsTemp);
            pmNew.ProfileGuid = profileNew.GUID;
        }

        #endregion

        #region ProjectSettings

        public void UpdateRecentlyProjectsByOpenProjectPath(string path)
        {
            var store = _factory.GetSettingStore<RecentProject>();
            // Paths are matched as exact strings, so the same file written with different case or
            // separators gives separate entries.
            var re = store.Settings.FirstOrDefault(x => x.Path == path);
            if (re != null)
            {
                // An existing entry is taken out, re-dated and then added again below instead of
                // being edited in place.
                store.Remove(re);
                re.Date = DateTime.Now;
            }
            else
            {
                re = new RecentProject(DateTime.Now, path);
            }

            store.Add(re);
            // Only the entry at index 0 is removed, and only one per call. For example, 50 entries
            // plus a new path gives 51, and the trim brings the count back to 50.
            if (store.Settings.Count > 50)
                store.Remove(store.Settings[0]);

            InitRecentProjectsCollection();
        }

        public void InitRecentProjectsCollection()
        {
            RecentProjectsCollection.Clear();

            var store = _factory.GetSettingStore<RecentProject>();
            // Entries are sorted newest first by Date, and the loop keeps at most ten. Keys 0 to 9
            // give each entry's position, and a store with fewer entries yields fewer pairs.
            var list = store.Settings.ToList().OrderByDescending(x => x.Date).ToList();
            for (int i = 0; i < 10 && i < list.Count; i++)
                RecentProjectsCollection.Add(
                    new KeyValuePair<int, RecentProject>(i, list[i])
                );
        }

        public ProjectInfo GetProjectInfo(string path)
        {
            // A wrong extension or a missing file returns null before the database is opened.
            if (Path.GetExtension(path) != Global.ExtensionProject || !File.Exists(path))
                return null;

            // int.Parse throws if the configured version string is not an integer.
            var userLastVersion = int.Parse(Global.AuraCurrentDbVersion);
            var currentVersion = InitialDataBase.GetVersion(path);
            //если версия бд старше, чем программа
            if(userLastVersion < currentVersion) return null;

            // Files below version 9 are not read. They get a placeholder with a fresh GUID, the
            // file name, an empty string and ASK. A version-8 file takes this path, while a file
            // at the current version is imported.
            if (currentVersion < 9)
                return new ProjectInfo(Guid.NewGuid(), null, null, null, Path.GetFileName(path), "", RepeatQuestion.ASK);

            var res = _factory.ExportImportHelper.Import<ProjectInfo>(path);
            //если не получилось считать ProjectInfo из файла
            if (res == null)
                return null;

            // Only the first imported record is used, and First throws if the import returns an
            // empty collection.
            return res.First();
        }

        public void UpdateProjectInfoInFile(string path, ProjectInfo projectInfo)
        {
            _factory.ExportImportHelper.Update(path, projectInfo);
        }

        public void RemoveRecentlyProject(RecentProject recentProject)
        {
            _factory.GetSettingStore<RecentProject>().Remove(recentProject);
            InitRecentProjectsCollection();
        }

        public List<RecentProject> GetRecentlyProjects()
        {
            return _factory.GetSettingStore<RecentProject>().Settings.ToList();
        }

        #endregion

        #region SEMModel

        public virtual IEnumerable<IExtruder> GetAllExtrudersForSEM(ISEMModel sem)
        {
            // An AllMaterial slot allows only the extruder already on the model, or nothing if it
            // has none. A Composite slot allows composite extruders, and every other slot type
            // allows plastic extruders.
            if (sem.Slot.SlotType.Total == SlotType.AllMaterial)
                return GetAllExtruders().Where(x => sem.Extruder != null && x.GUID == sem.Extruder.GUID).ToList();

            if (sem.Slot.SlotType.Total == SlotType.Composite)
                return GetAllExtruders().Where(x => x is ExtruderCSettings).ToList();

            return GetAllExtruders().Where(x => x is ExtruderPSettings).ToList();
        }

        public virtual IEnumerable<IMaterial> GetAllMaterialForSEM(ISEMModel sem)
        {
            // The extruder's kind picks the material kind. With no extruder or an extruder of
            // another kind, the method returns an empty list.
            if (sem.Extruder is ExtruderPSettings)
            {
                // Grouping by GUID keeps one entry per material when a temp and a saved copy share
                // a GUID. They are ordered by name.
                var list = GetAllMaterials()
                    .Where(x => x is PlasticSettings)
                    .GroupBy(x => x.GUID)
                    .Select(x => x.First())
                    .OrderBy(x => x.Name.Total)
                    .ToList();

                return list;
            }

            if (sem.Extruder is ExtruderCSettings)
            {
                var list = GetAllMaterials()
                    .Where(x => x is CompositeSettings)
                    .GroupBy(x => x.GUID)
                    .Select(x => x.First())
                    .OrderBy(x => x.Name.Total)
                    .ToList();

                return list;
            }

            return new List<IMaterial>();
        }

        protected virtual IEnumerable<(SlotExtruderMaterialSetting SEM, SlotSettings Slot)> GetSEMsForPrinter(
            PrinterSettings printer)
        {
            // This pairs each record with its slot across all of the printer's slots and drops
            // null records. The query is lazy and runs again on each enumeration.
            var tmp = GetSlotsByPrinter(printer)
                .SelectMany(slot1 => GetSlotMaterialSettings(slot1), (slot1, sem) => new {slot1, sem})
                .Where(x => x.sem != null)
                .Select(x => (x.sem, x.slot1));

            return tmp;
        }

        protected virtual ISEMModel CreateAndAddSEMModel(SlotExtruderMaterialSetting sem, SlotSettings slot)
        {
            var semModel = CreateSEMModel(sem, slot);
            SessionModel.AddNewSEMModel(semModel);
            return semModel;
        }

        protected virtual IMaterial GetMaterialBySEM(SlotExtruderMaterialSetting semSettings)
        {
            var plasticStore = _factory.GetSettingStore<PlasticSettings>();

            // The temp copy is tried first and the saved copy is the fallback. The plastic GUID is
            // checked before the composite one, so it wins when both are set. The method returns
            // null when neither GUID is set.
            if (semSettings.PlasticGuid != null)
            {
                var tmp = plasticStore.Read(semSettings.PlasticGuid.Value, true);
                if (tmp == null)
                    tmp = plasticStore.Read(semSettings.PlasticGuid.Value, false);
                return tmp;
            }

            if (semSettings.CompositeGuid != null)
            {
                var compositeStore = _factory.GetSettingStore<CompositeSettings>();
                var tmp = compositeStore.Read(semSettings.CompositeGuid.Value, true);
                if (tmp == null)
                    tmp = compositeStore.Read(semSettings.CompositeGuid.Value, false);
                return tmp;
            }

            return null;
        }

        protected virtual void CreateAndAddSEMWithModel(SlotSettings slot, IExtruder extruder, IMaterial material)
        {
            // The record is added to the store before its GUIDs are assigned. An extruder or
            // material of another kind leaves the matching GUID fields unset.
            var tmp = _factory.GetSettingStore<SlotExtruderMaterialSetting>().CreateAndAdd(slot.GUID, slot.IsTemp);
            if (extruder is ExtruderPSettings)
            {
                tmp.ExtruderPGuid = extruder.GUID;
            } else if (extruder is ExtruderCSettings)
            {
                tmp.ExtruderCGuid = extruder.GUID;
            }

            if (material is PlasticSettings)
            {
                tmp.PlasticGuid = material.GUID;
            } else if (material is CompositeSettings)
            {
                tmp.CompositeGuid = material.GUID;
            }
            
            // A session model is created only when the slot belongs to the session's printer;
            // otherwise the record is only stored.
            if (GetSlotsByPrinter(SessionModel.Printer).Contains(slot))
                CreateAndAddSEMModel(tmp, slot);
        }

        #endregion
    }
}
