/*
 * Gives the printer list its localized add-printer and import/export texts, and builds a
 * SettingsItemVMPrinter for each PrinterSettings model. It synchronizes nine section visibility
 * flags, covering build plate, travel speed, acceleration, features, extruder, slot, G-code,
 * kinematics and other. When one printer item changes one of these flags, the same value is
 * written to every printer in Items, so all printers show the same sections. Export files get a
 * singular or plural default name from the item count.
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
    public class SettingsCollectionPrinterVM : SettingsCollectionVM<PrinterSettings>
    {
		#region Properties
		
		public override string AddItemText => LocalizationProvider.Instance.GetString("Printer", "AddNewPrinter");
		public override string ImportTip => LocalizationProvider.Instance.GetString("Printer", "TipImportPrinters");
		public override string ExportTip => LocalizationProvider.Instance.GetString("Printer", "TipExportPrinters");

        #endregion

        #region Constructors and destructors

        #endregion

        #region Methods

        protected override SettingsItemVM<PrinterSettings> CreateItemVM(PrinterSettings model)
        {
            // Every printer item is initialized with the shared store, settings and license
            // managers and the callback that opens the license error window.
            var vm = new SettingsItemVMPrinter();
            vm.Initialize(model, _storeManager, _settingsManager, _licenseManager, _openErrorLicenseWindow);
            return vm;
        }

        protected override void VmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A sender that is not a SettingsItemVMPrinter, or a property name missing from the
            // cases below, causes no change.
            if (sender is SettingsItemVMPrinter senderVM)
            {
                switch (e.PropertyName)
                {
                    // Each case reads the flag from the sender once per target item and assigns it
                    // to all items, the sender included.
                    case "BuildPlateShow":
                        {
                            // Cast expects Items to hold only SettingsItemVMPrinter instances; any
                            // other entry throws when ForEach reaches it.
                            Items.Cast<SettingsItemVMPrinter>().ForEach(a => a.BuildPlateShow = senderVM.BuildPlateShow);
                            break;
                        }
                    case "TravelSpeedShow":
                        {
                            Items.Cast<SettingsItemVMPrinter>().ForEach(a => a.TravelSpeedShow = senderVM.TravelSpeedShow);
                            break;
                        }
                    case "AccelerationShow":
                        {
                            Items.Cast<SettingsItemVMPrinter>().ForEach(a => a.AccelerationShow = senderVM.AccelerationShow);
                            break;
                        }
                    case "FeaturesShow":
                        {
                            Items.Cast<SettingsItemVMPrinter>().ForEach(a => a.FeaturesShow = senderVM.FeaturesShow);
                            break;
                        }
                    case "ExtruderShow":
                        {
                            Items.Cast<SettingsItemVMPrinter>().ForEach(a => a.ExtruderShow = senderVM.ExtruderShow);
                            break;
                        }
                    case "SlotShow":
                        {
                            Items.Cast<SettingsItemVMPrinter>().ForEach(a => a.SlotShow = senderVM.SlotShow);
                            break;
                        }
                    case "GCodeShow":
                        {
                            Items.Cast<SettingsItemVMPrinter>().ForEach(a => a.GCodeShow = senderVM.GCodeShow);
                            break;
                        }
                    case "KinematicsShow":
                        {
                            Items.Cast<SettingsItemVMPrinter>().ForEach(a => a.KinematicsShow = senderVM.KinematicsShow);
                            break;
                        }
                    // OtherShow is the one flag name shared with the composite and plastic lists;
                    // each collection handles it only for its own item type.
                    case "OtherShow":
                        {
                            Items.Cast<SettingsItemVMPrinter>().ForEach(a => a.OtherShow = senderVM.OtherShow);
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Exactly one printer gives "printer"; zero or several give "printers".
        /// </summary>
        protected override string GetFileNameForExport(ObservableCollection<SettingsItemVM<PrinterSettings>> items)
           => items.Count() != 1 ? "printers" : "printer";

        #endregion
    }
}
