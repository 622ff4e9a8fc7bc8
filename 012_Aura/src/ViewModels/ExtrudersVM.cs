/*
 * Mirrors one printer's extruders as view models. Initialize records the printer and store,
 * creates the two add commands, and subscribes to the store's plastic and composite extruder
 * collections and to the printer's property changes. It then loads the extruders already stored.
 * Store events append or remove view models from then on, and an approval change makes every add,
 * remove, duplicate and save command re-evaluate. Unsubscribe reads the fields that Initialize
 * sets, so it only works after Initialize, and it undoes those three subscriptions.
 */
using SettingsDB.Settings;
using SettingsDB.StoreManager;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Prism.Commands;

namespace Aura.ViewModels
{
    /// <summary>
    /// Keeps one view model per extruder of a single printer, plastic and composite, in step with
    /// the store's extruder collections, as SlotsVM does for slots.
    /// </summary>
    public class ExtrudersVM
    {
        private StoreManager _storeManager;

        /// <summary>
        /// Held so that Unsubscribe passes the store the very delegate instance that was
        /// subscribed, for both extruder types.
        /// </summary>
        private Action<object, NotifyCollectionChangedEventArgs> _onExtruderCollectionChanged;

        private PrinterSettings _printerSettings;
        /// <summary>
        /// Loaded plastic view models come first, then composite ones; later additions are appended
        /// at the end whatever their kind.
        /// </summary>
        public ObservableCollection<ExtruderVM> ExtrudersVMs { get; private set; }

        public DelegateCommand AddExtruderPCommand { get; private set; }
        public DelegateCommand AddExtruderCCommand { get; private set; }

        public ExtrudersVM()
        {
            // Empty until Initialize, which appends to it without clearing it first.
            ExtrudersVMs = new ObservableCollection<ExtruderVM>();
        }

        /// <summary>
        /// Pairs with Initialize.
        /// </summary>
        public void Unsubscribe()
        {
            _storeManager.UnsubscribeOnCollectionChanged<ExtruderPSettings>(_onExtruderCollectionChanged);
            _storeManager.UnsubscribeOnCollectionChanged<ExtruderCSettings>(_onExtruderCollectionChanged);
            _printerSettings.PropertyChanged -= PrinterOnPropertyChanged;
        }

        public void Initialize(PrinterSettings printer, StoreManager storeManager)
        {
            _printerSettings = printer;
            _storeManager = storeManager;

            // Like slots, extruders cannot be added to an approved printer.
            AddExtruderPCommand = new DelegateCommand
                (() => _storeManager.CreateAndAddNewExtruderP(_printerSettings), () => !_printerSettings.IsBelmetoApproved.Total);
            AddExtruderCCommand = new DelegateCommand
                (() => _storeManager.CreateAndAddNewExtruderC(_printerSettings), () => !_printerSettings.IsBelmetoApproved.Total);

            _onExtruderCollectionChanged = OnExtruderCollectionChanged;
            _storeManager.SubscribeOnCollectionChanged<ExtruderPSettings>(_onExtruderCollectionChanged);
            _storeManager.SubscribeOnCollectionChanged<ExtruderCSettings>(_onExtruderCollectionChanged);
            _printerSettings.PropertyChanged += PrinterOnPropertyChanged;

            foreach (var extruder in _storeManager.GetExtrudersPByPrinter(_printerSettings))
            {
                ExtrudersVMs.Add(new ExtruderPlasticVM(extruder, _storeManager, _printerSettings));
            }
            foreach (var extruder in _storeManager.GetExtrudersCByPrinter(_printerSettings))
            {
                ExtrudersVMs.Add(new ExtruderCompositeVM(extruder, _storeManager, _printerSettings));
            }
        }

        /// <summary>
        /// The add, remove, duplicate and save commands read the printer's approval, so they are
        /// re-queried when it changes.
        /// </summary>
        private void PrinterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes of the printer leave every command as it is.
            if (e.PropertyName != nameof(PrinterSettings.IsBelmetoApproved))
                return;
            AddExtruderPCommand.RaiseCanExecuteChanged();
            AddExtruderCCommand.RaiseCanExecuteChanged();
            foreach (var extruderVM in ExtrudersVMs)
            {
                extruderVM.RemoveExtruderCommand.RaiseCanExecuteChanged();
                extruderVM.DuplicateExtruderCommand.RaiseCanExecuteChanged();
                extruderVM.SaveItemCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The stores report extruders of every printer, so only children of this printer (same GUID
        /// and IsTemp flag) are taken. Only Add and Remove are handled.
        /// </summary>
        private void OnExtruderCollectionChanged(object o, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // An event may carry several extruders, and each is tested on its own.
                    foreach (var newItem in e.NewItems.Cast<object>())
                    {
                        // An extruder of any other printer matches neither branch, so no view
                        // model is made for it.
                        if (newItem is ExtruderPSettings extruderP && extruderP.IsChildOf(_printerSettings))
                        {
                            ExtrudersVMs.Add(new ExtruderPlasticVM(extruderP, _storeManager, _printerSettings));
                        }
                        else if (newItem is ExtruderCSettings extruderC && extruderC.IsChildOf(_printerSettings))
                        {
                            ExtrudersVMs.Add(new ExtruderCompositeVM(extruderC, _storeManager, _printerSettings));
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (var oldItem in e.OldItems.Cast<object>())
                    {
                        // A view model matches only if its type fits the removed item's type and
                        // its extruder has the same GUID, so a plastic and a composite extruder
                        // are never confused; the first match is taken.
                        var vmToRemove = ExtrudersVMs.FirstOrDefault(a =>
                            (oldItem is ExtruderPSettings extruderP && extruderP.IsChildOf(_printerSettings) && (a as ExtruderPlasticVM)?.Extruder.GUID == extruderP.GUID) ||
                            (oldItem is ExtruderCSettings extruderC && extruderC.IsChildOf(_printerSettings) && (a as ExtruderCompositeVM)?.Extruder.GUID == extruderC.GUID));
                        // When nothing matches, vmToRemove is null and Remove finds no null entry,
                        // so the list stays unchanged.
                        ExtrudersVMs.Remove(vmToRemove);
                    }
                    break;
            }
        }
    }
}
