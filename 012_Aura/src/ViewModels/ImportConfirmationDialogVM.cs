/*
 * Backs a dialog that asks how an imported item is placed. Its two flags both start true and raise
 * PropertyChanged on every set, even when the value is unchanged. Confirming passes both flags to
 * a callback supplied by the creator, and closing runs a second callback.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using GUILib.Localization;
using Prism.Commands;

namespace Aura.ViewModels
{
    public class ImportConfirmationDialogVM:INotifyPropertyChanged
    {
        public DelegateCommand ConfirmSelectionCommand { get; }
        public DelegateCommand CloseCommand { get; }

        private bool _isMovedOntoPlatform = true;
        public bool IsMovedOntoPlatform
        {
            get => _isMovedOntoPlatform;
            set
            {
                _isMovedOntoPlatform = value;
                OnPropertyChanged("IsMovedOntoPlatform");
            }
        }

        private bool _isMovedPlatformCenter = true;
        public bool IsMovedPlatformCenter
        {
            get => _isMovedPlatformCenter;
            set
            {
                _isMovedPlatformCenter = value;
                OnPropertyChanged("IsMovedPlatformCenter");
            }
        }

        /// <summary>
        /// The caller owns both actions. The flags are read when the confirm command runs, not when
        /// it is built, so edits made in the dialog reach confirmSelection.
        /// </summary>
        public ImportConfirmationDialogVM(Action<bool,bool> confirmSelection,Action closeWindow)
        {
            ConfirmSelectionCommand = new DelegateCommand(() =>
            {
                confirmSelection.Invoke(IsMovedOntoPlatform,IsMovedPlatformCenter);
            }, () => true);

            CloseCommand= new DelegateCommand(closeWindow, () => true);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
