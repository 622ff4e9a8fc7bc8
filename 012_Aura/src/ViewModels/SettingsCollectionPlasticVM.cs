/*
 * Gives the plastic-material list its localized add and import/export texts, and wraps each
 * PlasticSettings model in a SettingsItemVMPlastic. It listens for an item flipping one of four
 * section Show flags and mirrors that value onto all items, so expanding or hiding a section in
 * one plastic expands or hides it in every plastic. The export file name is singular only for a
 * single item.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using GUILib.Localization;
using SettingsDB.Settings;
using Unity.Interception.Utilities;

namespace Aura.ViewModels
{
    public class SettingsCollectionPlasticVM : SettingsCollectionVM<PlasticSettings>
    {
		#region Properties
		
		public override string AddItemText => LocalizationProvider.Instance.GetString("Plastic", "AddNewMaterial");
		public override string ImportTip => LocalizationProvider.Instance.GetString("Plastic", "TipImportMaterials");
		public override string ExportTip => LocalizationProvider.Instance.GetString("Plastic", "TipExportMaterials");

        #endregion

        #region Constructors and destructors

        #endregion

        #region Methods

        protected override SettingsItemVM<PlasticSettings> CreateItemVM(PlasticSettings model)
        {
            // The new item shares the collection's managers and license-error callback rather than
            // getting its own.
            var vm = new SettingsItemVMPlastic();
            vm.Initialize(model, _storeManager, _settingsManager, _licenseManager, _openErrorLicenseWindow);
            return vm;
        }

        protected override void VmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SettingsItemVMPlastic senders count; here the temperature flag is named
            // TemperaturesShow, with an s.
            if (sender is SettingsItemVMPlastic senderVM)
            {
                switch (e.PropertyName)
                {
                    case "TemperaturesShow":
                        {
                            // Items.Cast fails during ForEach if any entry is not a
                            // SettingsItemVMPlastic.
                            Items.Cast<SettingsItemVMPlastic>().ForEach(a => a.TemperaturesShow = senderVM.TemperaturesShow);
                            break;
                        }
                    case "CoolingShow":
                        {
                            Items.Cast<SettingsItemVMPlastic>().ForEach(a => a.CoolingShow = senderVM.CoolingShow);
                            break;
                        }
                    case "OozePreventionShow":
                        {
                            Items.Cast<SettingsItemVMPlastic>().ForEach(a => a.OozePreventionShow = senderVM.OozePreventionShow);
                            break;
                        }
                    case "OtherShow":
                        {
                            Items.Cast<SettingsItemVMPlastic>().ForEach(a => a.OtherShow = senderVM.OtherShow);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// One item gives "plastic"; any other count, including zero, gives "plastics".
        /// </summary>
        protected override string GetFileNameForExport(ObservableCollection<SettingsItemVM<PlasticSettings>> items)
            => items.Count() != 1 ? "plastics" : "plastic";

        #endregion
    }
}
