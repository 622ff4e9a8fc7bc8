using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Aura.Managers;
using Aura.Util;
using Aura.Views;
using LM.Enums;
using Prism.Commands;
using SettingsConverter;
using SettingsDB;
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.Settings.Profile;
using SettingsDB.StoreManager;
using LicenseManager = LM.LicenseManager;

namespace Aura.ViewModels
{
    /// <summary>
    /// One settings library (printers, profiles, plastics or composites): an item view model per
    /// stored item, kept in step with the store, and the add, export-all and import commands.
    /// Subclasses give the texts, the item view models and the export file name.
    /// </summary>
    public abstract class SettingsCollectionVM<T> : ISettingsCollectionVM, IDisposable where T : BaseSettings
    {
        protected StoreManager _storeManager;
        protected ISettingsManager _settingsManager;
        protected LicenseManager _licenseManager;
        protected Action<LicenseErrorCode, string> _openErrorLicenseWindow;

        private Action<object, NotifyCollectionChangedEventArgs> _onItemsCollectionChanged;
        private object _selectedItem;
        private bool _isSelected;

        public ObservableCollection<SettingsItemVM<T>> Items { get; } = new ObservableCollection<SettingsItemVM<T>>();

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True while the library's tab is shown.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand AddItemCommand { get; private set; }
        public DelegateCommand ExportAllCommand { get; private set; }
        public DelegateCommand ImportCommand { get; private set; }

        public abstract string AddItemText { get; }
        public abstract string ImportTip { get; }
        public abstract string ExportTip { get; }

        protected abstract SettingsItemVM<T> CreateItemVM(T model);

        protected abstract string GetFileNameForExport(ObservableCollection<SettingsItemVM<T>> items);

        /// <summary>
        /// Called for every property change of every item.
        /// </summary>
        protected virtual void VmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public void Initialize(StoreManager storeManager, ISettingsManager settingsManager, LicenseManager licenseManager,
            Action<LicenseErrorCode, string> openErrorLicenseWindow)
        {
            _storeManager = storeManager;
            _settingsManager = settingsManager;
            _licenseManager = licenseManager;
            _openErrorLicenseWindow = openErrorLicenseWindow;

            AddItemCommand = new DelegateCommand(() => _storeManager.CreateAndAddNewItem<T>(), () => true);
            ExportAllCommand = new DelegateCommand(ExportAll, () => true);
            ImportCommand = new DelegateCommand(Import, () => true);

            foreach (var item in _storeManager.GetItemSettings<T>().Select(CreateItemVM).OrderBy(a => a))
            {
                AddItemVM(item);
            }

            _onItemsCollectionChanged = OnItemsCollectionChanged;
            _storeManager.SubscribeOnCollectionChanged<T>(_onItemsCollectionChanged);
        }

        private void AddItemVM(SettingsItemVM<T> vm)
        {
            vm.PropertyChanged += VmOnPropertyChanged;
            Items.Add(vm);
        }

