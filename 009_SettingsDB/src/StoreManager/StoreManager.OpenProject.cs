/*
 * Opens a saved project file: it reads every settings kind from the file, checks each set against
 * the edition package, and refuses the project when any set reports an invalid license. Only after
 * that check passes are the current temporary settings cleared and the loaded ones added, so a
 * rejected file leaves the current state untouched. Session selections are then restored, and
 * entities are loaded with their layup and mask rules attached. License flags gathered along the
 * way are turned into the returned error code, and any failure is rethrown as a single exception
 * carrying the message and stack trace.
 */
using LM.Enums;
using SettingsDB.Enums;
using SettingsDB.Factory;
using SettingsDB.Helpers;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.Settings.Profile;
using SettingsDB.Stores;
using System;
using System.Collections.Generic;
using System.Linq;
using SettingsDB.Settings.ProjectSettings;
using System.Text;
using SettingsDB.Properties;
using SettingsDB.Models;
using Unity.Interception.Utilities;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        /// <summary>
        /// Returns (null, INVALID_LICENSE) without touching current settings when licensing fails;
        /// otherwise returns the entities and a code that may combine DISABLED_MASKS and
        /// RESET_TO_BASE.
        /// </summary>
        public virtual (IList<EntityWithLayupData> Entities, LicenseErrorCode Code) OpenDBProject(string path, EditionPackage editionPackage, bool isPremium)
        {
            IList<EntityWithLayupData> entities = null;
            var code = LicenseErrorCode.OK;

            try
            {
                ProjectLicenseCheckResultFlags trial = ProjectLicenseCheckResultFlags.OK;

                // A failed migration check throws, and the catch below rewraps the exception like
                // any other error.
                if (!_initialDataBaseWrapper.CheckMigration(path))
                    throw new Exception(Resource.DataBaseWasNotOpened);

                var printers = LoadTempItems<PrinterSettings>(path);
                // Each set's check result is ORed into trial, so a flag raised by any one set
                // survives to the end.
                trial |= CheckTempItems(printers, editionPackage, trial);

                var extrudersC = LoadTempItems<ExtruderCSettings>(path);
                trial |= CheckTempItems(extrudersC, editionPackage, trial);

                var extrudersP = LoadTempItems<ExtruderPSettings>(path);
                trial |= CheckTempItems(extrudersP, editionPackage, trial);

                var slots = LoadTempItems<SlotSettings>(path);
                trial |= CheckTempItems(slots, editionPackage, trial);

                var profiles = LoadTempItems<ProfileSettings>(path);
                trial |= CheckTempItems(profiles, editionPackage, trial);

                var composite = LoadTempItems<CompositeSettings>(path);
                trial |= CheckTempItems(composite, editionPackage, trial);

                var plastic = LoadTempItems<PlasticSettings>(path);
                trial |= CheckTempItems(plastic, editionPackage, trial);

                var sems = LoadTempItems<SlotExtruderMaterialSetting>(path);
                trial |= CheckTempItems(sems, editionPackage, trial);

                var pms = LoadTempItems<PMSettings>(path);
                trial |= CheckTempItems(pms, editionPackage, trial);

                // This runs before ClearTempSettings, so an unlicensed file changes nothing that
                // is already loaded.
                if (trial.HasFlag(ProjectLicenseCheckResultFlags.INVALID_LICENSE))
                    return (null, LicenseErrorCode.INVALID_LICENSE);

                // The project may be opened: the previous project's temporary settings go first.
                ClearTempSettings();
                AddTempItems(printers);
                AddTempItems(extrudersC);
                AddTempItems(extrudersP);
                // Slots are added before SEMs, and plastic and composite are also added before
                // them, so all of these are in place when the SEM items are handled.
                AddTempItems(slots);
                AddTempItems(profiles);
                AddTempItems(composite);
                AddTempItems(plastic);
                AddTempItems(sems);
                AddTempItems(pms);

                // Runs after all temporary items are added, so its slot lookups search the session
                // SEMs as they stand after loading.
                SetSessionData(path, SessionModel);

                entities = GetEntityWithLayupDatas(path);

                if (!isPremium)
                {
                    // Without premium, any entity carrying mask rules raises DISABLED_MASKS, and
                    // every entity is marked temporary.
                    if (entities.Any(e => e.MaskRules.Any()))
                        trial |= ProjectLicenseCheckResultFlags.DISABLED_MASKS;

                    entities.ForEach(e => e.IsTemp = true);
                }

                code = LicenseErrorCode.OK;

                // Flags map one to one: trial DISABLED_MASKS|RESET_TO_BASE gives code
                // DISABLED_MASKS|RESET_TO_BASE, and trial OK leaves the code OK.
                if (trial.HasFlag(ProjectLicenseCheckResultFlags.DISABLED_MASKS)) code |= LicenseErrorCode.DISABLED_MASKS;
                if (trial.HasFlag(ProjectLicenseCheckResultFlags.RESET_TO_BASE)) code |= LicenseErrorCode.RESET_TO_BASE;
            }
            catch (Exception e)
            {
                // The new exception holds only text, so callers lose the original exception type
                // and get no inner exception.
                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.Append("Error in Entities: ");
                stringBuilder.AppendLine(e.Message);
                stringBuilder.AppendLine(e.StackTrace);

                throw new Exception(stringBuilder.ToString());
            }

            return (entities, code);
        }

        protected virtual void SetSessionData(string path, ISessionModel sessionModel)
        {
            // Only the first imported session record is used.
            var sessionSettings = _factory.ExportImportHelper.Import<SessionSettings>(path).FirstOrDefault();
            // Printer and profile are read by stored GUID, and each stays null when its GUID is
            // absent.
            SessionModel.Printer = sessionSettings.PrinterGuid.HasValue ? _factory.GetSettingStore<PrinterSettings>().Read(sessionSettings.PrinterGuid.Value, true) : null;
            sessionModel.Profile = sessionSettings.ProfileGuid.HasValue ? _factory.GetSettingStore<ProfileSettings>().Read(sessionSettings.ProfileGuid.Value, true) : null;

            // SingleOrDefault gives null when no session SEM has the stored GUID, and it throws
            // when two or more match.
            sessionModel.Inset0Slot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.Inset0SlotGuid);
            sessionModel.BrimSlot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.BrimSlotGuid);
            sessionModel.InfillPlasticCellularSlot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.InfillPlasticCellularSlotGuid);
            sessionModel.InsetPlasticSlot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.InsetPlasticSlotGuid);
            sessionModel.InterfaceSupportSlot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.InterfaceSupportSlotGuid);
            sessionModel.SkirtSlot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.SkirtSlotGuid);
            sessionModel.SupportSlot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.SupportSlotGuid);
            sessionModel.InfillSolidSlot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.InfillSolidSlotGuid);
            sessionModel.InfillFiberSlot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.InfillFiberSlotGuid);
            sessionModel.InsetFiberSlot = sessionModel.CurrentSessionSEMs.SingleOrDefault(sem => sem.GUID == sessionSettings.InsetFiberSlotGuid);
        }

        /// <summary>
        /// A thin wrapper over the importer, so one settings type can be loaded differently by
        /// overriding it.
        /// </summary>
        protected virtual IList<T> LoadTempItems<T>(string path) where T : class, IBaseSettings
        {
            return _factory.ExportImportHelper.Import<T>(path);
        }

        protected virtual ProjectLicenseCheckResultFlags CheckTempItems<T>(IList<T> items, EditionPackage editionPackage, ProjectLicenseCheckResultFlags result) where T : class, IBaseSettings
        {
            // Returns the incoming flags ORed with this set's check, so passing in the running
            // total loses nothing.
            return result | CheckItemsLicense(items, editionPackage);
        }

        protected virtual void AddTempItems<T>(IList<T> items) where T : class, IBaseSettings
        {
            foreach (var item in items)
            {
                // Every loaded item is marked temporary, the same mark that non-premium entities
                // get.
                item.IsTemp = true;

                // Existing session SEMs that point at this plastic or composite get the loaded
                // instance of it.
                if (item is PlasticSettings plastics)
                {
                    // The material swap runs before AddExistItem, so existing SEMs are repointed
                    // before the new item is stored.
                    ReplaceSEMMaterial(new List<IMaterial> { plastics });
                }
                else if (item is CompositeSettings composite)
                {
                    ReplaceSEMMaterial(new List<IMaterial> { composite });
                }

                AddExistItem(item);

                // A SEM also gets a model, built from the SEM and the slot that GetSlotBySEM
                // returns for it.
                if (item is SlotExtruderMaterialSetting sem)
                    CreateAndAddSEMModel(sem, GetSlotBySEM(sem));
            }
        }

        protected virtual IList<EntityWithLayupData> GetEntityWithLayupDatas(string path)
        {
            var entities = _factory.ExportImportHelper.Import<EntityWithLayupData>(path);
            var layups = _factory.ExportImportHelper.Import<LayupRule>(path);
            var masks = _factory.ExportImportHelper.Import<MaskRule>(path);

            foreach (EntityWithLayupData entity in entities)
            {
                // Rules are matched by ParentGUID. With entity A and layups whose parents are A, A
                // and B, entity A gets two rules, and the rule for B is attached only if an entity
                // B exists. A rule whose parent matches no entity is dropped.
                entity.LayupRules.AddRange(layups.Where(l => l.ParentGUID == entity.GUID).ToList());
                entity.MaskRules.AddRange(masks.Where(l => l.ParentGUID == entity.GUID).ToList());
            }

            return entities;
        }
    }
}
