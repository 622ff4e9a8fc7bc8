/*
 * Cleans up temporary data and rebuilds the session from loaded settings. ClearTempProjectsFolder
 * empties or creates a temp folder on disk. ClearTempSettings runs four removal passes over the
 * factory's setting stores. Each pass first repoints SessionModel (printer, profile or SEM
 * materials) and then calls RemoveItemSettings, so that the session is not left holding a removed
 * item. SetSessionForJson registers a flat list of settings with AddExistItem, dependencies before
 * dependents, and then links SEM models, printer and profile into SessionModel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SettingsDB.Factory;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using Unity.Interception.Utilities;


namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        #region  public

        /// <summary>
        /// Deletes only the files directly in the folder; subdirectories and their contents are
        /// kept.
        /// </summary>
        public void ClearTempProjectsFolder()
        {
            var path = Path.Combine(Global.CommonApplicationData,
                Global.BelmetoFolder, Global.AuraFolder, Global.TempProjects);

            try
            {
                if (Directory.Exists(path))
                {
                    var dirInfo = new DirectoryInfo(path);
                    foreach (var file in dirInfo.GetFiles())
                        file.Delete();
                }
                else
                {
                    Directory.CreateDirectory(path);
                }

                
            }
            catch (Exception exc)
            {
                // A failure while deleting is reported in one of two ways. If more than 100 files
                // remain, it throws a fixed message saying the files are locked. Otherwise it
                // throws a new exception whose text is the original message and stack trace.
                var dirInfo = new DirectoryInfo(path);
                if (dirInfo.GetFiles().Length > 100)
                    throw new Exception("Очистка папки TempProject невозможна. Файлы заняты другим процессом.");

                var sb = new StringBuilder();
                sb.Append("Message: ");
                sb.AppendLine(exc.Message);
                sb.AppendLine(exc.StackTrace);
                throw new Exception(sb.ToString());
            }
        }

        /// <summary>
        /// The order matters: material passes run before the printer and profile passes, and the
        /// printer pass reapplies slot SEMs after each removal.
        /// </summary>
        public virtual void ClearTempSettings()
        {
            RemoveTempPlastics();
            RemoveTempComposites();
            RemoveTempPrinters();
            RemoveTempProfiles();
        }

        #endregion

        #region private

        protected virtual void RemoveTempPlastics()
        {
            // ToList snapshots the temp items, so RemoveItemSettings can change the store while
            // the loop runs.
            var tempPlastic = _factory.GetSettingStore<PlasticSettings>().Settings.Where(x => x.IsTemp).ToList();
            
            foreach (var plasticSettings in tempPlastic)
            {
                // The lookup runs before the removal, so the temp item itself is still in the
                // store and can be the match found.
                var isInSessionSettings =
                    _factory.GetSettingStore<PlasticSettings>()
                        .Settings.FirstOrDefault(x => x.GUID.Equals(plasticSettings.GUID));

                // Before removal, every session SEM whose material has this GUID is pointed at the
                // instance currently in the store, so no SEM keeps a stale reference.
                if(isInSessionSettings != null)
                    SessionModel.CurrentSessionSEMs.Where(y => ((BaseSettings)y.Material).GUID.Equals(plasticSettings.GUID))
                        .ForEach(z => z.Material = isInSessionSettings);

                RemoveItemSettings(plasticSettings);
            }
        }

        /// <summary>
        /// Same steps as RemoveTempPlastics, applied to composite materials.
        /// </summary>
        protected virtual void RemoveTempComposites()
        {
            var tempComposites = _factory.GetSettingStore<CompositeSettings>().Settings.Where(x => x.IsTemp).ToList();

            foreach (var compositeSettings in tempComposites)
            {
                var isInSessionSettings =
                    _factory.GetSettingStore<CompositeSettings>()
                        .Settings.FirstOrDefault(x => x.GUID.Equals(compositeSettings.GUID));

                if (isInSessionSettings != null)
                    SessionModel.CurrentSessionSEMs.Where(y => ((BaseSettings) y.Material).GUID.Equals(compositeSettings.GUID))
                        .ForEach(z => z.Material = isInSessionSettings);

                RemoveItemSettings(compositeSettings);
            }
        }

        protected virtual void RemoveTempPrinters()
        {
            var tempPrinters = _factory.GetSettingStore<PrinterSettings>().Settings.Where(x => x.IsTemp).ToList();

            // The printer that the stored session points to, used to restore SessionModel.Printer
            // if the temp printer being removed was the active one.
            var printerBackup = GetPrinterBySession(_factory.SessionStore.Session);  

            // Slot GUIDs are read once, before any removal, so that SetSEMs can rebuild the slot
            // SEMs from the same values after each printer is removed.
            var inset0SlotGuid = _factory.SessionStore.Session.Inset0SlotGuid;
            var insetPlasticSlotGuid = _factory.SessionStore.Session.InsetPlasticSlotGuid;
            var insetFiberSlotGuid = _factory.SessionStore.Session.InsetFiberSlotGuid;
            var infillPlasticCellularSlotGuid = _factory.SessionStore.Session.InfillPlasticCellularSlotGuid;
            var infillFiberSlotGuid = _factory.SessionStore.Session.InfillFiberSlotGuid;
            var infillSolidSlotGuid = _factory.SessionStore.Session.InfillSolidSlotGuid;

            var skirtSlotGuid = _factory.SessionStore.Session.SkirtSlotGuid;
            var brimSlotGuid = _factory.SessionStore.Session.BrimSlotGuid;
            var interfaceSupportSlotGuid = _factory.SessionStore.Session.InterfaceSupportSlotGuid;
            var supportSlotGuid = _factory.SessionStore.Session.SupportSlotGuid;

            // The printer active before the loop; inSets below compares each removed printer
            // against it.
            var currentPrinter = SessionModel.Printer;
            
            foreach (var printerSetting in tempPrinters)
            {
                var isInSessionSettings =
                    _factory.GetSettingStore<PrinterSettings>()
                        .Settings.FirstOrDefault(x => x.GUID.Equals(printerSetting.GUID));

                if (isInSessionSettings != null)
                    SessionModel.Printer = isInSessionSettings;

                RemoveItemSettings(printerSetting); 
                
                var inSets = printerSetting.Equals(currentPrinter);
                if(inSets)
                    SessionModel.Printer = printerBackup;
                
                // Runs on every iteration, not only when the active printer changed. The argument
                // order here differs from the order of the reads above, so keep it in step with
                // the SetSEMs parameter list.
                SessionModel.SetSEMs(inset0SlotGuid, insetPlasticSlotGuid, infillSolidSlotGuid,
                    infillPlasticCellularSlotGuid, supportSlotGuid, interfaceSupportSlotGuid,
                    brimSlotGuid, skirtSlotGuid, insetFiberSlotGuid, infillFiberSlotGuid);
            }
        }

        protected virtual void RemoveTempProfiles()
        {
            var tempProfiles = _factory.GetSettingStore<ProfileSettings>().Settings.Where(x => x.IsTemp).ToList();
            // Here the names are reversed compared with the printer pass. currentProfile is the
            // profile taken from the stored session, and profileBackup is the model's profile
            // before the loop.
            var currentProfile = GetProfileBySession(_factory.SessionStore.Session);
            var profileBackup = SessionModel.Profile;

            foreach (var profileSetting in tempProfiles)
            {
                var isInSessionSettings =
                    _factory.GetSettingStore<ProfileSettings>()
                        .Settings.FirstOrDefault(x => x.GUID.Equals(profileSetting.GUID));

                if (isInSessionSettings != null)
                    SessionModel.Profile = isInSessionSettings;
                
                RemoveItemSettings(profileSetting);

                // If the removed profile was the model's profile before the loop, the model falls
                // back to the session's profile.
                var inSets = profileSetting.Equals(profileBackup);
                if (inSets)
                    SessionModel.Profile = currentProfile;
                
            }
        }

        
        public virtual void SetSessionForJson(IList<IBaseSettings> allSessionSettings, EntitiesSlotIndexes entitiesSlotIndexes)
        {
            // Materials are registered first, and the SEMs' Material references are replaced
            // before AddExistItem runs.
            var plastics = allSessionSettings.OfType<PlasticSettings>().ToList();

            ReplaceSEMMaterial(plastics.Cast<IMaterial>().ToList());

            plastics.ForEach(AddExistItem);

            var composites = allSessionSettings.OfType<CompositeSettings>().ToList();

            ReplaceSEMMaterial(composites.Cast<IMaterial>().ToList());
            
            composites.ForEach(AddExistItem);

            // Extruders, slots and PM settings are added before the SEM loop, which looks up each
            // SEM's slot with GetSlotBySEM.
            allSessionSettings.OfType<ExtruderPSettings>().ToList().ForEach(AddExistItem);
            
            allSessionSettings.OfType<ExtruderCSettings>().ToList().ForEach(AddExistItem);

            allSessionSettings.OfType<SlotSettings>().ToList().ForEach(AddExistItem);

            allSessionSettings.OfType<PMSettings>().ToList().ForEach(AddExistItem);

            // SingleOrDefault throws if the list holds more than one PrinterSettings. If it holds
            // none, SessionModel.Printer is left unchanged.
            if (allSessionSettings.SingleOrDefault(x => x is PrinterSettings) is PrinterSettings printerSetting)
            {
                AddExistItem(printerSetting);

                SessionModel.Printer = printerSetting;
            }
            
            var allSessionExtruders = allSessionSettings.OfType<SlotExtruderMaterialSetting>().ToList();
            foreach (var sem in allSessionExtruders)
            {
                AddExistItem(sem);

                // Each SEM gets a model bound to its slot, and then SetSessionSlots places it into
                // whichever session roles match its slot index.
                var semModel = CreateAndAddSEMModel(sem, GetSlotBySEM(sem));

                SetSessionSlots(entitiesSlotIndexes, semModel);
            }

            // Same rule as the printer: more than one ProfileSettings throws, and none leaves
            // SessionModel.Profile unchanged.
            if (allSessionSettings.SingleOrDefault(x => x is ProfileSettings) is ProfileSettings profileSetting)
            {
                AddExistItem(profileSetting);

                SessionModel.Profile = profileSetting;
            }
        }

        /// <summary>
        /// The checks are independent, not else-if, so one SEM can fill several roles. For example,
        /// if Inset0Slot and BrimSlot are both 3, a SEM with Total 3 becomes both Inset0Slot and
        /// BrimSlot. A SEM whose Total matches no index is not assigned to any role.
        /// </summary>
        protected virtual void SetSessionSlots(EntitiesSlotIndexes entitiesSlotIndexes, ISEMModel semModel)
        {
            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.Inset0Slot)
                SessionModel.Inset0Slot = semModel;

            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.BrimSlot)
                SessionModel.BrimSlot = semModel;

            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.InfillPlasticCellularSlot)
                SessionModel.InfillPlasticCellularSlot = semModel;

            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.InsetPlasticSlot)
                SessionModel.InsetPlasticSlot = semModel;

            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.InterfaceSupportSlot)
                SessionModel.InterfaceSupportSlot = semModel;

            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.SkirtSlot)
                SessionModel.SkirtSlot = semModel;

            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.SupportSlot)
                SessionModel.SupportSlot = semModel;

            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.InfillSolidSlot)
                SessionModel.InfillSolidSlot = semModel;

            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.InfillFiberSlot)
                SessionModel.InfillFiberSlot = semModel;

            if (semModel.Slot.SlotIndex.Total == entitiesSlotIndexes.InsetFiberSlot)
                SessionModel.InsetFiberSlot = semModel;
        }
        
        #endregion
    }
}
