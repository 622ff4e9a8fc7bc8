/*
 * Keeps an observable list of SlotVM objects in step with the slots the store manager holds for
 * one printer, and exposes commands to add a slot and to reset or save an overridden value.
 * Initialize fills the list from GetSlotsByPrinter and then follows store collection changes,
 * matching slots by parent GUID and temp flag. A change of the printer's IsBelmetoApproved
 * re-queries every command that depends on it. Undiscribe removes both subscriptions made in
 * Initialize.
 */
using Aura.CORE.Enums;
using SettingsDB.Settings;
using SettingsDB.StoreManager;
using SettingsDB.ValueGeneric;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Aura.Extensions;
using Prism.Commands;

namespace Aura.ViewModels
{
    public class SlotsVM
    {
        private StoreManager _storeManager;

        /// <summary>
        /// Held in a field so Undiscribe passes the same delegate instance that Initialize
        /// subscribed.
        /// </summary>
        protected Action<object, NotifyCollectionChangedEventArgs> _onSlotCollectionChanged;

        private PrinterSettings _printerSettings;
        public ObservableCollection<SlotVM> SlotVMs { get; private set; }

        public DelegateCommand AddSlotCommand { get; private set; }
        public DelegateCommand<IValue> ResetItemCommand { get; private set; }
        public DelegateCommand<IValue> SaveItemCommand { get; private set; }

        public SlotsVM()
        {
            SlotVMs = new ObservableCollection<SlotVM>();
        }

        public void Undiscribe()
        {
            _storeManager.UnsubscribeOnCollectionChanged<SlotSettings>(_onSlotCollectionChanged);
            _printerSettings.PropertyChanged -= PrinterOnPropertyChanged;
        }

        /// <summary>
        /// Must run before Undiscribe or any command. The commands are created before the
        /// subscriptions because PrinterOnPropertyChanged uses them without null checks.
        /// </summary>
        public void Initialize(PrinterSettings printer, StoreManager storeManager)
        {
            _printerSettings = printer;
            _storeManager = storeManager;

            // Adding slots is blocked while the printer's IsBelmetoApproved is true.
            AddSlotCommand = new DelegateCommand
                (() => _storeManager.CreateAndAddNewSlot(_printerSettings), () => !_printerSettings.IsBelmetoApproved.Total);

            // Reset is allowed for any non-null value marked as an override, independent of
            // printer approval, which is why PrinterOnPropertyChanged does not re-query it.
            ResetItemCommand = new DelegateCommand<IValue>((IValue value) =>
            {
                value.ResetToBase();
            },
            (IValue value) => value != null && value.IsOverrideValue);

            // Save adds the approval check to the reset rule: it needs a non-null override value
            // on a printer whose IsBelmetoApproved.Total is false.
            SaveItemCommand = new DelegateCommand<IValue>((IValue value) =>
            {
                value.FixChanges();
            },
            (IValue value) => !_printerSettings.IsBelmetoApproved.Total && value != null && value.IsOverrideValue);

            _onSlotCollectionChanged = OnSlotCollectionChanged;
            _storeManager.SubscribeOnCollectionChanged<SlotSettings>(_onSlotCollectionChanged);
            _printerSettings.PropertyChanged += PrinterOnPropertyChanged;

            FillSlotVMs();
        }

        /// <summary>
        /// Add, save and remove read the printer's approval, so they are re-queried when it changes.
        /// </summary>
        private void PrinterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other printer properties affect no command, so they are ignored.
            if (e.PropertyName != nameof(PrinterSettings.IsBelmetoApproved))
                return;
            AddSlotCommand.RaiseCanExecuteChanged();
            SaveItemCommand.RaiseCanExecuteChanged();
            foreach (var slotVM in SlotVMs)
                slotVM.RemoveSlotCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Appends to the existing list without clearing it; each slot gets its own SlotVM bound to
        /// the same store manager and printer.
        /// </summary>
        private void FillSlotVMs()
        {
            foreach (var slot in _storeManager.GetSlotsByPrinter(_printerSettings))
            {
                var slotVM = new SlotVM(slot, _storeManager, _printerSettings);
                SlotVMs.Add(slotVM);
            }
        }

        /// <summary>
        /// Only Add and Remove are handled; Replace, Move and Reset leave SlotVMs unchanged.
        /// </summary>
        private void OnSlotCollectionChanged(object o, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach (var newItem in e.NewItems.Cast<SlotSettings>())
                        {
                            // A slot belongs here only if its ParentGUID is this printer's GUID
                            // and its IsTemp matches the printer's, so a temp printer and a
                            // non-temp one never show each other's slots.
                            if (newItem.ParentGUID == _printerSettings.GUID && newItem.IsTemp == _printerSettings.IsTemp)
                            {
                                var slotVM = new SlotVM(newItem, _storeManager, _printerSettings);
                                SlotVMs.Add(slotVM);
                            }
                        }

                        break;
                    }

                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (var slot in e.OldItems.Cast<SlotSettings>())
                        {
                            if (slot.ParentGUID == _printerSettings.GUID && slot.IsTemp == _printerSettings.IsTemp)
                            {
                                // Matched by GUID rather than by reference; if no view model
                                // matches, FirstOrDefault gives null and Remove simply returns
                                // false.
                                var vmToRemove = SlotVMs.FirstOrDefault(a => a.Slot.GUID == slot.GUID);
                                SlotVMs.Remove(vmToRemove);
                            }
                        }

                        break;
                    }
            }
        }
    }
}
