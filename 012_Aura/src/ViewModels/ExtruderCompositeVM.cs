/*
 * Wraps one ExtruderCSettings object for the view and reports every change inside it as a change
 * of Extruder. It adds remove and duplicate commands on top of the reset and save commands from
 * ExtruderVM. The base constructor runs first, so StoreManager and Printer are set before any
 * command lambda can run. Both commands act on whatever Extruder holds when they execute. Both are
 * disabled while Printer.IsBelmetoApproved.Total is true.
 */
using Prism.Commands;
using SettingsDB.Settings;
using SettingsDB.StoreManager;
using SettingsDB.ValueGeneric;
using System.ComponentModel;
using GUILib.Localization;

namespace Aura.ViewModels
{
    public class ExtruderCompositeVM : ExtruderVM
    {
        #region Fields

        private ExtruderCSettings _extruder;

        /// <summary>
        /// Assigning the same instance does nothing. Otherwise the handler moves from the old
        /// object to the new one, so a replaced extruder stops raising changes here.
        /// </summary>
        public ExtruderCSettings Extruder
        {
            get => _extruder;
            set
            {
                if (_extruder == value)
                {
                    return;
                }
                if (_extruder != null)
                {
                    _extruder.PropertyChanged -= ExtruderOnPropertyChanged;
                }
                _extruder = value;
                if (_extruder != null)
                {
                    _extruder.PropertyChanged += ExtruderOnPropertyChanged;
                }
                OnPropertyChanged();
            }
        }

        #endregion Fields

        #region Properties

        /// <summary>
        /// This is rebuilt on every read but raises no change of its own. It throws if Extruder is
        /// null.
        /// </summary>
        public string ExtruderHeaderString =>
            LocalizationProvider.Instance.GetString("Printer", "ExtruderForConcat")
            + Extruder.Name.Total;

        #endregion Properties

        #region Methods

        /// <summary>
        /// The changed property's name is dropped, so bindings that go through Extruder re-read
        /// whatever changed.
        /// </summary>
        private void ExtruderOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Extruder));
        }

        #endregion Methods

        #region Constructors

        public ExtruderCompositeVM(ExtruderCSettings extruder, SettingsDB.StoreManager.StoreManager storeManager, PrinterSettings printerSettings)
            : base(storeManager, printerSettings)
        {
            Extruder = extruder;
            RemoveExtruderCommand = new DelegateCommand(() =>
            {
                StoreManager.RemoveItemSettings<ExtruderCSettings>(Extruder);
            }, () => !Printer.IsBelmetoApproved.Total);

            DuplicateExtruderCommand = new DelegateCommand(() =>
            {
                StoreManager.CloneItemSettingsWithParent<ExtruderCSettings>(Extruder, Extruder.IsTemp, false);
            }, () => !Printer.IsBelmetoApproved.Total);
        }

        #endregion Constructors
    }
}
