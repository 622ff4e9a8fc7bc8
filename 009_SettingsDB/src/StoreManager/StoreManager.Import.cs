/*
 * Imports settings of one model type, either from a database file or from an already loaded mixed
 * list, and splits them into items that can be added directly and items that clash with stored
 * ones. Both import methods pick a CheckForConflicts overload by the model type and pass along the
 * child records it depends on: extruder and slot records for printers, PM records for profiles.
 * That overload returns (conflicts, the rest), which is reordered into (items, conflicts).
 * ProcessConflictAndClearsFromDB then rereads the same file and applies the chosen conflict modes
 * and clears.
 */
using Aura.Util.Extensions;
using LM;
using SettingsDB.Enums;
using SettingsDB.Factory;
using SettingsDB.Properties;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.Settings.Profile;
using SettingsDB.Stores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        #region -- Methods --

        /// <summary>
        /// Returns true when the PM entries coming with a profile differ from the ones stored for
        /// it, and false when they match by Guid and material.
        /// </summary>
        protected virtual bool CheckChildItemsForConflict(IEnumerable<PMSettings> items, ProfileSettings profile)
        {
            // Filtering on IsTemp as well as the profile Guid keeps a temporary copy of a profile
            // from being compared with the PM entries of its permanent copy.
            var profilePms = _factory.GetSettingStore<PMSettings>().Settings.Where(p => p.ProfileGuid == profile.GUID && p.IsTemp == profile.IsTemp).ToList();
            var itemsList = items.ToList();

            // A size mismatch decides the result early. For example, 2 stored entries and 3
            // incoming ones return true before any Guid is looked at.
            if (itemsList.Count != profilePms.Count)
            {
                return true;
            }

            foreach (var pmSettings in profilePms)
            {
                Guid? guid;

                guid = pmSettings.PlasticGuid;

                if (guid.HasValue)
                {
                    // A stored entry with no incoming entry of the same Guid tied to the same
                    // plastic counts as a conflict, so re-importing an identical set returns false.
                    if (itemsList.Where(p => p.PlasticGuid == pmSettings.PlasticGuid).FirstOrDefault(c => c.GUID == pmSettings.GUID) == null)
                    {
                        return true;
                    }
                }

                // One entry can carry both a plastic and a composite Guid, so the composite check
                // runs even after the plastic check passes.
                guid = pmSettings.CompositeGuid;

                if (guid.HasValue)
                {
                    // Applies the same rule as the plastic check, matching on the composite Guid
                    // instead.
                    if (itemsList.Where(p => p.CompositeGuid == pmSettings.CompositeGuid).FirstOrDefault(c => c.GUID == pmSettings.GUID) == null)
                    {
                        return true;
                    }
                }
            }

            // Reached only when the counts match and every stored entry reappears among the
            // incoming ones by Guid and material.
            return false;
        }

        /// <summary>
        /// Returns (items without conflict, items with conflict) for the model type read from the
        /// file at path.
        /// </summary>
        public virtual (List<TModel> itemsList, List<TModel> conflictList) ImportSettingsFromDb<TModel>(string path) where TModel : class, IBaseSettings
        {
            var result = (new List<TModel>(), new List<TModel>());
            var exportImportHelper = _factory.ExportImportHelper;

            try
            {
                // A file that fails the migration check is rejected before anything is read from
                // it.
                if (!_initialDataBaseWrapper.CheckMigration(path))
                {
                    throw new Exception("Import database error, old format.");
                }

                // If the import does not yield an IList, or the list has no items, the method
                // returns two empty lists and runs no conflict check.
                if (!(exportImportHelper.Import<TModel>(path) is IList<TModel> importItems) || !importItems.TrueAny())
                {
                    return (new List<TModel>(), new List<TModel>());
                }

                // The branch is chosen by the simple class name, so only the model's name decides
                // which child records get loaded.
                switch (typeof(TModel).Name)
                {
                    case nameof(PrinterSettings):
                        var importCes = exportImportHelper.Import<ExtruderCSettings>(path);
                        var importSlots = exportImportHelper.Import<SlotSettings>(path);
                        var importPes = exportImportHelper.Import<ExtruderPSettings>(path);

                        // Printers are checked together with the extruder and slot records from
                        // the same file, because a printer's conflict state depends on them.
                        var (printersWithConflict, printersWithoutConflict) = CheckForConflicts(importItems.OfType<PrinterSettings>(), importCes, importPes, importSlots);

                        result = (printersWithoutConflict.Cast<TModel>().ToList(), printersWithConflict.Cast<TModel>().ToList());

                        break;

                    case nameof(ProfileSettings):

                        var profileList = importItems.OfType<ProfileSettings>().ToList();

                        var plasticGuids = _factory.GetSettingStore<PlasticSettings>().ReadAll(x => x.GUID);
                        var compositeGuids = _factory.GetSettingStore<CompositeSettings>().ReadAll(x => x.GUID);
                        // Keeps only PM records whose plastic or composite Guid already exists in
                        // the local stores. A record whose material exists in neither store is
                        // dropped before profiles are checked.
                        var importPms = exportImportHelper.Import<PMSettings>(path)
                            .Where(p => (p.PlasticGuid.HasValue && plasticGuids.Contains(p.PlasticGuid.Value)) || (p.CompositeGuid.HasValue && compositeGuids.Contains(p.CompositeGuid.Value)))
                            .ToList();

                        var (profilesWithConflict, profilesWithoutConflict) = CheckForConflicts(profileList, importPms);

                        result = (profilesWithoutConflict.Cast<TModel>().ToList(), profilesWithConflict.Cast<TModel>().ToList());

                        break;

                    default:

                        // CheckForConflicts gives (conflicts, the rest).
                        var (withConflict, withoutConflict) = CheckForConflicts(importItems);
                        // Already typed as TModel, so no cast is needed here.
                        result = (withoutConflict, withConflict);

                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the message is passed on, so the caller sees neither the original exception
                // type nor its stack trace.
                throw new Exception(ex.Message);
            }

            return result;
        }


        /// <summary>
        /// Applies the chosen ConflictMode to each conflicting item and handles the clears list.
        /// The items are read again from path rather than taken from the earlier import call.
        /// </summary>
        public virtual void ProcessConflictAndClearsFromDB<TModel>(Dictionary<TModel, ConflictMode> conflictDictionary, List<TModel> clears, string path)
            where TModel : class, IBaseSettings
        {
            var exportImportHelper = _factory.ExportImportHelper;

            try
            {
                if (!(exportImportHelper.Import<TModel>(path) is IList<TModel> importItems) || !importItems.TrueAny())
                {
                    return;
                }

                switch (typeof(TModel).Name)
                {
                    case nameof(PrinterSettings):
                        var importCeItems = exportImportHelper.Import<ExtruderCSettings>(path);
                        var importSlotItems = exportImportHelper.Import<SlotSettings>(path);
                        var importPeItems = exportImportHelper.Import<ExtruderPSettings>(path);
                        // Slot-extruder-material records are loaded only here; the conflict check
                        // in ImportSettingsFromDb does not use them.
                        var importsmeSettings = exportImportHelper.Import<SlotExtruderMaterialSetting>(path);

                        // Rebuilds the dictionary with PrinterSettings keys and the same modes, so
                        // the printer-specific overload can use it.
                        ProcessConflictsAndClears(conflictDictionary.ToDictionary(kvp => kvp.Key as PrinterSettings, kvp => kvp.Value),
                            clears.Cast<PrinterSettings>().ToList(),
                            importCeItems,
                            importPeItems,
                            importSlotItems,
                            importsmeSettings);

                        break;

                    case nameof(ProfileSettings):

                        // Applies the same material filter as the import call, so profiles are
                        // processed against the same PM set that was used to find their conflicts.
                        var plasticGuids = _factory.GetSettingStore<PlasticSettings>().ReadAll(x => x.GUID);
                        var compositeGuids = _factory.GetSettingStore<CompositeSettings>().ReadAll(x => x.GUID);
                        var importPms = exportImportHelper.Import<PMSettings>(path)
                            .Where(p => (p.PlasticGuid.HasValue && plasticGuids.Contains(p.PlasticGuid.Value)) || (p.CompositeGuid.HasValue && compositeGuids.Contains(p.CompositeGuid.Value)))
                            .ToList();

                        ProcessConflictsAndClears(conflictDictionary.ToDictionary(kvp => kvp.Key as ProfileSettings, kvp => kvp.Value),
                            clears.Cast<ProfileSettings>().ToList(),
                            importPms);

                        break;

                    default:

                        ProcessConflictsAndClears(conflictDictionary, clears);

                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Takes a list that mixes model records with their child records, and returns (items
        /// without conflict, items with conflict) for T.
        /// </summary>
        public virtual (List<T> itemsList, List<T> conflictList) ImportItemSettingsFromJson<T>(List<IBaseSettings> listSettings) where T : class, IBaseSettings
        {
            if (!listSettings.TrueAny())
            {
                return (new List<T>(), new List<T>());
            }

            var type = typeof(T);

            // Every case is decided only by its when guard on T; the first element's value never
            // affects which branch runs.
            switch (listSettings.FirstOrDefault())
            {
                case var _ when type == typeof(CompositeSettings):

                    var (compositeWItConflict, compositeWithoutConflict) = CheckForConflicts(listSettings.OfType<CompositeSettings>());

                    return (compositeWithoutConflict.Cast<T>().ToList(), compositeWItConflict.Cast<T>().ToList());

                case var _ when type == typeof(PlasticSettings):

                    var (plasticWItConflict, plasticssWithoutConflict) = CheckForConflicts(listSettings.OfType<PlasticSettings>());

                    return (plasticssWithoutConflict.Cast<T>().ToList(), plasticWItConflict.Cast<T>().ToList());

                case var _ when type == typeof(ProfileSettings):

                    // Unlike the database path, PM records here are not filtered against the local
                    // plastic and composite stores.
                    var (profileWItConflict, profilesWithoutConflict) = CheckForConflicts(listSettings.OfType<ProfileSettings>().ToList(), listSettings.OfType<PMSettings>().ToList());

                    return (profilesWithoutConflict.Cast<T>().ToList(), profileWItConflict.Cast<T>().ToList());

                case var _ when type == typeof(PrinterSettings):

                    var (printerWItConflict, printersWithoutConflict) = CheckForConflicts(listSettings.OfType<PrinterSettings>().ToList(), listSettings.OfType<ExtruderCSettings>().ToList(),
                        listSettings.OfType<ExtruderPSettings>().ToList(), listSettings.OfType<SlotSettings>().ToList());

                    return (printersWithoutConflict.Cast<T>().ToList(), printerWItConflict.Cast<T>().ToList());

                default:
                    // Any T other than the four handled types ends here with a message-less
                    // exception.
                    throw new Exception();
            }
        }

        #endregion
    }
}
