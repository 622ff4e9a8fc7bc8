/*
 * Backs the profile settings editor. It offers localized option lists for the profile's enum
 * settings, expander open states read from and written back to the settings manager, and
 * visibility flags derived from the profile model. It also keeps PMVMs, one row per plastic or
 * composite material, whose IsAvailable mirrors whether a PMSettings linking that material to this
 * profile exists in the store. Initialize must run first: it creates PMVMs, hooks the store's
 * plastic, composite and PMSettings collections and fills the rows. Afterwards, toggling a row
 * creates or removes PMSettings, and store changes update, add, remove or re-sort rows.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Aura.Managers;
using GUILib.Localization;
using LM;
using LicenseManager = LM.LicenseManager;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.StoreManager;
using Unity.Interception.Utilities;

namespace Aura.ViewModels
{
    /// <summary>
    /// Profile form of SettingsItemVM; its ordering, caption, model name and approval state come
    /// from the ProfileSettings model.
    /// </summary>
    public class SettingsItemVMProfile : SettingsItemVM<ProfileSettings>
    {
        /// <summary>
        /// Value/label pairs for the cellular plastic infill choice, built once in the constructor;
        /// list order is the order consumers enumerate.
        /// </summary>
        public IEnumerable<KeyValuePair<InfillType, string>> InfillTypesCollection { get; private set; }

        /// <summary>
        /// Support fill choices; picking TREE is what turns ShowTreeSupportSection on and
        /// HasInterfaceSupport off.
        /// </summary>
        public IEnumerable<KeyValuePair<SupportInfillType, string>> SupportInfillTypesCollection { get; private set; }

        public IEnumerable<KeyValuePair<TreeSupportStyle, string>> TreeSupportStyleCollection { get; private set; }

        public IEnumerable<KeyValuePair<InterfaceSupportInfillType, string>> InterfaceSupportInfillTypesCollection { get; private set; }

        public IEnumerable<KeyValuePair<AnisogridRibPlacement, string>> AnisogridRibPlacementCollection { get; private set; }

        public IEnumerable<KeyValuePair<FiberPrintOrder, string>> FiberPrintOrdersCollection { get; private set; }

        /// <summary>
        /// One row per material offered to this profile; a fresh collection is created on every
        /// Initialize, so consumers should read the property rather than keep an old instance.
        /// </summary>
        public ObservableCollection<PMVM> PMVMs { get; private set; }

        private bool _showTreeSupportSection;

        /// <summary>
        /// True only when support generation is on and the support fill type is TREE;
        /// ModelOnPropertyChanged keeps it in step with the model.
        /// </summary>
        public bool ShowTreeSupportSection
        {
            get => _showTreeSupportSection;
            set
            {
                if (_showTreeSupportSection == value)
                    return;

                _showTreeSupportSection = value;
                OnPropertyChanged(nameof(ShowTreeSupportSection));
            }
        }

        private bool _hasInterfaceSupport;

        /// <summary>
        /// True when support is on with any fill type other than TREE, and false whenever support
        /// is off, so it and ShowTreeSupportSection are never both true.
        /// </summary>
        public bool HasInterfaceSupport
        {
            get => _hasInterfaceSupport;
            set
            {
                if (_hasInterfaceSupport == value)
                    return;

                _hasInterfaceSupport = value;
                OnPropertyChanged(nameof(HasInterfaceSupport));
            }
        }

        private bool _notConcentricShow;

        /// <summary>
        /// False only when the cellular plastic infill type is Concentric; for example GRID or LINE
        /// give true.
        /// </summary>
        public bool NotConcentricShow
        {
            get => _notConcentricShow;
            set
            {
                if (_notConcentricShow == value)
                    return;

                _notConcentricShow = value;
                OnPropertyChanged(nameof(NotConcentricShow));
            }
        }

        /// <summary>
        /// Approval state is read straight from the model's IsBelmetoApproved value.
        /// </summary>
        protected override bool IsModelBelmetoApproved => Model.IsBelmetoApproved.Total;

        /// <summary>
        /// Uses the base comparison first and falls back to the profile name only when that returns
        /// 0; string.Compare here is culture-sensitive and orders a null name before any non-null
        /// one.
        /// </summary>
        public override int CompareTo(SettingsItemVM<ProfileSettings> other)
        {
            var stopCompare = base.CompareTo(other);
            if (stopCompare != 0)
                return stopCompare;

            return string.Compare(Model.Name.Total, other.Model.Name.Total);
        }

        /// <summary>
        /// Localized caption naming the kind of item this view model edits.
        /// </summary>
        protected override string ModelTypeCaption => LocalizationProvider.Instance.GetString("Profile", "Entity");

        protected override string ModelName => Model.Name.Total;

        #region ExpanderShow

        /// <summary>
        /// Open/closed states of the profile editor's expanders; Initialize loads them from the
        /// settings manager and each setter writes its value back.
        /// </summary>
        private bool _availableMaterialsShow;
        private bool _layerThicknessShow;
        private bool _firstLayerShow;
        private bool _externalShellShow;
        private bool _plasticPerimetersShow;
        private bool _reinforcedEntititesShow;
        private bool _reinforcedPerimetersShow;
        private bool _reinforcedInfillsShow;
        private bool _solidFiberInfillShow;
        private bool _cellularFiberInfillShow;
        private bool _solidPlasticInfillShow;
        private bool _cellularPlasticInfillShow;
        private bool _brimShow;
        private bool _skirtShow;
        private bool _overhangShow;
        private bool _supportShow;
        private bool _interfaceSupportShow;
        private bool _oozePreventionShow;
        private bool _wipeTowerShow;
        private bool _otherShow;

        /// <summary>
        /// Every expander property below follows this pattern: the equality guard skips both the
        /// SettingsManager write and the notification when nothing changed, and a real change is
        /// written to SettingsManager before OnPropertyChanged, so a listener that reads the stored
        /// setting already sees the new value.
        /// </summary>
        public bool AvailableMaterialsShow
        {
            get => _availableMaterialsShow;
            set
            {
                if (_availableMaterialsShow == value)
                    return;

                _availableMaterialsShow = value;
                SettingsManager.ProfileAvailableMaterialsShow = value;
                OnPropertyChanged(nameof(AvailableMaterialsShow));
            }
        }

        public bool LayerThicknessShow
        {
            get => _layerThicknessShow;
            set
            {
                if (_layerThicknessShow == value)
                    return;

                _layerThicknessShow = value;
                SettingsManager.ProfileLayerThicknessShow = value;
                OnPropertyChanged(nameof(LayerThicknessShow));
            }
        }

        public bool FirstLayerShow
        {
            get => _firstLayerShow;
            set
            {
                if (_firstLayerShow == value)
                    return;

                _firstLayerShow = value;
                SettingsManager.ProfileFirstLayerShow = value;
                OnPropertyChanged(nameof(FirstLayerShow));
            }
        }

        public bool ExternalShellShow
        {
            get => _externalShellShow;
            set
            {
                if (_externalShellShow == value)
                    return;

                _externalShellShow = value;
                SettingsManager.ProfileExternalShellShow = value;
                OnPropertyChanged(nameof(ExternalShellShow));
            }
        }

        public bool PlasticPerimetersShow
        {
            get => _plasticPerimetersShow;
            set
            {
                if (_plasticPerimetersShow == value)
                    return;

                _plasticPerimetersShow = value;
                SettingsManager.ProfilePlasticPerimetersShow = value;
                OnPropertyChanged(nameof(PlasticPerimetersShow));
            }
        }

        public bool ReinforcedEntititesShow
        {
            get => _reinforcedEntititesShow;
            set
            {
                if (_reinforcedEntititesShow == value)
                    return;

                _reinforcedEntititesShow = value;
                SettingsManager.ProfileReinforcedEntititesShow = value;
                OnPropertyChanged(nameof(ReinforcedEntititesShow));
            }
        }

        public bool ReinforcedPerimetersShow
        {
            get => _reinforcedPerimetersShow;
            set
            {
                if (_reinforcedPerimetersShow == value)
                    return;

                _reinforcedPerimetersShow = value;
                SettingsManager.ProfileReinforcedPerimetersShow = value;
                OnPropertyChanged(nameof(ReinforcedPerimetersShow));
            }
        }

        public bool ReinforcedInfillsShow
        {
            get => _reinforcedInfillsShow;
            set
            {
                if (_reinforcedInfillsShow == value)
                    return;

                _reinforcedInfillsShow = value;
                SettingsManager.ProfileReinforcedInfillsShow = value;
                OnPropertyChanged(nameof(ReinforcedInfillsShow));
            }
        }

        public bool SolidFiberInfillShow
        {
            get => _solidFiberInfillShow;
            set
            {
                if (_solidFiberInfillShow == value)
                    return;

                _solidFiberInfillShow = value;
                SettingsManager.ProfileSolidFiberInfillShow = value;
                OnPropertyChanged(nameof(SolidFiberInfillShow));
            }
        }

        public bool CellularFiberInfillShow
        {
            get => _cellularFiberInfillShow;
            set
            {
                if (_cellularFiberInfillShow == value)
                    return;

                _cellularFiberInfillShow = value;
                SettingsManager.ProfileCellularFiberInfillShow = value;
                OnPropertyChanged(nameof(CellularFiberInfillShow));
            }
        }

        public bool SolidPlasticInfillShow
        {
            get => _solidPlasticInfillShow;
            set
            {
                if (_solidPlasticInfillShow == value)
                    return;

                _solidPlasticInfillShow = value;
                SettingsManager.ProfileSolidPlasticInfillShow = value;
                OnPropertyChanged(nameof(SolidPlasticInfillShow));
            }
        }

        public bool CellularPlasticInfillShow
        {
            get => _cellularPlasticInfillShow;
            set
            {
                if (_cellularPlasticInfillShow == value)
                    return;

                _cellularPlasticInfillShow = value;
                SettingsManager.ProfileCellularPlasticInfillShow = value;
                OnPropertyChanged(nameof(CellularPlasticInfillShow));
            }
        }

        public bool BrimShow
        {
            get => _brimShow;
            set
            {
                if (_brimShow == value)
                    return;

                _brimShow = value;
                SettingsManager.ProfileBrimShow = value;
                OnPropertyChanged(nameof(BrimShow));
            }
        }

        public bool SkirtShow
        {
            get => _skirtShow;
            set
            {
                if (_skirtShow == value)
                    return;

                _skirtShow = value;
                SettingsManager.ProfileSkirtShow = value;
                OnPropertyChanged(nameof(SkirtShow));
            }
        }

        /// <summary>
        /// Stored under ProfileOverhangsShow, the one expander whose settings property name differs
        /// from its own.
        /// </summary>
        public bool OverhangShow
        {
            get => _overhangShow;
            set
            {
                if (_overhangShow == value)
                    return;

                _overhangShow = value;
                SettingsManager.ProfileOverhangsShow = value;
                OnPropertyChanged(nameof(OverhangShow));
            }
        }

        public bool SupportShow
        {
            get => _supportShow;
            set
            {
                if (_supportShow == value)
                    return;

                _supportShow = value;
                SettingsManager.ProfileSupportShow = value;
                OnPropertyChanged(nameof(SupportShow));
            }
        }

        public bool InterfaceSupportShow
        {
            get => _interfaceSupportShow;
            set
            {
                if (_interfaceSupportShow == value)
                    return;

                _interfaceSupportShow = value;
                SettingsManager.ProfileInterfaceSupportShow = value;
                OnPropertyChanged(nameof(InterfaceSupportShow));
            }
        }

        public bool OozePreventionShow
        {
            get => _oozePreventionShow;
            set
            {
                if (_oozePreventionShow == value)
                    return;

                _oozePreventionShow = value;
                SettingsManager.ProfileOozePreventionShow = value;
                OnPropertyChanged(nameof(OozePreventionShow));
            }
        }

        public bool WipeTowerShow
        {
            get => _wipeTowerShow;
            set
            {
                if (_wipeTowerShow == value)
                    return;

                _wipeTowerShow = value;
                SettingsManager.ProfileWipeTowerShow = value;
                OnPropertyChanged(nameof(WipeTowerShow));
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
                SettingsManager.ProfileOtherShow = value;
                OnPropertyChanged(nameof(OtherShow));
            }
        }

        #endregion
        /// <summary>
        /// Fills the option lists once per instance; each label is fetched from
        /// LocalizationProvider here and stored, so later lookups do not happen again.
        /// </summary>
        public SettingsItemVMProfile()
        {

            InfillTypesCollection = new List<KeyValuePair<InfillType, string>>
            {
                new KeyValuePair<InfillType, string>(InfillType.LINE,     LocalizationProvider.Instance.GetString("InfillPlasticCellular","TypeLine")),
                new KeyValuePair<InfillType, string>(InfillType.GRID,       LocalizationProvider.Instance.GetString("InfillPlasticCellular","TypeGrid")),
                new KeyValuePair<InfillType, string>(InfillType.TRIANGLES, LocalizationProvider.Instance.GetString("InfillPlasticCellular","TypeTriangles")),
                new KeyValuePair<InfillType, string>(InfillType.ZIGZAG,     LocalizationProvider.Instance.GetString("InfillPlasticCellular","TypeZigZag")),
                new KeyValuePair<InfillType, string>(InfillType.Concentric, LocalizationProvider.Instance.GetString("InfillPlasticCellular","TypeConcentric")),
            };


            SupportInfillTypesCollection = new List<KeyValuePair<SupportInfillType, string>>
            {
                new KeyValuePair<SupportInfillType, string>(SupportInfillType.GRID, LocalizationProvider.Instance.GetString("Support", "InfillTypeGrid")),
                new KeyValuePair<SupportInfillType, string>(SupportInfillType.LINEAR, LocalizationProvider.Instance.GetString("Support", "InfillTypeLine")),
                new KeyValuePair<SupportInfillType, string>(SupportInfillType.TREE, LocalizationProvider.Instance.GetString("Support", "InfillTypeTree")),
            };

            TreeSupportStyleCollection = new List<KeyValuePair<TreeSupportStyle, string>>
            {
                new KeyValuePair<TreeSupportStyle, string>(TreeSupportStyle.Slim, LocalizationProvider.Instance.GetString("Support", "TreeSupportStyleSlim")),
                new KeyValuePair<TreeSupportStyle, string>(TreeSupportStyle.Strong, LocalizationProvider.Instance.GetString("Support", "TreeSupportStyleStrong")),
                new KeyValuePair<TreeSupportStyle, string>(TreeSupportStyle.Hybrid, LocalizationProvider.Instance.GetString("Support", "TreeSupportStyleHybrid"))
            };


            // Only ZIGZAG is offered for interface support, reusing the cellular infill ZigZag
            // label.
            InterfaceSupportInfillTypesCollection = new List<KeyValuePair<InterfaceSupportInfillType, string>>
            {
                new KeyValuePair<InterfaceSupportInfillType, string>(InterfaceSupportInfillType.ZIGZAG, LocalizationProvider.Instance.GetString("InfillPlasticCellular", "TypeZigZag")),
            };

            AnisogridRibPlacementCollection = new List<KeyValuePair<AnisogridRibPlacement, string>>
            {
                new KeyValuePair<AnisogridRibPlacement, string>(AnisogridRibPlacement.NEAR_APEX,LocalizationProvider.Instance.GetString("ErroInfillFiberrs","RibPlacementTypeNearApex")),
                new KeyValuePair<AnisogridRibPlacement, string>(AnisogridRibPlacement.MIDDLE  ,LocalizationProvider.Instance.GetString("InfillFiber","RibPlacementTypeMiddle"))
            };

            FiberPrintOrdersCollection = new List<KeyValuePair<FiberPrintOrder, string>>
            {
                new KeyValuePair<FiberPrintOrder, string>(FiberPrintOrder.FiberFirst,LocalizationProvider.Instance.GetString("FiberPrinting","FiberPrintOrderFirst")),
                new KeyValuePair<FiberPrintOrder, string>(FiberPrintOrder.FiberLast,LocalizationProvider.Instance.GetString("FiberPrinting","FiberPrintOrderLast")),
                new KeyValuePair<FiberPrintOrder, string>(FiberPrintOrder.FiberBeforeInset0,LocalizationProvider.Instance.GetString("FiberPrinting","FiberPrintOrderBeforeInset0"))
            };
        }

        /// <summary>
        /// Hooks IsAvailableChanged on rows added to PMVMs and unhooks it on removed rows. Other
        /// actions, such as the Move notifications raised by SortPMVMs, are ignored, so sorting
        /// leaves every subscription in place.
        /// </summary>
        private void PMVMsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
                foreach (var pmItem in e.NewItems.Cast<PMVM>())
                    pmItem.IsAvailableChanged += PMVMOnPropertyChanged;
            else if (e.Action == NotifyCollectionChangedAction.Remove)
                foreach (var pmItem in e.OldItems.Cast<PMVM>())    
                    pmItem.IsAvailableChanged -= PMVMOnPropertyChanged;
        }

        /// <summary>
        /// Reorders PMVMs in place to PMVM's default sort order by moving items instead of clearing
        /// and re-adding, so only Move notifications fire. Example: [C, A, B] sorts to [A, B, C];
        /// i=0 moves A from index 1 to 0 giving [A, C, B], i=1 moves B from 2 to 1 giving [A, B,
        /// C], and i=2 leaves C where it is.
        /// </summary>
        private void SortPMVMs()
        {
            // ObservableCollection has no Sort method, so a list copy is sorted and only supplies
            // the target order.
            var pmItems = new List<PMVM>(PMVMs);
            pmItems.Sort();
            for (int i = 0; i < pmItems.Count; i++)
            {
                PMVMs.Move(PMVMs.IndexOf(pmItems[i]), i);
            }
        }

        
        /// <summary>
        /// Reacts to a row's availability toggle, where e is the new value. A PMSettings is created
        /// only when none exists and removed only when one does, so a call made when the store
        /// already matches the row changes nothing.
        /// </summary>
        private void PMVMOnPropertyChanged(object sender, bool e)
        {
            // The cast throws for any sender that is not a row.
            var pmVm = (PMVM) sender;
            var pmModel = StoreManager.GetPMSettings(Model, pmVm.Material);

            if (e && pmModel == null)
                StoreManager.CreateAndAddNewPM(Model, pmVm.Material);
            if (!e && pmModel != null)
                StoreManager.RemoveItemSettings(pmModel);            
        }

        /// <summary>
        /// Mirrors plastic and composite store changes into PMVMs. On Add, an existing row with the
        /// same GUID gets the new material and a re-read IsAvailable; otherwise a new row is added.
        /// The list is re-sorted once after the whole batch, even if nothing was added.
        /// </summary>
        private void MaterialStoreOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var newMaterial in e.NewItems.Cast<IMaterial>())
                {
                    // Composites are ignored while fiber generation is off, so no row is created
                    // or updated for them.
                    if (newMaterial is CompositeSettings && !Model.AllowGenerateFiber.Total)
                        continue;
     
                    var pmModel = StoreManager.GetPMSettings(Model, newMaterial);

                    // Matched by GUID rather than by reference, since a temp or reloaded copy is a
                    // different object with the same GUID; SingleOrDefault throws if two rows
                    // share a GUID, so rows must stay unique per GUID.
                    var oldPMVM = PMVMs.SingleOrDefault(a => a.Material.GUID == newMaterial.GUID);
                    // A row whose current material is temp keeps it, so a newly added material of
                    // the same GUID does not replace that copy.
                    if (oldPMVM != null && oldPMVM.Material.IsTemp)
                        continue;
                    
                    if (oldPMVM != null)
                    {
                        oldPMVM.SetMaterial(newMaterial);
                        oldPMVM.IsAvailable = pmModel != null;                        
                    } else
                    {
                        var pmVM = new PMVM(pmModel != null, newMaterial);
                        PMVMs.Add(pmVM);
                    }
                }
                SortPMVMs();
            }

            // On Remove, rows are matched by reference, so only the row showing that exact object
            // reacts. Removing a non-temp material drops its row. Removing a temp copy falls back
            // to the material of the same GUID found with false passed, keeping the row with
            // availability re-read, and drops the row only when no such material exists.
            if(e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var removedMaterial in e.OldItems.Cast<IMaterial>())
                {
                    var oldPMVM = PMVMs.SingleOrDefault(a => a.Material == removedMaterial);
                    if (oldPMVM != null)
                    {
                        if (removedMaterial.IsTemp)
                        {
                            // isTemp false: availability is re-read from this profile's non-temp
                            // PMSettings for that material.
                            var pmModel = StoreManager.GetPMSettings(Model, removedMaterial, false);
                            var newMaterial = StoreManager.GetMaterial(removedMaterial.GUID, false);
                            if (newMaterial == null)
                                PMVMs.Remove(oldPMVM);
                            else
                            {
                                oldPMVM.SetMaterial(newMaterial);
                                oldPMVM.IsAvailable = pmModel != null;
                            }
                        }
                        else
                        {
                            PMVMs.Remove(oldPMVM);
                        }
                    }
                }
                SortPMVMs();
            }
        }

        /// <summary>
        /// Keeps row availability in step with PMSettings added to or removed from the store.
        /// Entries for which IsContainerFor(Model) is false belong to other profiles and are
        /// skipped. The row is found by the material GUID stored on the PMSettings; add sets it
        /// available, remove sets it unavailable, and a PMSettings with no matching row changes
        /// nothing.
        /// </summary>
        private void PMStoreCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var newPM in e.NewItems.Cast<PMSettings>())
                {
                    if (!newPM.IsContainerFor(Model))
                        continue;

                    var pmVM = PMVMs.SingleOrDefault(a => a.Material.GUID == newPM.GetMaterialGuid()); 
                    {
                        if (pmVM != null)
                        {
                            pmVM.IsAvailable = true;
                        }
                        ;
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var newPM in e.OldItems.Cast<PMSettings>())
                {
                    if (!newPM.IsContainerFor(Model))
                        continue;

                    var pmVM = PMVMs.SingleOrDefault(a => a.Material.GUID == newPM.GetMaterialGuid());

                    if (pmVM != null)
                    {
                        pmVM.IsAvailable = false;
                    }
                    ;
                }
            }
        }

        /// <summary>
        /// Builds the first rows from the store, letting temp materials replace their non-temp
        /// twins of the same GUID. Example: non-temp [A, B] and temp [A'] with A's GUID gives [B]
        /// after removal and [B, A'] after AddRange, before sorting. A temp material with no twin
        /// makes Remove(null) return false and is simply appended.
        /// </summary>
        private void InitFromStores()
        {
            var allMaterials = StoreManager.GetItemSettings<PlasticSettings>()
                .Where(a => !a.IsTemp)
                .Cast<IMaterial>()
                .Concat(StoreManager.GetItemSettings<CompositeSettings>()
                    .Where(a => !a.IsTemp))
                .ToList();

            var tempMaterials = StoreManager.GetItemSettings<PlasticSettings>()
                .Where(a => a.IsTemp)
                .Cast<IMaterial>()
                .Concat(StoreManager.GetItemSettings<CompositeSettings>()
                    .Where(a => a.IsTemp))
                .ToList();

            foreach (var material in tempMaterials)
            {
                var oldMaterial = allMaterials.FirstOrDefault(a => a.GUID == material.GUID);
                allMaterials.Remove(oldMaterial);
            }
            allMaterials.AddRange(tempMaterials);

            // Composites are left out while the profile does not allow fiber;
            // ModelOnPropertyChanged adds them if that setting is switched on later.
            foreach (var material in allMaterials)
            {
                if (material is CompositeSettings && !Model.AllowGenerateFiber.Total)
                    continue;

                // The temp PMSettings is tried first and the saved one second, so a row starts
                // available if either exists.
                var pm = StoreManager.GetPMSettings(Model, material, isTemp: true) ??
                         StoreManager.GetPMSettings(Model, material, isTemp: false);

                var pmVM = new PMVM(pm != null, material);
                PMVMs.Add(pmVM);
            }

            // Rows are added in store order above and sorted once here.
            SortPMVMs();
        }

        /// <summary>
        /// Runs base.Initialize first; it is handed the item and store manager that the steps below
        /// read as Model and StoreManager.
        /// </summary>
        public override void Initialize(ProfileSettings item, StoreManager storeManager,
            ISettingsManager settingsManager, LicenseManager licenseManager,
            System.Action<LicenseErrorCode, string> openErrorLicenseWindow)
        {
            base.Initialize(item, storeManager, settingsManager, licenseManager, openErrorLicenseWindow);

            // On re-initialization the previous collection is detached so it no longer calls into
            // this view model.
            if (PMVMs != null)
                PMVMs.CollectionChanged -= PMVMsOnCollectionChanged;

            // The handler is attached before InitFromStores, so every row that method adds gets
            // IsAvailableChanged hooked through its Add notification.
            PMVMs = new ObservableCollection<PMVM>();
            PMVMs.CollectionChanged += PMVMsOnCollectionChanged;

            StoreManager.GetItemSettings<PlasticSettings>().CollectionChanged += MaterialStoreOnCollectionChanged;
            StoreManager.GetItemSettings<CompositeSettings>().CollectionChanged += MaterialStoreOnCollectionChanged;
            StoreManager.GetItemSettings<PMSettings>().CollectionChanged += PMStoreCollectionChanged;
            InitFromStores();

            // Fields are set directly instead of through the setters, so loading neither writes
            // the values back to the settings manager nor raises change notifications.
            _availableMaterialsShow = settingsManager.ProfileAvailableMaterialsShow;
            _layerThicknessShow = settingsManager.ProfileLayerThicknessShow;
            _firstLayerShow = settingsManager.ProfileFirstLayerShow;
            _externalShellShow = settingsManager.ProfileExternalShellShow;
            _plasticPerimetersShow = settingsManager.ProfilePlasticPerimetersShow;
            _reinforcedEntititesShow = settingsManager.ProfileReinforcedEntititesShow;
            _reinforcedPerimetersShow = settingsManager.ProfileReinforcedPerimetersShow;
            _reinforcedInfillsShow = settingsManager.ProfileReinforcedInfillsShow;
            _solidFiberInfillShow = settingsManager.ProfileSolidFiberInfillShow;
            _cellularFiberInfillShow = settingsManager.ProfileCellularFiberInfillShow;
            _solidPlasticInfillShow = settingsManager.ProfileSolidPlasticInfillShow;
            _cellularPlasticInfillShow = settingsManager.ProfileCellularPlasticInfillShow;
            _brimShow = settingsManager.ProfileBrimShow;
            _skirtShow = settingsManager.ProfileSkirtShow;
            _overhangShow = settingsManager.ProfileOverhangsShow;
            _supportShow = settingsManager.ProfileSupportShow;
            _interfaceSupportShow = settingsManager.ProfileInterfaceSupportShow;
            _oozePreventionShow = settingsManager.ProfileOozePreventionShow;
            _wipeTowerShow = settingsManager.ProfileWipeTowerShow;
            _otherShow = settingsManager.ProfileOtherShow;

            // Derived flags start from the current model, using the same expressions
            // ModelOnPropertyChanged applies later.
            _notConcentricShow = Model.InfillPCellularFillType.Total != InfillType.Concentric;
            _showTreeSupportSection = Model.GenerateSupport.Total && Model.SupportFillType.Total == SupportInfillType.TREE;
            _hasInterfaceSupport = Model.GenerateSupport.Total && Model.SupportFillType.Total != SupportInfillType.TREE;

        }

        /// <summary>
        /// Recomputes derived state after the base handling. A change to GenerateSupport or
        /// SupportFillType refreshes both support flags together: GenerateSupport on with GRID
        /// gives ShowTreeSupportSection false and HasInterfaceSupport true, with TREE the reverse,
        /// and support off makes both false.
        /// </summary>
        protected override void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ModelOnPropertyChanged(sender, e);
            switch (e.PropertyName)
            {
                case nameof(Model.GenerateSupport):
                case nameof(Model.SupportFillType):
                    {
                        ShowTreeSupportSection = this.Model.GenerateSupport.Total && this.Model.SupportFillType.Total == SupportInfillType.TREE;
                        HasInterfaceSupport = Model.GenerateSupport.Total && Model.SupportFillType.Total != SupportInfillType.TREE;
                        break;
                    }


                case nameof(Model.InfillPCellularFillType):
                    {
                        NotConcentricShow = Model.InfillPCellularFillType.Total != InfillType.Concentric;
                        break;
                    }
                // Turning fiber on adds a row for each composite not yet listed. A non-temp
                // composite that has a temp copy with the same GUID is skipped, so the temp copy
                // is the one listed, as in InitFromStores.
                case nameof(Model.AllowGenerateFiber):
                    {
                        if (Model.AllowGenerateFiber.Total)
                        {
                            foreach (var composite in StoreManager.GetItemSettings<CompositeSettings>())
                            {
                                if (!composite.IsTemp)
                                {
                                    var tempComposite = StoreManager.GetItemSettings<CompositeSettings>()
                                        .FirstOrDefault(a => a.IsTemp && a.GUID == composite.GUID);
                                    if (tempComposite != null)
                                        continue;
                                }

                                // Matched by reference, so an object that already has a row is not
                                // added twice.
                                var pmItem = PMVMs.SingleOrDefault(a => a.Material == composite);
                                if (pmItem != null)
                                    continue;

                                // Added through PMVMs.Add, so PMVMsOnCollectionChanged hooks the
                                // new row; sorting follows once after the loop.
                                var pmMaterial = new PMVM(StoreManager.GetPMSettings(Model, composite) != null, composite);
                                PMVMs.Add(pmMaterial);
                            }

                            SortPMVMs();
                        }
                        else
                            for (var i = PMVMs.Count - 1; i >= 0; i--)
                            {
                                // Walks backwards so RemoveAt does not shift indices still to be
                                // visited; each row whose IsPlastic is false is removed and
                                // unhooked through its Remove notification.
                                if (!PMVMs[i].IsPlastic)
                                    PMVMs.RemoveAt(i);

                            }
                        
                        break;
                    }
            }
        }

        /// <summary>
        /// Fixed base name for exports, the same for every profile whatever its name.
        /// </summary>
        protected override string GetFileNameForExport() => "profile";

        /// <summary>
        /// Counterpart of Unsubscribe: attaches the store and collection handlers Initialize
        /// attaches, plus IsAvailableChanged on every row currently in PMVMs.
        /// </summary>
        public override void Subscribe()
        {
            PMVMs.CollectionChanged += PMVMsOnCollectionChanged;
            StoreManager.GetItemSettings<PlasticSettings>().CollectionChanged += MaterialStoreOnCollectionChanged;
            StoreManager.GetItemSettings<CompositeSettings>().CollectionChanged += MaterialStoreOnCollectionChanged;
            StoreManager.GetItemSettings<PMSettings>().CollectionChanged += PMStoreCollectionChanged;
            PMVMs.ForEach(a => a.IsAvailableChanged += PMVMOnPropertyChanged);
        }

        /// <summary>
        /// Detaches everything Subscribe attaches, so the store's collections and the current rows
        /// stop calling into this view model.
        /// </summary>
        public override void Unsubscribe()
        {
            PMVMs.CollectionChanged -= PMVMsOnCollectionChanged;
            StoreManager.GetItemSettings<PlasticSettings>().CollectionChanged -= MaterialStoreOnCollectionChanged;
            StoreManager.GetItemSettings<CompositeSettings>().CollectionChanged -= MaterialStoreOnCollectionChanged;
            StoreManager.GetItemSettings<PMSettings>().CollectionChanged -= PMStoreCollectionChanged;
            PMVMs.ForEach(a => a.IsAvailableChanged -= PMVMOnPropertyChanged);
        }

        /// <summary>
        /// Disposal only detaches handlers; PMVMs and its rows are left as they are.
        /// </summary>
        public override void Dispose()
        {
            Unsubscribe();
        }
    }
}
