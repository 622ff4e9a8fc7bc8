/*
 * A view model for one printer settings profile. It keeps each section's expand flag in step with
 * the settings manager, and it follows the extruder and slot child view models so their changes
 * update whether Reset and Save are available. Initialize must run first: it creates ExtrudersVM
 * and SlotsVM, hooks their collection events and loads the stored flags. Subscribe and Unsubscribe
 * attach and detach the same handlers on the collections and on every current item. Dispose
 * detaches everything, and then each child view model releases its own subscriptions.
 */
using GUILib.Localization;
using SettingsDB.Enums;
using SettingsDB.Settings;
using System;
using System.Collections.Specialized;
using System.Linq;
using Unity.Interception.Utilities;

namespace Aura.ViewModels
{
    public class SettingsItemVMPrinter : SettingsItemVM<PrinterSettings>
    {
        /// <summary>
        /// These are assigned only in Initialize and stay null until then. The command checks,
        /// Subscribe, Unsubscribe and Dispose all read them, so Initialize must come first.
        /// </summary>
        public ExtrudersVM ExtrudersVM { get; private set; }
        public SlotsVM SlotsVM { get; private set; }

        #region Panel shows

        /// <summary>
        /// These are the backing fields for the section expand states. Initialize writes them
        /// directly rather than through the setters, so loading neither writes back to the settings
        /// manager nor raises PropertyChanged.
        /// </summary>
        private bool _buildPlateShow;
        private bool _travelSpeedShow;
        private bool _accelerationShow;
        private bool _featuresShow;
        private bool _extruderShow;
        private bool _slotShow;
        private bool _gCodeShow;
        private bool _kinematicsShow;
        private bool _otherShow;

        /// <summary>
        /// Every Show setter follows the same pattern. If the value is unchanged it returns at
        /// once; otherwise it stores the value, persists it to SettingsManager and then notifies.
        /// For example, setting BuildPlateShow to true twice persists and notifies only once.
        /// </summary>
        public bool BuildPlateShow
        {
            get => _buildPlateShow;
            set
            {
                if (_buildPlateShow == value)
                    return;
                _buildPlateShow = value;
                SettingsManager.PrinterBuildShow = value;
                OnPropertyChanged();
            }
        }
        public bool TravelSpeedShow
        {
            get => _travelSpeedShow;
            set
            {
                if (_travelSpeedShow == value)
                    return;
                _travelSpeedShow = value;
                SettingsManager.PrinterTravelSpeedShow = value;
                OnPropertyChanged();
            }
        }
        public bool AccelerationShow
        {
            get => _accelerationShow;
            set
            {
                if (_accelerationShow == value)
                    return;
                _accelerationShow = value;
                SettingsManager.PrinterAccelerationShow = value;
                OnPropertyChanged();
            }
        }
        public bool FeaturesShow
        {
            get => _featuresShow;
            set
            {
                if (_featuresShow == value)
                    return;
                _featuresShow = value;
                SettingsManager.PrinterFeaturesShow = value;
                OnPropertyChanged();
            }
        }
        public bool ExtruderShow
        {
            get => _extruderShow;
            set
            {
                if (_extruderShow == value)
                    return;
                _extruderShow = value;
                SettingsManager.PrinterExtruderShow = value;
                OnPropertyChanged();
            }
        }
        public bool SlotShow
        {
            get => _slotShow;
            set
            {
                if (_slotShow == value)
                    return;
                _slotShow = value;
                SettingsManager.PrinterSlotShow = value;
                OnPropertyChanged();
            }
        }
        public bool GCodeShow
        {
            get => _gCodeShow;
            set
            {
                if (_gCodeShow == value)
                    return;
                _gCodeShow = value;
                SettingsManager.PrinterGCodeShow = value;
                OnPropertyChanged();
            }
        }
        public bool KinematicsShow
        {
            get => _kinematicsShow;
            set
            {
                if (_kinematicsShow == value)
                    return;
                _kinematicsShow = value;
                SettingsManager.PrinterKinematicsShow = value;
                OnPropertyChanged();
            }
        }
        public bool OtherShow
        {
            get => _otherShow;
            set
            {
                if (_otherShow == value)
                    return;
                _otherShow = value;
                SettingsManager.PrinterOtherShow = value;
                OnPropertyChanged();
            }
        }

        #endregion

        public override void Initialize(PrinterSettings item, SettingsDB.StoreManager.StoreManager storeManager, Managers.ISettingsManager settingsManager,
            LM.LicenseManager licenseManager, Action<LicenseErrorCode, string> openErrorLicenseWindow)
        {
            // The base call runs before any child view model exists, because the command
            // availability checks below read ExtrudersVM and SlotsVM.
            base.Initialize(item, storeManager, settingsManager, licenseManager, openErrorLicenseWindow);

            ExtrudersVM = new ExtrudersVM();
            // The collection handler is attached before ExtrudersVM.Initialize. Any Add event
            // raised while the extruders load therefore reaches the handler, which hooks each new
            // item's PropertyChanged.
            ExtrudersVM.ExtrudersVMs.CollectionChanged += ExtruderSlotVMsOnCollectionChanged;
            ExtrudersVM.Initialize(item, storeManager);
            SlotsVM = new SlotsVM();
            // This applies the same ordering as the extruders: subscribe first, then initialize,
            // so slots added while SlotsVM loads are tracked too.
            SlotsVM.SlotVMs.CollectionChanged += ExtruderSlotVMsOnCollectionChanged;
            SlotsVM.Initialize(item, storeManager);

            // The stored flags are read from the settingsManager parameter into the fields without
            // raising property change notifications.
            _buildPlateShow = settingsManager.PrinterBuildShow;
            _travelSpeedShow = settingsManager.PrinterTravelSpeedShow;
            _accelerationShow = settingsManager.PrinterAccelerationShow;
            _featuresShow = settingsManager.PrinterFeaturesShow;
            _extruderShow = settingsManager.PrinterExtruderShow;
            _slotShow = settingsManager.PrinterSlotShow;
            _gCodeShow = settingsManager.PrinterGCodeShow;
            _kinematicsShow = settingsManager.PrinterKinematicsShow;
            _otherShow = settingsManager.PrinterOtherShow;
        }

