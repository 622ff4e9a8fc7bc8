/*
 * Gives the composite-material list its localized add-button and import/export tooltip texts, and
 * builds a SettingsItemVMComposite for each CompositeSettings model. It keeps section visibility
 * in step across the list: when any item toggles one of its five Show flags, that value is copied
 * to every item in Items. It also picks a singular or plural default name for export files.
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
    public class SettingsCollectionCompositeVM : SettingsCollectionVM<CompositeSettings>
    {
		#region Properties
		
		public override string AddItemText => LocalizationProvider.Instance.GetString("Fiber", "AddNewFiber");
		public override string ImportTip => LocalizationProvider.Instance.GetString("Fiber", "TipImportMaterials");
		public override string ExportTip => LocalizationProvider.Instance.GetString("Fiber", "TipExportMaterials");

        #endregion

        #region Constructors and destructors

        #endregion

        #region Methods

        /// <summary>
        /// Every item VM gets the same store, settings and license managers and the same
        /// license-error callback, so all items share them.
        /// </summary>
        protected override SettingsItemVM<CompositeSettings> CreateItemVM(CompositeSettings model)
        {
            var vm = new SettingsItemVMComposite();
            vm.Initialize(model, _storeManager, _settingsManager, _licenseManager, _openErrorLicenseWindow);
            return vm;
        }

        /// <summary>
        /// Reacts to PropertyChanged from an item; senders of another type and property names other
        /// than the five Show flags fall through untouched.
        /// </summary>
        protected override void VmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is SettingsItemVMComposite senderVM)
            {
                switch (e.PropertyName)
                {
                    case "TemperatureShow":
                        {
                            // Cast expects every entry in Items to be a SettingsItemVMComposite,
                            // and the sender is part of Items, so it is assigned its own value
                            // back.
                            Items.Cast<SettingsItemVMComposite>().ForEach(a => a.TemperatureShow = senderVM.TemperatureShow);
                            break;
                        }
                    case "CoolingShow":
                        {
                            Items.Cast<SettingsItemVMComposite>().ForEach(a => a.CoolingShow = senderVM.CoolingShow);
                            break;
                        }
                    case "RestartShow":
                        {
                            Items.Cast<SettingsItemVMComposite>().ForEach(a => a.RestartShow = senderVM.RestartShow);
                            break;
                        }
                    case "OozePreventionShow":
                        {
                            Items.Cast<SettingsItemVMComposite>().ForEach(a => a.OozePreventionShow = senderVM.OozePreventionShow);
                            break;
                        }
                    case "OtherShow":
                        {
                            Items.Cast<SettingsItemVMComposite>().ForEach(a => a.OtherShow = senderVM.OtherShow);
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// A count of exactly 1 yields "composite"; 0 or 3 items both yield "composites".
        /// </summary>
        protected override string GetFileNameForExport(ObservableCollection<SettingsItemVM<CompositeSettings>> items)
            => items.Count() != 1 ? "composites" : "composite";

        #endregion
    }
}
