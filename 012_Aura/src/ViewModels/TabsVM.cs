/*
 * Keeps the list of main-window tabs and which one is shown. A tab's view is built when the tab is
 * selected and disposed when another tab is chosen. SelectViewModelCommand maps an enum value to
 * the first tab whose view model has the matching type. The settings tabs are reachable only when
 * the license edition has the EXT or OPEN flag. Every switch goes through the SelectedTabItem
 * setter, so the old tab is unloaded before the new one loads.
 */
using Aura.CORE;
using Aura.ViewModels.SessionVM;
using Aura.Views;
using LM;
using LicenseManager = LM.LicenseManager;
using LM.Enums;
using Prism.Commands;
using SettingsDB.Settings;
using SettingsDB.StoreManager;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using System.Windows.Threading;
using GUILib.Localization;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Aura.ViewModels.WelcomeWindowVMs;
using Aura.Managers;

namespace Aura.ViewModels
{
    public class TabsVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Tab kinds that SelectViewModelCommand can be asked to show; the command takes a nullable
        /// value, and null matches no branch.
        /// </summary>
        public enum ViewModels
        {
            SUPPORT,
            PLASTICS,
            COMPOSITES,
            PRINTERS,
            PROFILES,
            MODELS,
            SLICING
        }

        private TabItem _selectedItem;
        private readonly LicenseManager _licenseManager;

        public ObservableCollection<TabItem> Tabs { get; set; }

        public DelegateCommand<ViewModels?> SelectViewModelCommand { get; private set; }

        public Edition Edition => _licenseManager.Edition;