        /// <summary>
        /// Only Add and Remove are handled. Added items gain the property handler and removed items
        /// lose it, so a removed child no longer triggers command refreshes. Other actions, such as
        /// Replace or Reset, leave the subscriptions as they were.
        /// </summary>
        private void ExtruderSlotVMsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
                e.NewItems.Cast<System.ComponentModel.INotifyPropertyChanged>()
                    .ForEach(a => a.PropertyChanged += ExtruderSlotOnPropertyChanged);
            if (e.Action == NotifyCollectionChangedAction.Remove)
                e.OldItems.Cast<System.ComponentModel.INotifyPropertyChanged>()
                    .ForEach(a => a.PropertyChanged -= ExtruderSlotOnPropertyChanged);
        }
        /// <summary>
        /// Any property change on any extruder or slot, whichever property it is, makes both
        /// commands re-query their availability.
        /// </summary>
        private void ExtruderSlotOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ResetItemCommand.RaiseCanExecuteChanged();
            SaveItemCommand.RaiseCanExecuteChanged();
        }
        protected override bool ResetItemCommandCanExecute()
        {
            // Reset is available if the base check allows it or if any child is overridden.
            // Extruders are tested by type: only ExtruderPlasticVM and ExtruderCompositeVM count.
            // For any other type the cast gives null, and "== true" treats that as false. For
            // example, if the base check is false but one composite extruder is overridden, the
            // result is true.
            return base.ResetItemCommandCanExecute()
                   || ExtrudersVM.ExtrudersVMs.Any(a => (a as ExtruderPlasticVM)?.Extruder.IsOverriden == true ||
                                                           (a as ExtruderCompositeVM)?.Extruder.IsOverriden == true)
                   || SlotsVM.SlotVMs.Any(a => a.Slot.IsOverriden);
        }
        protected override bool SaveItemCommandCanExecute()
        {
            // This uses the same rule as Reset: one overridden plastic or composite extruder, or
            // one overridden slot, is enough to enable Save even when the base check is false.
            return base.SaveItemCommandCanExecute()
                   || ExtrudersVM.ExtrudersVMs.Any(a => (a as ExtruderPlasticVM)?.Extruder.IsOverriden == true ||
                                                           (a as ExtruderCompositeVM)?.Extruder.IsOverriden == true)
                   || SlotsVM.SlotVMs.Any(a => a.Slot.IsOverriden);
        }

        protected override string ModelTypeCaption => LocalizationProvider.Instance.GetString("Printer", "Entity");
        protected override string ModelName => Model.Name.Total;
        protected override bool IsModelBelmetoApproved => Model.IsBelmetoApproved.Total;
        protected override string GetFileNameForExport()
        {
            // Every printer profile gets the same fixed base name for export.
            return "printer";
        }

        //Сравнение для сортировки по имени самого профиля
        public override int CompareTo(SettingsItemVM<PrinterSettings> other)
        {
            // The base ordering decides first, and the profile name breaks ties only when that
            // gives 0. For example, if the base gives 0, "A" against "B" returns a negative value.
            var result = base.CompareTo(other);
            return result != 0 ? result : String.Compare(Model.Name.Total, other.Model.Name.Total);
        }

        public override void Subscribe()
        {
            // Besides the collection events, this also attaches to items already in the lists,
            // because their Add events were raised earlier.
            ExtrudersVM.ExtrudersVMs.CollectionChanged += ExtruderSlotVMsOnCollectionChanged;
            SlotsVM.SlotVMs.CollectionChanged += ExtruderSlotVMsOnCollectionChanged;
            ExtrudersVM.ExtrudersVMs.ForEach(a => a.PropertyChanged += ExtruderSlotOnPropertyChanged);
            SlotsVM.SlotVMs.ForEach(a => a.PropertyChanged += ExtruderSlotOnPropertyChanged);
        }

        public override void Unsubscribe()
        {
            // This mirrors Subscribe, removing the collection handlers and the handler from every
            // current child.
            ExtrudersVM.ExtrudersVMs.CollectionChanged -= ExtruderSlotVMsOnCollectionChanged;
            SlotsVM.SlotVMs.CollectionChanged -= ExtruderSlotVMsOnCollectionChanged;
            ExtrudersVM.ExtrudersVMs.ForEach(a => a.PropertyChanged -= ExtruderSlotOnPropertyChanged);
            SlotsVM.SlotVMs.ForEach(a => a.PropertyChanged -= ExtruderSlotOnPropertyChanged);
        }

        /// <summary>
        /// Dispose detaches the handlers, so the child view models stop holding references back
        /// to this item, and the slot and extruder lists leave the store's collection events.
        /// </summary>
        public override void Dispose()
        {
            // This item's handlers are detached before the children release their own
            // subscriptions.
            Unsubscribe();
            SlotsVM.Undiscribe();
            ExtrudersVM.Unsubscribe();
        }
    }
}
