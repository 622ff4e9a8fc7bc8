/*
 * Presents one SEM model for editing. It loads the extruders and materials the store manager
 * offers for that model, and exposes commands to clear the model's extruder or material or to ask
 * for a material edit. Initialize must run first: it wires the model's PropertyChanged and four
 * store collection subscriptions, and Unsubscribe undoes exactly those. Any change to a model
 * property reloads both lists, while a store change reloads only the list of the affected kind.
 * The material commands are gated by the license edition and the material's type, so their
 * availability is re-queried whenever the model's Material changes.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Text;
using Prism.Commands;
using Aura.Extensions;

namespace Aura.ViewModels
{
    public class SEMVM : INotifyPropertyChanged
    {
        private SettingsDB.StoreManager.StoreManager _storeManager;
        private LM.LicenseManager _licenseManager;
        private IEnumerable<SettingsDB.Settings.IExtruder> _allExtruders;
        private IEnumerable<SettingsDB.Settings.IMaterial> _allMaterials;

        /// <summary>
        /// Handlers are kept in fields so Unsubscribe hands the store manager the same delegate
        /// instances that Initialize subscribed.
        /// </summary>
        private Action<object, NotifyCollectionChangedEventArgs> _onMaterialStoreCollectionChanged;
        private Action<object, NotifyCollectionChangedEventArgs> _onExtruderStoreCollectionChanged;

        public SettingsDB.Models.ISEMModel Model { get; private set; }

        /// <summary>
        /// Localized prefix followed by the slot's SlotIndex.Total; this class raises no
        /// PropertyChanged for it.
        /// </summary>
        public string SlotHeaderString
        {
            get
            {
                return GUILib.Localization.LocalizationProvider.Instance
                    .GetString("Printer", "SlotForConcat") + Model.Slot.SlotIndex.Total;
            }
        }

        public IEnumerable<SettingsDB.Settings.IExtruder> AllExtruders
        {
            get { return _allExtruders; }
            private set { _allExtruders = value; OnPropertyChanged(); }
        }

        public IEnumerable<SettingsDB.Settings.IMaterial> AllMaterials
        {
            get { return _allMaterials; }
            private set { _allMaterials = value; OnPropertyChanged(); }
        }

        public DelegateCommand RemoveExtruderCommand { get; private set; }
        public DelegateCommand EditMaterialCommand { get; private set; }
        public DelegateCommand RemoveMaterialCommand { get; private set; }

        public event EventHandler<SettingsDB.Settings.IMaterial> EditMaterialRaised;

        /// <summary>
        /// Precondition for every other member: the model, the store manager, the license manager
        /// and the commands stay null until this runs, so calling Unsubscribe before it would
        /// throw.
        /// </summary>
        public void Initialize(SettingsDB.StoreManager.StoreManager storeManager, SettingsDB.Models.ISEMModel semModel,
            LM.LicenseManager licenseManager)
        {
            _licenseManager = licenseManager;
            _storeManager = storeManager;
            Model = semModel;

            _onMaterialStoreCollectionChanged = OnMaterialStoreCollectionChanged;
            _onExtruderStoreCollectionChanged = OnExtruderStoreCollectionChanged;

            // Subscribed before the commands exist; OnSEMUpdated uses ?. on the commands, so a
            // change raised in between does not throw.
            Model.PropertyChanged += OnSEMUpdated;

            AllExtruders = _storeManager.GetAllExtrudersForSEM(Model);
            AllMaterials = _storeManager.GetAllMaterialForSEM(Model);

            RemoveExtruderCommand = new DelegateCommand(RemoveExtruderExecuteMethod, RemoveExtruderCanExecute);

            // Edit and remove share one predicate, so they always become available or unavailable
            // together.
            EditMaterialCommand = new DelegateCommand(EditMaterialExecuteMethod, RemoveEditMaterialCanExecute);
            RemoveMaterialCommand = new DelegateCommand(RemoveMaterialExecuteMethod, RemoveEditMaterialCanExecute);

            // Plastic and composite settings both feed the material list, and both extruder
            // settings kinds feed the extruder list, so each list handler is registered twice.
            _storeManager.SubscribeOnCollectionChanged<SettingsDB.Settings.PlasticSettings>(_onMaterialStoreCollectionChanged);
            _storeManager.SubscribeOnCollectionChanged<SettingsDB.Settings.CompositeSettings>(_onMaterialStoreCollectionChanged);
            _storeManager.SubscribeOnCollectionChanged<SettingsDB.Settings.ExtruderPSettings>(_onExtruderStoreCollectionChanged);
            _storeManager.SubscribeOnCollectionChanged<SettingsDB.Settings.ExtruderCSettings>(_onExtruderStoreCollectionChanged);
        }

        private void OnMaterialStoreCollectionChanged(object arg1, NotifyCollectionChangedEventArgs arg2)
        {
            // Only additions and removals reload the list; Replace, Move and Reset actions are
            // ignored.
            if (arg2.Action == NotifyCollectionChangedAction.Add ||
                arg2.Action == NotifyCollectionChangedAction.Remove)
            {
                AllMaterials = _storeManager.GetAllMaterialForSEM(Model);
            }
        }

        private void OnExtruderStoreCollectionChanged(object arg1, NotifyCollectionChangedEventArgs arg2)
        {
            if (arg2.Action == NotifyCollectionChangedAction.Add ||
                arg2.Action == NotifyCollectionChangedAction.Remove)
            {
                AllExtruders = _storeManager.GetAllExtrudersForSEM(Model);
            }
        }

        /// <summary>
        /// Clearing the extruder relies on the model raising PropertyChanged for Extruder, which
        /// reaches OnSEMUpdated; that reloads the lists and refreshes this command's CanExecute.
        /// </summary>
        private void RemoveExtruderExecuteMethod()
        {
            Model.Extruder = null;
        }
        private bool RemoveExtruderCanExecute()
        {
            return Model.Extruder != null;
        }

        /// <summary>
        /// The view model does no editing itself; it hands the current material to
        /// EditMaterialRaised subscribers.
        /// </summary>
        private void EditMaterialExecuteMethod()
        {
            EditMaterialRaised?.Invoke(this, Model.Material);
        }
        /// <summary>
        /// A CompositeSettings material needs the Dalretec flag. Any other material needs Belmeto
        /// or Dalretec. A null material never passes, because "is" is false for null.
        /// </summary>
        private bool RemoveEditMaterialCanExecute()
        {
            // Checked first, so a composite material is refused without the OPEN flag even when
            // EXT is set.
            if (Model.Material is SettingsDB.Settings.CompositeSettings && !_licenseManager.Edition.HasFlag(LM.Enums.Edition.OPEN))
                return false;

            // Example: an edition with only EXT allows a plastic material, but a composite fails
            // the check above. An edition with OPEN allows both kinds. A null material is refused
            // whatever the edition.
            return Model.Material != null && (_licenseManager.Edition.HasFlag(LM.Enums.Edition.EXT)
                || (_licenseManager.Edition.HasFlag(LM.Enums.Edition.OPEN)));
        }

        private void RemoveMaterialExecuteMethod()
        {
            Model.Material = null;
        }
        /// <summary>
        /// Any property change reloads both lists, since the store's choices depend on the model;
        /// only Extruder or Material changes re-query the commands tied to them.
        /// </summary>
        private void OnSEMUpdated(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            AllExtruders = _storeManager.GetAllExtrudersForSEM(Model);
            AllMaterials = _storeManager.GetAllMaterialForSEM(Model);

            if (e.PropertyName == nameof(SettingsDB.Models.ISEMModel.Extruder))
            {
                RemoveExtruderCommand?.RaiseCanExecuteChanged();
            }

            if(e.PropertyName == nameof(SettingsDB.Models.ISEMModel.Material))
            {
                EditMaterialCommand?.RaiseCanExecuteChanged();
                RemoveMaterialCommand?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Undoes the five subscriptions made in Initialize; without it, the model and the store
        /// manager keep this view model reachable and keep invoking its handlers.
        /// </summary>
        public void Unsubscribe()
        {
            Model.PropertyChanged -= OnSEMUpdated;

            _storeManager.UnsubscribeOnCollectionChanged<SettingsDB.Settings.PlasticSettings>(_onMaterialStoreCollectionChanged);
            _storeManager.UnsubscribeOnCollectionChanged<SettingsDB.Settings.CompositeSettings>(_onMaterialStoreCollectionChanged);
            _storeManager.UnsubscribeOnCollectionChanged<SettingsDB.Settings.ExtruderPSettings>(_onExtruderStoreCollectionChanged);
            _storeManager.UnsubscribeOnCollectionChanged<SettingsDB.Settings.ExtruderCSettings>(_onExtruderStoreCollectionChanged);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName]string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
    }
}