        /// <summary>
        /// Setter order: the old tab's models view model gets OnUnload and its view is disposed,
        /// then the new tab is stored. A report view model then gets OnLoad and a fresh view is
        /// built before the change is announced. Assigning the tab that is already selected
        /// disposes and rebuilds its view, and assigning null only unloads the old tab.
        /// </summary>
        public TabItem SelectedTabItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem?.VM is ModelsCollectionVM)
                    (_selectedItem.VM as ModelsCollectionVM).OnUnload();
                _selectedItem?.UnloadView();
                _selectedItem = value;
                if (_selectedItem?.VM is SendReportVM)
                    (_selectedItem.VM as SendReportVM).OnLoad();
                _selectedItem?.LoadView();
                OnPropertyChanged(nameof(SelectedTabItem));
            }
        }

        /// <summary>
        /// Each branch searches Tabs by view model type, not by TabItem.ViewModel, and if no tab
        /// matches, the current tab is unloaded and nothing is shown. A settings kind without EXT
        /// or OPEN in the edition falls through every branch and leaves the selection unchanged, as
        /// does a null argument. Example: with an edition holding only NEAT, PRINTERS does nothing
        /// while SLICING still switches.
        /// </summary>
        private void SelectViewModelExecute(ViewModels? model)
        {
            if (model == ViewModels.SUPPORT)
                SelectedTabItem = Tabs.FirstOrDefault(a => a?.VM is SendReportVM);
            else if (model == ViewModels.PLASTICS && (Edition.HasFlag(Edition.EXT) || Edition.HasFlag(Edition.OPEN)))
                SelectedTabItem = Tabs.FirstOrDefault(a => a?.VM is SettingsCollectionPlasticVM);
            else if (model == ViewModels.COMPOSITES && (Edition.HasFlag(Edition.EXT) || Edition.HasFlag(Edition.OPEN)))
                SelectedTabItem = Tabs.FirstOrDefault(a => a?.VM is SettingsCollectionCompositeVM);
            else if (model == ViewModels.PRINTERS && (Edition.HasFlag(Edition.EXT) || Edition.HasFlag(Edition.OPEN)))
                SelectedTabItem = Tabs.FirstOrDefault(a => a?.VM is SettingsCollectionPrinterVM);
            else if (model == ViewModels.PROFILES && (Edition.HasFlag(Edition.EXT) || Edition.HasFlag(Edition.OPEN)))
                SelectedTabItem = Tabs.FirstOrDefault(a => a?.VM is SettingsCollectionProfileVM);
            else if (model == ViewModels.MODELS)
                SelectedTabItem = Tabs.FirstOrDefault(a => a?.VM is ModelsCollectionVM);
            else if (model == ViewModels.SLICING)
                SelectedTabItem = Tabs.FirstOrDefault(a => a?.VM is SessionVM.SessionVM);
        }

        public TabsVM(LicenseManager licenseManager)
        {
            _licenseManager = licenseManager;
            // The can-execute predicate accepts every value, so the edition gate lives inside
            // SelectViewModelExecute.
            SelectViewModelCommand = new DelegateCommand<ViewModels?>(SelectViewModelExecute, (vm) => true);
            Tabs = new ObservableCollection<TabItem>();
        }

        /// <summary>
        /// Bindings on Edition are refreshed first, then the session tab is selected, which also
        /// moves away from any settings tab that was open.
        /// </summary>
        public void EditionChanged()
        {
            OnPropertyChanged(nameof(Edition));
            SelectedTabItem = Tabs.FirstOrDefault(a => a?.VM is SessionVM.SessionVM);
        }

        public void SelectItem()
        {

        }


        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
        #endregion
    }

    /// <summary>
    /// Pairs one view model with the view built for it; the view exists only between LoadView and
    /// UnloadView.
    /// </summary>
    public class TabItem : INotifyPropertyChanged
    {
        private INotifyPropertyChanged _vm;
        private string _tabKey;

        /// <summary>
        /// Owned by the tab: UnloadView disposes it and clears the reference.
        /// </summary>
        public IDisposable View { get; set; }

        public INotifyPropertyChanged VM { get => _vm; set => _vm = value; }
        public string Name { get => _tabKey; set => _tabKey = value; }

        /// <summary>
        /// Chooses the view by the runtime type of the view model. If none of the checks match,
        /// View keeps what it held, which is null after UnloadView. The four settings collections
        /// share one view class and get IsSelected set to true, which UnloadView resets.
        /// </summary>
        public void LoadView()
        {
            if (_vm is ModelsCollectionVM models)
            {
                var modelsView = new ModelsView();
                modelsView.InitView(models);
                View = modelsView;
            }
            if (_vm is SettingsCollectionVM<PrinterSettings> vmPrinter)
            {
                var settingsView = new SettingsCollectionView();
                settingsView.InitView(vmPrinter);
                View = settingsView;
                vmPrinter.IsSelected = true;
            }
            if (_vm is SettingsCollectionVM<CompositeSettings> vmComposite)
            {
                var settingsView = new SettingsCollectionView();
                settingsView.InitView(vmComposite);
                View = settingsView;
                vmComposite.IsSelected = true;
            }
            if (_vm is SettingsCollectionVM<PlasticSettings> vmPlastic)
            {
                var settingsView = new SettingsCollectionView();
                settingsView.InitView(vmPlastic);
                View = settingsView;
                vmPlastic.IsSelected = true;
            }
            if (_vm is SettingsCollectionVM<SettingsDB.Settings.Profile.ProfileSettings> vmProfile)
            {
                var settingsView = new SettingsCollectionView();
                settingsView.InitView(vmProfile);
                View = settingsView;
                vmProfile.IsSelected = true;
            }
            if (_vm is SessionVM.SessionVM)
            {
                View = new SessionView { DataContext = _vm };
            }
            if (_vm is SendReportVM)
            {
                View = new Themes.SendReportView { DataContext = _vm };
            }

        }

        /// <summary>
        /// Resets IsSelected on the settings collections before the view is disposed; with no view
        /// loaded, only the flags are reset.
        /// </summary>
        public void UnloadView()
        {
            if (_vm is SettingsCollectionVM<PrinterSettings> vmPrinter)
                vmPrinter.IsSelected = false;
            if (_vm is SettingsCollectionVM<CompositeSettings> vmComposite)
                vmComposite.IsSelected = false;
            if (_vm is SettingsCollectionVM<PlasticSettings> vmPlastic)
                vmPlastic.IsSelected = false;
            if (_vm is SettingsCollectionVM<SettingsDB.Settings.Profile.ProfileSettings> vmProfile)
                vmProfile.IsSelected = false;
            
            View?.Dispose();
            View = null;
        }

        public TabsVM.ViewModels ViewModel { get; set; }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
        #endregion
    }
}
