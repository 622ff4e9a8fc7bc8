/*
 * Stores each settings-page preference as a user-scoped value in the property store inherited from
 * ApplicationSettingsBase, keyed by the property's own name, and builds file-dialog filter strings
 * for exporting and importing settings. Every property reads and writes through the inherited
 * indexer, so its attributes alone set the scope and the value returned until the user changes it.
 * GetImportFilter starts from GetExportFilter's string and may append one entry for an older file
 * kind. ResetPreferencesToDefault clears this store and a second, separate preferences store.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using SettingsDB;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;

namespace Aura.Managers
{
    /// <summary>
    /// The user's view preferences for the settings pages, kept in user.config like the other settings
    /// classes: every section starts expanded, and exports start in the user's documents.
    /// </summary>
    public sealed class SettingsManager : ApplicationSettingsBase, ISettingsManager
    {
        /// <summary>
        /// The indexer key is nameof the property, so key and property name always match. Renaming
        /// a property changes the key, and a value saved under the old name is then no longer read,
        /// so the setting falls back to its default. The (bool) cast unboxes the stored object.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PrinterAccelerationShow { get => (bool)this[nameof(PrinterAccelerationShow)]; set => this[nameof(PrinterAccelerationShow)] = value; }

        /// <summary>
        /// Assigning a property changes only the in-memory value. It reaches user.config when Save,
        /// inherited from ApplicationSettingsBase, is called, and nothing in this class calls it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PrinterBuildShow { get => (bool)this[nameof(PrinterBuildShow)]; set => this[nameof(PrinterBuildShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PrinterExtruderShow { get => (bool)this[nameof(PrinterExtruderShow)]; set => this[nameof(PrinterExtruderShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PrinterFeaturesShow { get => (bool)this[nameof(PrinterFeaturesShow)]; set => this[nameof(PrinterFeaturesShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PrinterGCodeShow { get => (bool)this[nameof(PrinterGCodeShow)]; set => this[nameof(PrinterGCodeShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PrinterKinematicsShow { get => (bool)this[nameof(PrinterKinematicsShow)]; set => this[nameof(PrinterKinematicsShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PrinterOtherShow { get => (bool)this[nameof(PrinterOtherShow)]; set => this[nameof(PrinterOtherShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PrinterSlotShow { get => (bool)this[nameof(PrinterSlotShow)]; set => this[nameof(PrinterSlotShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PrinterTravelSpeedShow { get => (bool)this[nameof(PrinterTravelSpeedShow)]; set => this[nameof(PrinterTravelSpeedShow)] = value; }

        /// <summary>
        /// The default is given as the string "True" and converted to the property's bool type, so
        /// a user who has never collapsed this section reads true.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PlasticCoolingShow { get => (bool)this[nameof(PlasticCoolingShow)]; set => this[nameof(PlasticCoolingShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PlasticOozePreventionShow { get => (bool)this[nameof(PlasticOozePreventionShow)]; set => this[nameof(PlasticOozePreventionShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PlasticOtherShow { get => (bool)this[nameof(PlasticOtherShow)]; set => this[nameof(PlasticOtherShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PlasticTemperaturesShow { get => (bool)this[nameof(PlasticTemperaturesShow)]; set => this[nameof(PlasticTemperaturesShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CompositeCoolingShow { get => (bool)this[nameof(CompositeCoolingShow)]; set => this[nameof(CompositeCoolingShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CompositeOozePreventionShow { get => (bool)this[nameof(CompositeOozePreventionShow)]; set => this[nameof(CompositeOozePreventionShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CompositeOtherShow { get => (bool)this[nameof(CompositeOtherShow)]; set => this[nameof(CompositeOtherShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CompositeRestartShow { get => (bool)this[nameof(CompositeRestartShow)]; set => this[nameof(CompositeRestartShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CompositeTemperatureShow { get => (bool)this[nameof(CompositeTemperatureShow)]; set => this[nameof(CompositeTemperatureShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileAvailableMaterialsShow { get => (bool)this[nameof(ProfileAvailableMaterialsShow)]; set => this[nameof(ProfileAvailableMaterialsShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileBrimShow { get => (bool)this[nameof(ProfileBrimShow)]; set => this[nameof(ProfileBrimShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileCellularFiberInfillShow { get => (bool)this[nameof(ProfileCellularFiberInfillShow)]; set => this[nameof(ProfileCellularFiberInfillShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileCellularPlasticInfillShow { get => (bool)this[nameof(ProfileCellularPlasticInfillShow)]; set => this[nameof(ProfileCellularPlasticInfillShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileExternalShellShow { get => (bool)this[nameof(ProfileExternalShellShow)]; set => this[nameof(ProfileExternalShellShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileFirstLayerShow { get => (bool)this[nameof(ProfileFirstLayerShow)]; set => this[nameof(ProfileFirstLayerShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileInterfaceSupportShow { get => (bool)this[nameof(ProfileInterfaceSupportShow)]; set => this[nameof(ProfileInterfaceSupportShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileLayerThicknessShow { get => (bool)this[nameof(ProfileLayerThicknessShow)]; set => this[nameof(ProfileLayerThicknessShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileOozePreventionShow { get => (bool)this[nameof(ProfileOozePreventionShow)]; set => this[nameof(ProfileOozePreventionShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileOtherShow { get => (bool)this[nameof(ProfileOtherShow)]; set => this[nameof(ProfileOtherShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileOverhangsShow { get => (bool)this[nameof(ProfileOverhangsShow)]; set => this[nameof(ProfileOverhangsShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfilePlasticPerimetersShow { get => (bool)this[nameof(ProfilePlasticPerimetersShow)]; set => this[nameof(ProfilePlasticPerimetersShow)] = value; }

        /// <summary>
        /// This exact spelling is the stored key and also the interface member's name. Both must
        /// keep it character for character, or values saved earlier are no longer found.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileReinforcedEntititesShow { get => (bool)this[nameof(ProfileReinforcedEntititesShow)]; set => this[nameof(ProfileReinforcedEntititesShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileReinforcedInfillsShow { get => (bool)this[nameof(ProfileReinforcedInfillsShow)]; set => this[nameof(ProfileReinforcedInfillsShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileReinforcedPerimetersShow { get => (bool)this[nameof(ProfileReinforcedPerimetersShow)]; set => this[nameof(ProfileReinforcedPerimetersShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileSkirtShow { get => (bool)this[nameof(ProfileSkirtShow)]; set => this[nameof(ProfileSkirtShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileSolidFiberInfillShow { get => (bool)this[nameof(ProfileSolidFiberInfillShow)]; set => this[nameof(ProfileSolidFiberInfillShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileSolidPlasticInfillShow { get => (bool)this[nameof(ProfileSolidPlasticInfillShow)]; set => this[nameof(ProfileSolidPlasticInfillShow)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileSupportShow { get => (bool)this[nameof(ProfileSupportShow)]; set => this[nameof(ProfileSupportShow)] = value; }

        /// <summary>
        /// A new section flag needs a matching member in ISettingsManager and the same
        /// UserScopedSetting and DefaultSettingValue pair as its neighbours, so that it is stored
        /// per user and starts expanded like the rest.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ProfileWipeTowerShow { get => (bool)this[nameof(ProfileWipeTowerShow)]; set => this[nameof(ProfileWipeTowerShow)] = value; }

        /// <summary>
        /// Unlike the section flags, this is a string returned exactly as last assigned.
        /// ResetPreferencesToDefault returns it to the attribute's default along with the flags.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string ExportDirectory { get => (string)this[nameof(ExportDirectory)]; set => this[nameof(ExportDirectory)] = value; }

        /// <summary>
        /// The older settings file of each kind, which the converter reads on import.
        /// </summary>
        private static readonly Dictionary<Type, string> OlderExtensions = new Dictionary<Type, string>
        {
            { typeof(PrinterSettings), ".aup" },
            { typeof(ProfileSettings), ".aupr" },
            { typeof(PlasticSettings), ".aump" },
            { typeof(CompositeSettings), ".aumf" },
        };

        /// <summary>
        /// The store exports settings as database files only.
        /// </summary>
        public string GetExportFilter<T>()
        {
            // Gives one dialog entry in "label|pattern" form. For T = PrinterSettings with X
            // standing for Global.FileSettingsExtension, the result is "PrinterSettings (*X)|*X".
            // The extension is pasted directly after the asterisk, so it must carry its own
            // leading dot, as the older extensions do.
            return $"{typeof(T).Name} (*{Global.FileSettingsExtension})|*{Global.FileSettingsExtension}";
        }

        /// <summary>
        /// The store imports database files; the older files of the same kind, which the converter
        /// reads, are offered beside them.
        /// </summary>
        public string GetImportFilter<T>()
        {
            // Starting from the export filter keeps the database-file entry first, which is the
            // entry a file dialog selects by default when its filter index is left at 1.
            var filter = GetExportFilter<T>();
            // The lookup uses the exact type of T, so a subclass of a listed type gets no older
            // entry. For T = ProfileSettings the result has two choices: "ProfileSettings
            // (*X)|*X|ProfileSettings (*.aupr)|*.aupr". For a type that is not in the map, the
            // filter is returned unchanged with one choice.
            return OlderExtensions.TryGetValue(typeof(T), out var older) ? $"{filter}|{typeof(T).Name} (*{older})|*{older}" : filter;
        }

        /// <summary>
        /// Reads go through the indexer rather than cached fields, so anyone holding this object
        /// sees the restored values as soon as the call returns.
        /// </summary>
        public void ResetPreferencesToDefault()
        {
            // Inherited from ApplicationSettingsBase: restores every setting above to its
            // DefaultSettingValue in the stored user values and reloads them, so every section
            // flag reads true again.
            Reset();
            // Resets a second settings class as well, so this call clears more than the members of
            // ISettingsManager. Calling it only to restore the section layout also discards
            // whatever that class holds.
            Aura.Properties.Preferences.Default.Reset();
        }
    }
}
