/*
 * Wraps one slot settings object for display. Any change inside the slot is forwarded as a change
 * of the Slot property, and a command removes the slot through the store manager. Removal is
 * allowed only while the printer's IsBelmetoApproved.Total is false; SlotsVM re-queries that
 * command when the flag changes.
 */
using Prism.Commands;
using SettingsDB.Settings;
using System.Text;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SettingsDB.StoreManager;

namespace Aura.ViewModels
{
    public class SlotVM : INotifyPropertyChanged
    {
        private SlotSettings _slot;
        public SlotSettings Slot
        {

            get
            {
                return _slot;
            }
            // Detaches from the old slot before attaching to the new one, so each slot has at most
            // one handler from this view model; assigning the same instance returns early and
            // raises nothing.
            set
            {
                if (_slot == value)
                    return;

                if (_slot != null)
                {
                    _slot.PropertyChanged -= SlotOnPropertyChanged;
                }

                _slot = value;

                if (_slot != null)
                {
                    _slot.PropertyChanged += SlotOnPropertyChanged;
                }

                OnPropertyChanged("Slot");
            }
        }

        public string SlotHeaderString
        {
            get
            {
                return GUILib.Localization.LocalizationProvider.Instance
                    .GetString("Printer", "SlotForConcat") + Slot.SlotIndex.Total;
            }
        }

        /// <summary>
        /// Re-raised as Slot so that bindings through Slot paths re-read after any inner change.
        /// </summary>
        private void SlotOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Slot");
        }

        public DelegateCommand RemoveSlotCommand { get; protected set; }

        /// <summary>
        /// The lambdas capture storeManager and printerSettings and read Slot when run, so removal
        /// targets whatever slot is current at that moment.
        /// </summary>
        public SlotVM(SlotSettings slot, StoreManager storeManager, PrinterSettings printerSettings)
        {
            Slot = slot;
            RemoveSlotCommand = new DelegateCommand
                (() => storeManager.RemoveItemSettings(Slot), () => !printerSettings.IsBelmetoApproved.Total);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName]string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
    }
}
