/*
 * Synchronises temporary settings records with their non-temporary twins of the same GUID, and
 * offers small helpers for slot material settings. Each Update...ForGuids method looks up the
 * IsTemp false and IsTemp true records, reads related child or PM records, and passes both sides
 * to UpdateTempToNewAP. That method joins on GUID and copies scalar and string values from its
 * first list onto its second, so every call here writes non-temp values into temp records.
 */
using SettingsDB.Factory;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.StoreManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SettingsDB.StoreManager
{
    // ReSharper disable once InconsistentNaming
    public partial class StoreManager
    {

        // Methods
        private void UpdatePrinterSettingsForGuids(List<Guid> tempPSEGuids)
        {
            
            foreach (var tempPseGuid in tempPSEGuids)
            {
                // Single throws unless exactly one non-temp and exactly one temp printer record
                // carry this GUID.
                var pse1 = this._factory.GetSettingStore<Settings.PrinterSettings>().Settings.Single(x => !x.IsTemp && x.GUID == tempPseGuid);
                var pse2 = this._factory.GetSettingStore<Settings.PrinterSettings>().Settings.Single(x => x.IsTemp && x.GUID == tempPseGuid);

                // Children of each parent are later paired by their own GUIDs, so a child with no
                // GUID match under the other parent is left unchanged.
                List<SlotSettings> currentSlots = Enumerable.ToList(_factory.GetSettingStore<SlotSettings>()
                	.ReadByParent(pse1.GUID, isTemp: false));
                List<SlotSettings> newSlots = Enumerable.ToList(_factory.GetSettingStore<SlotSettings>()
                	.ReadByParent(pse2.GUID, isTemp: true));
                List<ExtruderPSettings> currentExtruderPs = Enumerable.ToList(_factory.GetSettingStore<ExtruderPSettings>()
	                .ReadByParent(pse1.GUID, isTemp: false));
                List<ExtruderPSettings> newExtruderPs = Enumerable.ToList(_factory.GetSettingStore<ExtruderPSettings>()
                	.ReadByParent(pse2.GUID, isTemp: true));
                List<ExtruderCSettings> currentExtruderCs = Enumerable.ToList(_factory.GetSettingStore<ExtruderCSettings>()
                	.ReadByParent(pse1.GUID, isTemp: false));
                List<ExtruderCSettings> newExtruderCs = Enumerable.ToList(_factory.GetSettingStore<ExtruderCSettings>()
                	.ReadByParent(pse2.GUID, isTemp: true));

                // The non-temp list is passed first and is therefore the source; the printer
                // record itself is copied after its children.
                UpdateTempToNewAP<SlotSettings>(currentSlots, newSlots);
                UpdateTempToNewAP<ExtruderPSettings>(currentExtruderPs, newExtruderPs);
                UpdateTempToNewAP<ExtruderCSettings>(currentExtruderCs, newExtruderCs);
                UpdateTempToNewAP(new List<PrinterSettings>() {pse1}, new List<PrinterSettings>() {pse2});
            }
        }

        private void UpdateProfileSettingsForGuids(List<Guid> profileGuids)
        {

            foreach (var profile in profileGuids)
            {
                var newProfileSettings = _factory.GetSettingStore<ProfileSettings>().Settings
                    .Single(x => !x.IsTemp && x.GUID == profile);

                var currentProfileSettings = _factory.GetSettingStore<ProfileSettings>().Settings
                    .Single(x => x.IsTemp && x.GUID == profile);

                // PM records are taken from the whole store regardless of the profile GUID, split
                // only by IsTemp.
                var newPmsettings = Enumerable.ToList(Enumerable.Where(_factory.GetSettingStore<PMSettings>().ReadAll(),
                    x => x.IsTemp == false));
                var currentPmsettings = Enumerable.ToList(Enumerable.Where(_factory.GetSettingStore<PMSettings>().ReadAll(),
                    x => x.IsTemp));

                UpdateTempToNewAP(newPmsettings, currentPmsettings);

                UpdateTempToNewAP(new List<ProfileSettings>() { newProfileSettings}, new List<ProfileSettings>() { currentProfileSettings});
            }
            
        }

        private void UpdateGenericSettingsForGuids<T0>(List<Guid> guids) where T0 : class, IBaseSettings
        {
            // Example: guids {A} with one non-temp and one temp record A gives one pair; a GUID
            // present on only one side gives none.
            var newSettings = Enumerable.ToList(Enumerable.Where(
                 _factory.GetSettingStore<T0>().Settings, x => !x.IsTemp && guids.Contains(x.GUID)));
            var currentSettings = Enumerable.ToList(Enumerable.Where(
                 _factory.GetSettingStore<T0>().Settings, x => x.IsTemp && guids.Contains(x.GUID)));
            UpdateTempToNewAP(newSettings, currentSettings);
        }

        public virtual void UpdateTempToNewAP<T>(List<T> news, List<T> currents) where T : class, IBaseSettings
        {
            var iStore = _factory.GetSettingStore<T>();
            // Join is an inner join: unmatched items are skipped, and a GUID repeated on one side
            // yields one pair per combination, so a target can be written more than once, the last
            // pair winning.
            var list = currents.Join(news, x => x.GUID, x => x.GUID, (x, y) => new {currentsetting = x, newsetting = y}).ToList();
            list.ForEach(x =>
            {
                // Only public properties of the target's runtime type are visited; SetValue throws
                // if a visited property has no setter.
                foreach (var prop in x.currentsetting.GetType().GetProperties())
                {
                    // Reference-type properties other than string are skipped, so nested objects
                    // and collections keep the target's own instances. GUID and IsTemp are skipped
                    // so the pair stays matched and the target stays temporary.
                    if (prop.PropertyType.IsClass && prop.PropertyType != typeof(string) ||
                        prop.Name == nameof(IBaseSettings.GUID) ||
                        prop.Name == nameof(IBaseSettings.IsTemp)) continue;
                    // Only value-typed and string properties reach here, so the target gets equal
                    // values without sharing mutable objects with the source.
                    prop.SetValue(x.currentsetting, prop.GetValue(x.newsetting));
                }
            });
        }

        private IEnumerable<SlotExtruderMaterialSetting> SlotMaterialSettingsFor(SlotSettings slot)
        {
            // Returns whatever GetSEMsForSlot yields for this slot.
            return GetSEMsForSlot(slot);
        }

        internal static void MarkBaseValueChanged<T0>(ValueGeneric.Value<string> name) where T0 : class, IBaseSettings
        {
            // Appending an empty string keeps the text equal but still assigns Total through its
            // setter before FixChanges runs.
            name.Total += "";
            name.FixChanges();
        }
        /// <summary>
        /// Same steps as MarkBaseValueChanged; only the type constraint differs.
        /// </summary>
        internal static void MarkBaseSettingsValueChanged<T0>(ValueGeneric.Value<string> name) where T0 : class, IBaseSettings
        {
            name.Total += "";
            name.FixChanges();
        }
        internal static void MarkParentValueChanged<T0>(ValueGeneric.Value<string> name) where T0 : class, IBaseSettingsWithParent
        {

            name.Total += "";
            name.FixChanges();
        }
        private void RemoveSlotMaterialSetting<T0>(SlotExtruderMaterialSetting sem) where T0 : class, IBaseSettings
        {
            // The removed type is fixed to SlotExtruderMaterialSetting whatever T0 is.
            RemoveItemSettings<SlotExtruderMaterialSetting>(sem);
        }

        private void ClonePmSettings(PMSettings temp)
        {
            var x = _factory.GetSettingStore<PMSettings>();
            x.Clone(temp, false);
        }

        private IEnumerable<SlotExtruderMaterialSetting> GetSlotMaterialSettings(SlotSettings settings)
        {
            // The Where filter is deferred, so it runs again each time the result is enumerated.
            return 
                _factory.GetSettingStore<SlotExtruderMaterialSetting>()
                    .ReadAll()
                    .Where(x => x.PrinterSlotGuid == settings.GUID);
        }

        private void AssignMaterialToSession(IMaterial material)
        {
            // ToList snapshots the matches first, so every session entry with this material GUID
            // ends up referencing the given instance.
            SessionModel.CurrentSessionSEMs.Where(x => x.Material.GUID == material.GUID).ToList().ForEach(x=>x.Material = material);
        }
    }
}