        /// <summary>
        /// Only Add and Remove are handled; a new item becomes the selected one.
        /// </summary>
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var model in e.NewItems.Cast<T>())
                    {
                        var vm = CreateItemVM(model);
                        AddItemVM(vm);
                        SelectedItem = vm;
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (var model in e.OldItems.Cast<T>())
                    {
                        var vm = Items.FirstOrDefault(a => ReferenceEquals(a.Model, model));
                        if (vm == null)
                        {
                            continue;
                        }

                        vm.PropertyChanged -= VmOnPropertyChanged;
                        Items.Remove(vm);
                        vm.Dispose();
                    }
                    break;
            }
        }

        private void ExportAll()
        {
            var (succ, path) = DialogHelper.SaveFileDialog(_settingsManager.ExportDirectory, _settingsManager.GetExportFilter<T>(), GetFileNameForExport(Items));
            if (succ != true)
            {
                return;
            }

            _settingsManager.ExportDirectory = Path.GetDirectoryName(path);
            _storeManager.ExportAllItemSettings<T>(path);
        }

        /// <summary>
        /// Items of the chosen file that clash with stored ones are resolved by the user in the
        /// conflict dialog; the rest are added as they are. A file that is not a settings database
        /// is an older settings file, which the converter reads. A file that neither can read is
        /// refused with the error's message.
        /// </summary>
        private void Import()
        {
            var (succ, paths) = DialogHelper.OpenFileDialog(_settingsManager.ExportDirectory, _settingsManager.GetImportFilter<T>(), false);
            if (succ != true || paths.Length == 0)
            {
                return;
            }

            var path = paths[0];
            _settingsManager.ExportDirectory = Path.GetDirectoryName(path);

            try
            {
                var fromDb = string.Equals(Path.GetExtension(path), Global.FileSettingsExtension, StringComparison.OrdinalIgnoreCase);
                var list = fromDb ? null : ImportMemento.ImportItemSettingsFromJson(path);
                var (items, conflicts) = fromDb ? _storeManager.ImportSettingsFromDb<T>(path) : _storeManager.ImportItemSettingsFromJson<T>(list);
                var resolved = new Dictionary<T, ConflictMode>();
                if (conflicts.Count > 0)
                {
                    var dialog = new ConflictDialogNew(conflicts, ImportConflictModes()) { Owner = Application.Current?.MainWindow };
                    if (dialog.ShowDialog() != true)
                    {
                        return;
                    }

                    resolved = dialog.GetConflicts<T>();
                }

                if (fromDb)
                {
                    _storeManager.ProcessConflictAndClearsFromDB(resolved, items, path);
                }
                else
                {
                    _storeManager.ProcessConflictAndClearsFromJSON(list, resolved, items);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// The modes the store acts on when importing: it fills stored plastics and composites
        /// from the file, and stored printers and profiles too, or keeps the file's as a copy.
        /// </summary>
        private static ConflictMode[] ImportConflictModes()
        {
            return typeof(T) == typeof(PrinterSettings) || typeof(T) == typeof(ProfileSettings)
                ? new[] { ConflictMode.FILL_OLD_FROM_NEW, ConflictMode.SAVE_OLD_AS_COPY }
                : new[] { ConflictMode.FILL_OLD_FROM_NEW };
        }

        /// <summary>
        /// Asks the user how to resolve the items that clash with stored ones. The store fills the
        /// stored item from the temporary one, or keeps a copy: it overwrites a printer or profile
        /// and clones the temporary one, and saves a plastic or composite as a copy. Keeping a copy
        /// is offered only with the full package, as only that package may save duplicates.
        /// Nothing to resolve, or a cancelled dialog, gives an empty dictionary.
        /// </summary>
        public static Dictionary<T, ConflictMode> GetConflictsAndClears(List<T> originals, EditionPackage editionPackage)
        {
            if (originals == null || originals.Count == 0)
            {
                return new Dictionary<T, ConflictMode>();
            }

            var copyMode = typeof(T) == typeof(PrinterSettings) || typeof(T) == typeof(ProfileSettings) ? ConflictMode.OVERWRITE_OLD_CLONE_NEW : ConflictMode.SAVE_OLD_AS_COPY;
            var modes = editionPackage.HasFlag(EditionPackage.OPEN) ? new[] { ConflictMode.FILL_OLD_FROM_NEW, copyMode } : new[] { ConflictMode.FILL_OLD_FROM_NEW };
            var dialog = new ConflictDialogNew(originals, modes) { Owner = Application.Current?.MainWindow };
            if (dialog.ShowDialog() != true)
            {
                return new Dictionary<T, ConflictMode>();
            }

            return dialog.GetConflicts<T>();
        }

        public void Dispose()
        {
            if (_onItemsCollectionChanged != null)
            {
                _storeManager.UnsubscribeOnCollectionChanged<T>(_onItemsCollectionChanged);
                _onItemsCollectionChanged = null;
            }

            foreach (var vm in Items)
            {
                vm.PropertyChanged -= VmOnPropertyChanged;
                vm.Dispose();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
    }
}
