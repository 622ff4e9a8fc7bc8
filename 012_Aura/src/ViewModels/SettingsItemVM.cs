/*
 * Presents one settings model of type T for editing, with plastic and composite variants adding
 * section-visibility flags. Initialize must run first: it stores the license, store and settings
 * managers, assigns Model, which hooks the model's PropertyChanged, and then builds the commands,
 * whose actions hand the work to StoreManager or to the value itself. When the model reports
 * IsBelmetoApproved, IsOverriden or IsTemp changing, the matching commands re-query CanExecute, so
 * their enabled state follows the model. CompareTo gives the list order: temporary items first,
 * then approved ones, and the variants break ties by name.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Aura.Engine.Util;
using Aura.Managers;
using Aura.Util;
using GUILib.Localization;
using LM;
using LicenseManager = LM.LicenseManager;
using LM.Enums;
using Prism.Commands;
using SettingsDB;
using SettingsDB.Enums;
using SettingsDB.Settings;
using SettingsDB.StoreManager;
using SettingsDB.ValueGeneric;

namespace Aura.ViewModels {
	public abstract class SettingsItemVM<T> : IComparable<SettingsItemVM<T>>, IDisposable, INotifyPropertyChanged where T : BaseSettings {
		#region Variables

		/// <summary>
		/// Set by Initialize; Edition and the edition-gated commands read it, so none of them work
		/// before that call.
		/// </summary>
		protected LicenseManager LicenseManager;
		protected StoreManager StoreManager;
		protected ISettingsManager SettingsManager;
		private T _model;

		// Needed to open the license window from the settings vm
		protected Action<LicenseErrorCode, string> OpenErrorLicenseWindow;

		#endregion Variables

		#region Properties
		
		public Edition Edition => LicenseManager.Edition;

		public IDisposable View { get; protected set; }

		public T Model {
			get => _model;
			set {
				// The old model loses the handler first, so a replaced model no longer drives this
				// view model's commands.
				if (_model != null) {
					_model.PropertyChanged -= ModelOnPropertyChanged;
				}

				_model = value;

				// The value must not be null, since the handler is attached without a check.
				_model.PropertyChanged += ModelOnPropertyChanged;

				OnPropertyChanged(nameof(Model));
			}
		}

		/// <summary>
		/// IsModelBelmetoApproved gates both save commands; ModelTypeCaption and ModelName are
		/// passed to the delete confirmation format string.
		/// </summary>
		protected abstract bool IsModelBelmetoApproved { get; }
		protected abstract string ModelTypeCaption { get; }
		protected abstract string ModelName { get; }

		#endregion Properties

		#region Events

		/// <summary>
		/// The null-conditional calls matter because Initialize assigns Model before the commands
		/// exist. Property names not listed here change no command state.
		/// </summary>
		protected virtual void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			switch (e.PropertyName) {
				case nameof(IBelmetoApproved.IsBelmetoApproved):
					RemoveItemCommand?.RaiseCanExecuteChanged();
					SaveItemCommand?.RaiseCanExecuteChanged();
					SaveValueCommand?.RaiseCanExecuteChanged();
					return;

				// IsOverriden and IsTemp are matched by literal strings, so renaming those model
				// properties silently stops these refreshes.
				case "IsOverriden":
					ResetItemCommand?.RaiseCanExecuteChanged();
					SaveItemCommand?.RaiseCanExecuteChanged();
					return;

				case "IsTemp":
					SaveToDBTempCommand?.RaiseCanExecuteChanged();
					SaveItemCommand?.RaiseCanExecuteChanged();
					SaveValueCommand?.RaiseCanExecuteChanged();
					return;

				default:
					return;
			}
		}

		#endregion Events

		#region Overrides

		/// <summary>
		/// A negative result sorts this item first. Example: a temporary item against a saved one
		/// gives -1; two saved items where only this one is approved also give -1; if either model
		/// lacks IBelmetoApproved the result is 0 and ordering falls to the override.
		/// </summary>
		public virtual int CompareTo(SettingsItemVM<T> other) {
			if (Model.IsTemp && !other.Model.IsTemp) {
				return -1;
			}

			if (!Model.IsTemp && other.Model.IsTemp) {
				return 1;
			}

			if (Model is IBelmetoApproved ia) {
				if (other.Model is IBelmetoApproved ib) {
					if (ia.IsBelmetoApproved.Total && !ib.IsBelmetoApproved.Total) {
						return -1;
					}

					if (!ia.IsBelmetoApproved.Total && ib.IsBelmetoApproved.Total) {
						return 1;
					}
				}
			}

			return 0;
		}

		#endregion Overrides

		#region Commands

		public DelegateCommand SaveToDBTempCommand { get; private set; }
		public DelegateCommand RemoveItemCommand { get; private set; }
		public DelegateCommand DuplicateItemCommand { get; private set; }
		public DelegateCommand ExportItemCommand { get; private set; }
		public DelegateCommand ResetItemCommand { get; private set; }
		public DelegateCommand SaveItemCommand { get; private set; }
		public DelegateCommand<IValue> ResetValueCommand { get; private set; }
		public DelegateCommand<IValue> SaveValueCommand { get; private set; }

		#endregion Commands

		#region Executes

		protected bool SaveToDBTempCommandCanExecute() {
			return Model.IsTemp;
		}

		/// <summary>
		/// Example: a temporary model is removable even when approved, while a saved model that
		/// doesn't implement IBelmetoApproved never is.
		/// </summary>
		protected bool RemoveItemCommandCanExecute() {
			// Cannot delete item already on Belmeto DB
			bool canDeleteAnisoDB = Model is IBelmetoApproved ia && !ia.IsBelmetoApproved.Total;
			return canDeleteAnisoDB || Model.IsTemp;
		}

		protected virtual bool ResetItemCommandCanExecute() {
			return Model.IsOverriden;
		}

		/// <summary>
		/// All three must hold: temporary items go through SaveToDBTempCommand instead, approved
		/// ones are excluded, and with nothing overridden there is nothing to fix.
		/// </summary>
		protected virtual bool SaveItemCommandCanExecute() {
			return !Model.IsTemp && !IsModelBelmetoApproved && Model.IsOverriden;
		}

		private void RemoveItemExecuteMethod() {
			// Cancel returns before the store is touched; OK removes the model through
			// StoreManager.
			if (MessageBox.Show(
					string.Format(LocalizationProvider.Instance.GetString("Common", "DeleteConfirmationText"), ModelTypeCaption, ModelName),
					LocalizationProvider.Instance.GetString("Common", "DeleteConfirmationCaption"), MessageBoxButton.OKCancel,
					MessageBoxImage.Question) == MessageBoxResult.Cancel) {
				return;
			}

			StoreManager.RemoveItemSettings(Model);
		}

		#endregion Executes

		public virtual void Initialize(T item, StoreManager storeManager, ISettingsManager settingsManager, LicenseManager licenseManager, 
			Action<LicenseErrorCode, string> openErrorLicenseWindow) {

			OpenErrorLicenseWindow = openErrorLicenseWindow;

			LicenseManager = licenseManager;
			StoreManager = storeManager;
			SettingsManager = settingsManager;
			// Managers are stored before Model and the commands because the command actions and
			// can-execute checks read them on every call.
			Model = item;
			
			SaveToDBTempCommand = new DelegateCommand(SaveTempSettings, SaveToDBTempCommandCanExecute);

			RemoveItemCommand = new DelegateCommand(RemoveItemExecuteMethod, RemoveItemCommandCanExecute);

			// Duplicate and export depend only on the OPEN edition flag; nothing in this class
			// re-raises their CanExecuteChanged.
			DuplicateItemCommand = new DelegateCommand(() => StoreManager.CloneItemSettings(Model, Model.IsTemp, true),
				() => LicenseManager.Edition.HasFlag(Edition.OPEN));

			ExportItemCommand = new DelegateCommand(ExportAllItemSettings, () => LicenseManager.Edition.HasFlag(Edition.OPEN));

			ResetItemCommand = new DelegateCommand(() => StoreManager.ResetAll(Model), ResetItemCommandCanExecute);
			SaveItemCommand = new DelegateCommand(() => StoreManager.FixChanges(Model), SaveItemCommandCanExecute);

			// Per-value commands receive the value as their parameter; a null parameter disables
			// both.
			ResetValueCommand = new DelegateCommand<IValue>(value => {
				value.ResetToBase();
			}, value => {
				return value != null && value.IsOverrideValue;
			});
			SaveValueCommand = new DelegateCommand<IValue>(value => {
				value.FixChanges();
			}, value => {
				// Same conditions as SaveItemCommandCanExecute, but tested on the single value's
				// override flag.
				return !Model.IsTemp && !IsModelBelmetoApproved && value != null && value.IsOverrideValue;
			});
		}

		#region Utility Methods

		/// <summary>
		/// A dialog that doesn't return true leaves the remembered folder and the store unchanged;
		/// otherwise the chosen file's folder is stored for the next dialog before the export runs.
		/// </summary>
		private void ExportAllItemSettings() {
			var (succ, path) = DialogHelper.SaveFileDialog(SettingsManager.ExportDirectory, SettingsManager.GetExportFilter<T>(), GetFileNameForExport());

			if (succ != true) {
				return;
			}

			SettingsManager.ExportDirectory = Path.GetDirectoryName(path);
			StoreManager.ExportItemSettings(Model, path);
		}

		protected abstract string GetFileNameForExport();

		#endregion Utility Methods

		#region Save methods

		private void SaveTempSettings() {
			// If the model is in neither returned list, the already-ok message is shown and
			// nothing further happens.
			var (originals, duplicates) = StoreManager.SaveTempSettings(Model);
			
			if (!originals.Contains(Model) && !duplicates.Contains(Model)) {
				MessageBox.Show(LocalizationProvider.Instance.GetString("Common", "SaveTempAlreadyOk"),
					LocalizationProvider.Instance.GetString("Common", "SaveTempSuccessCaption"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
				return;
			}

			//NO NEED TO CHECK UPGRADE/DOWNGRADE CONFLICTS SUCH ONLY BY BACK ARROW USER CAN CAUSE CONFILTS
			var clearExtras = SettingsCollectionVM<T>.GetConflictsAndClears(originals, LicenseManager.EditionPackage);
			// When TrueAny finds nothing in either collection, the method returns without any
			// message.
			if (!clearExtras.TrueAny() && !duplicates.TrueAny()) {
				return;
			}

			// The license check runs before ProcessConflictAndClearsForTemp, so a rejected save
			// applies neither clears nor duplicates; Initialize must have been given a non-null
			// OpenErrorLicenseWindow.
			if (!LicenseManager.EditionPackage.HasFlag(EditionPackage.OPEN) && duplicates.Count > 0) { //NOT CAN SAVE ADVANCED SETTINGS -> ERROR
				duplicates.Clear();
				
				OpenErrorLicenseWindow(LicenseErrorCode.ErrorSavingAdvancedParameter, null);
				return;
			}

			//NOTHING CONFLICT AND APPLING CHANGES
			StoreManager.ProcessConflictAndClearsForTemp(clearExtras, duplicates, Model);

			MessageBox.Show(LocalizationProvider.Instance.GetString("Common", "SaveTempSuccessText"),
				LocalizationProvider.Instance.GetString("Common", "SaveTempSuccessCaption"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
		}

		#endregion Save methods

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName lets each property setter pass its own name.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] string caller = null) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
		}

		#endregion INotifyPropertyChanged

		#region Dispose Pattern

		public virtual void Subscribe() { }

		public virtual void Unsubscribe() { }

		public virtual void Dispose() { }

		#endregion Dispose Pattern
	}

	public class SettingsItemVMPlastic : SettingsItemVM<PlasticSettings> {
		#region Variables

		/// <summary>
		/// Backing fields for section-visibility flags; Initialize loads them from the settings
		/// manager and each setter writes back to it.
		/// </summary>
		private bool _temperaturesShow;
		private bool _coolingShow;
		private bool _oozePreventionShow;
		private bool _otherShow;

		#endregion Variables

		#region Properties

		protected override bool IsModelBelmetoApproved => Model.IsBelmetoApproved.Total;
		protected override string ModelTypeCaption => LocalizationProvider.Instance.GetString("Plastic", "Entity");
		protected override string ModelName => Model.Name.Total;

		/// <summary>
		/// Ties in the base order are broken by name using string.Compare, which is
		/// culture-sensitive.
		/// </summary>
		public override int CompareTo(SettingsItemVM<PlasticSettings> other) {
			int baseCompare = base.CompareTo(other);
			if (baseCompare != 0) {
				return baseCompare;
			}

			return string.Compare(Model.Name.Total, other.Model.Name.Total);
		}

		/// <summary>
		/// An unchanged value returns early, so setting the same value neither writes to
		/// SettingsManager nor raises PropertyChanged.
		/// </summary>
		public bool TemperaturesShow {
			get => _temperaturesShow;
			set {
				if (_temperaturesShow == value) {
					return;
				}

				_temperaturesShow = value;
				SettingsManager.PlasticTemperaturesShow = value;
				OnPropertyChanged();
			}
		}

		public bool CoolingShow {
			get => _coolingShow;
			set {
				if (_coolingShow == value) {
					return;
				}

				_coolingShow = value;
				SettingsManager.PlasticCoolingShow = value;
				OnPropertyChanged();
			}
		}

		public bool OozePreventionShow {
			get => _oozePreventionShow;
			set {
				if (_oozePreventionShow == value) {
					return;
				}

				_oozePreventionShow = value;
				SettingsManager.PlasticOozePreventionShow = value;
				OnPropertyChanged();
			}
		}
		
		public bool OtherShow {
			get => _otherShow;
			set {
				if (_otherShow == value) {
					return;
				}

				_otherShow = value;
				SettingsManager.PlasticOtherShow = value;
				OnPropertyChanged();
			}
		}

		#endregion Properties

		public override void Initialize(PlasticSettings item, StoreManager storeManager, ISettingsManager settingsManager, LicenseManager licenseManager, 
			Action<LicenseErrorCode, string> openErrorLicenseWindow) {

			base.Initialize(item, storeManager, settingsManager, licenseManager, openErrorLicenseWindow);

			// Fields are filled directly, not through the setters, so loading neither writes back
			// nor notifies; it follows base.Initialize, which sets the SettingsManager the setters
			// use.
			_temperaturesShow = settingsManager.PlasticTemperaturesShow;
			_coolingShow = settingsManager.PlasticCoolingShow;
			_oozePreventionShow = settingsManager.PlasticOozePreventionShow;
			_otherShow = settingsManager.PlasticOtherShow;
		}

		/// <summary>
		/// Suggested file name for the export save dialog.
		/// </summary>
		protected override string GetFileNameForExport() {
			return "plastic";
		}
	}

	public class SettingsItemVMComposite : SettingsItemVM<CompositeSettings> {
		#region Variables

		/// <summary>
		/// Same pattern as the plastic variant plus a restart flag, each mapped to its own
		/// Composite setting.
		/// </summary>
		private bool _temperatureShow;
		private bool _coolingShow;
		private bool _oozePreventionShow;
		private bool _restartShow;
		private bool _otherShow;

		#endregion Variables

		#region Properties

		protected override bool IsModelBelmetoApproved => Model.IsBelmetoApproved.Total;

		public override int CompareTo(SettingsItemVM<CompositeSettings> other) {
			int baseCompare = base.CompareTo(other);
			if (baseCompare != 0) {
				return baseCompare;
			}

			return string.Compare(Model.Name.Total, other.Model.Name.Total);
		}

		/// <summary>
		/// The caption comes from the Fiber localization section.
		/// </summary>
		protected override string ModelTypeCaption => LocalizationProvider.Instance.GetString("Fiber", "Entity");
		protected override string ModelName => Model.Name.Total;
		
		public bool TemperatureShow {
			get => _temperatureShow;
			set {
				if (_temperatureShow == value) {
					return;
				}

				_temperatureShow = value;
				SettingsManager.CompositeTemperatureShow = value;
				OnPropertyChanged();
			}
		}

		public bool CoolingShow {
			get => _coolingShow;
			set {
				if (_coolingShow == value) {
					return;
				}

				_coolingShow = value;
				SettingsManager.CompositeCoolingShow = value;
				OnPropertyChanged();
			}
		}

		public bool OozePreventionShow {
			get => _oozePreventionShow;
			set {
				if (_oozePreventionShow == value) {
					return;
				}

				_oozePreventionShow = value;
				SettingsManager.CompositeOozePreventionShow = value;
				OnPropertyChanged();
			}
		}

		public bool RestartShow {
			get => _restartShow;
			set {
				if (_restartShow == value) {
					return;
				}

				_restartShow = value;
				SettingsManager.CompositeRestartShow = value;
				OnPropertyChanged();
			}
		}
		
		public bool OtherShow {
			get => _otherShow;
			set {
				if (_otherShow == value) {
					return;
				}

				_otherShow = value;
				SettingsManager.CompositeOtherShow = value;
				OnPropertyChanged();
			}
		}

		#endregion Properties

		public override void Initialize(CompositeSettings item, StoreManager storeManager, ISettingsManager settingsManager, LicenseManager licenseManager, 
			Action<LicenseErrorCode, string> openErrorLicenseWindow) {

			base.Initialize(item, storeManager, settingsManager, licenseManager, openErrorLicenseWindow);

			// Loaded straight into the fields after the base call, as in the plastic variant, so
			// no write-back or notification happens.
			_temperatureShow = settingsManager.CompositeTemperatureShow;
			_coolingShow = settingsManager.CompositeCoolingShow;
			_oozePreventionShow = settingsManager.CompositeOozePreventionShow;
			_restartShow = settingsManager.CompositeRestartShow;
			_otherShow = settingsManager.CompositeOtherShow;
		}

		protected override string GetFileNameForExport() {
			return "composite";
		}
	}
}
