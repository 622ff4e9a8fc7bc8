/*
 * Profile-specific view model for a settings collection of ProfileSettings, filling in the base
 * collection's text, item-creation and export-name hooks. Each ProfileSettings model is wrapped in
 * a SettingsItemVMProfile that receives the collection's store, settings and license managers plus
 * the license-error window callback. When one item view model reports a change to one of its
 * section visibility flags (the properties ending in Show), the handler copies that flag's new
 * value onto every item in Items. Export file naming depends only on how many items are being
 * exported.
 */
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Unity.Interception.Utilities;

namespace Aura.ViewModels
{
    /// <summary>
    /// Closes ProfileSettings into the generic collection base, so Items holds
    /// SettingsItemVM&lt;ProfileSettings&gt; entries.
    /// </summary>
    public class SettingsCollectionProfileVM : SettingsCollectionVM<ProfileSettings>
    {
        /// <summary>
        /// Each getter asks the localization provider on every read, using keys from the "Profile"
        /// group, so the returned text follows whatever language the provider currently serves.
        /// </summary>
        public override string AddItemText => GUILib.Localization.LocalizationProvider.Instance.GetString("Profile", "AddNewProfile");

        public override string ImportTip => GUILib.Localization.LocalizationProvider.Instance.GetString("Profile", "TipImportProfiles");
        public override string ExportTip => GUILib.Localization.LocalizationProvider.Instance.GetString("Profile", "TipExportProfiles");

        /// <summary>
        /// Wraps one ProfileSettings model in the profile item view model and returns it typed as
        /// the generic base item.
        /// </summary>
        protected override SettingsItemVM<ProfileSettings> CreateItemVM(ProfileSettings model)
        {
            var vm = new SettingsItemVMProfile();
            // Every item is initialized with the same manager instances and callback held by this
            // collection, so all profile items share them.
            vm.Initialize(model, _storeManager, _settingsManager, _licenseManager, _openErrorLicenseWindow);
            return vm;
        }

        /// <summary>
        /// Keeps the section visibility flags in step across all profile items: a change to a Show
        /// flag on one item is copied to the others.
        /// </summary>
        protected override void VmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Senders that are not SettingsItemVMProfile come back as null from the cast and are
            // ignored.
            var senderVM = sender as SettingsItemVMProfile;
            if (senderVM != null)
            {
                // Each case pairs a property name with the same property on the targets, so adding
                // a new Show flag needs its own case here or it stays per-item.
                switch (e.PropertyName)
                {
                    case nameof(SettingsItemVMProfile.NotConcentricShow):
                        // Cast<SettingsItemVMProfile> needs every entry in Items to be a
                        // SettingsItemVMProfile; otherwise enumeration throws
                        // InvalidCastException. The value is read from the sender once per target,
                        // for example setting NotConcentricShow to false on one item sets it to
                        // false on all of them.
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.NotConcentricShow = senderVM.NotConcentricShow);
                        break;
                    case nameof(SettingsItemVMProfile.AvailableMaterialsShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.AvailableMaterialsShow = senderVM.AvailableMaterialsShow);
                        break;
                    case nameof(SettingsItemVMProfile.CellularFiberInfillShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.CellularFiberInfillShow = senderVM.CellularFiberInfillShow);
                        break;
                    case nameof(SettingsItemVMProfile.SolidPlasticInfillShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.SolidPlasticInfillShow = senderVM.SolidPlasticInfillShow);
                        break;
                    case nameof(SettingsItemVMProfile.LayerThicknessShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.LayerThicknessShow = senderVM.LayerThicknessShow);
                        break;
                    case nameof(SettingsItemVMProfile.FirstLayerShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.FirstLayerShow = senderVM.FirstLayerShow);
                        break;
                    case nameof(SettingsItemVMProfile.ExternalShellShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.ExternalShellShow = senderVM.ExternalShellShow);
                        break;
                    case nameof(SettingsItemVMProfile.PlasticPerimetersShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.PlasticPerimetersShow = senderVM.PlasticPerimetersShow);
                        break;
                    case nameof(SettingsItemVMProfile.ReinforcedEntititesShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.ReinforcedEntititesShow = senderVM.ReinforcedEntititesShow);
                        break;
                    case nameof(SettingsItemVMProfile.ReinforcedPerimetersShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.ReinforcedPerimetersShow = senderVM.ReinforcedPerimetersShow);
                        break;
                    case nameof(SettingsItemVMProfile.ReinforcedInfillsShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.ReinforcedInfillsShow = senderVM.ReinforcedInfillsShow);
                        break;
                    case nameof(SettingsItemVMProfile.SolidFiberInfillShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.SolidFiberInfillShow = senderVM.SolidFiberInfillShow);
                        break;
                    case nameof(SettingsItemVMProfile.CellularPlasticInfillShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.CellularPlasticInfillShow = senderVM.CellularPlasticInfillShow);
                        break;
                    case nameof(SettingsItemVMProfile.BrimShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.BrimShow = senderVM.BrimShow);
                        break;
                    case nameof(SettingsItemVMProfile.SkirtShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.SkirtShow = senderVM.SkirtShow);
                        break;
                    case nameof(SettingsItemVMProfile.OverhangShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.OverhangShow = senderVM.OverhangShow);
                        break;
                    case nameof(SettingsItemVMProfile.SupportShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.SupportShow = senderVM.SupportShow);
                        break;
                    case nameof(SettingsItemVMProfile.InterfaceSupportShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.InterfaceSupportShow = senderVM.InterfaceSupportShow);
                        break;
                    case nameof(SettingsItemVMProfile.OozePreventionShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.OozePreventionShow = senderVM.OozePreventionShow);
                        break;
                    case nameof(SettingsItemVMProfile.WipeTowerShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.WipeTowerShow = senderVM.WipeTowerShow);
                        break;
                    case nameof(SettingsItemVMProfile.OtherShow):
                        Items.Cast<SettingsItemVMProfile>().ForEach(a => a.OtherShow = senderVM.OtherShow);
                        break;
                    // Any other property name, including non-visibility properties, is not
                    // propagated.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the base file name used when exporting the given items.
        /// </summary>
        protected override string GetFileNameForExport(ObservableCollection<SettingsItemVM<ProfileSettings>> items)
        {
            const string defaultFileName = "profiles";
            // Count() of exactly 1 gives "profile"; any other count, including 0 or 3, gives
            // "profiles".
            return items.Count() != 1 ? defaultFileName : "profile";
        }
    }
}
