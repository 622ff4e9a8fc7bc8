/*
 * Acts as the base for the extruder view models. It holds the store manager and printer settings
 * passed in and exposes remove and duplicate commands that derived classes assign. It also builds
 * reset and save commands that act on a single IValue passed as the command parameter.
 * Notifications go through OnPropertyChanged, which takes the calling member's name by default.
 */
using GUILib.Localization;
using Prism.Commands;
using SettingsDB.Settings;
using SettingsDB.StoreManager;
using SettingsDB.ValueGeneric;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Aura.ViewModels
{
    public abstract class ExtruderVM : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Derived command lambdas use this to remove or clone their extruder settings.
        /// </summary>
        protected SettingsDB.StoreManager.StoreManager StoreManager;

        protected PrinterSettings Printer { get; }

        #endregion
        #region Properties

        /// <summary>
        /// This constructor leaves these null, and each derived constructor assigns them.
        /// </summary>
        public DelegateCommand RemoveExtruderCommand { get; protected set; }
        public DelegateCommand DuplicateExtruderCommand { get; protected set; }
        public DelegateCommand<IValue> ResetItemCommand { get; private set; }
        public DelegateCommand<IValue> SaveItemCommand { get; private set; }

        #endregion Properties

        #region Constructors

        public ExtruderVM(SettingsDB.StoreManager.StoreManager storeManager, PrinterSettings printerSettings)
        {
            StoreManager = storeManager;
            Printer = printerSettings;

            // Reset applies only to values that override their base. Unlike saving, it stays
            // allowed while Printer.IsBelmetoApproved.Total is true.
            ResetItemCommand = new DelegateCommand<IValue>((value) =>
            {
                value.ResetToBase();
            }, (value) => value != null && value.IsOverrideValue);
            // The parameter is null-checked before IsOverrideValue is read, so a binding without a
            // parameter just disables the command.
            SaveItemCommand = new DelegateCommand<IValue>((value) =>
            {
                value.FixChanges();
            }, (value) => !Printer.IsBelmetoApproved.Total && value != null && value.IsOverrideValue);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// With no argument, CallerMemberName supplies the calling property's name, for example
        /// Extruder from its setter.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }

        #endregion Methods

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged
    }
}
