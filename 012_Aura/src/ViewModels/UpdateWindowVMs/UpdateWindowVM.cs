/*
 * Holds one of two update screens in CurrentVM, chosen by which constructor runs. Passing an
 * UpdateManager gives the update info screen, and passing a string gives a screen that only shows
 * the message. Both child screens close the window through this class's Close method.
 */
using Aura.CORE;
using Aura.Managers;
using Prism.Commands;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Aura.ViewModels.UpdateWindowVMs {
    public class UpdateWindowVM : INotifyPropertyChanged {
        #region Fields

        private object _currentVM;

        #endregion

        #region Properties

        public object CurrentVM {
            get => _currentVM;
            set {
                _currentVM = value;
                OnPropertyChanged(nameof(CurrentVM));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public UpdateWindowVM(UpdateManager updateManager, Func<bool> saveProjectBeforeUpdating) {
            CurrentVM = new UpdateInfoVM(updateManager, Close, saveProjectBeforeUpdating);
        }

        public UpdateWindowVM(string message) {
            CurrentVM = new UpdateMessageVM(Close, message);
        }

        #endregion Constructors

        /// <summary>
        /// Closes whichever Window the child command passes in; a null window throws.
        /// </summary>
        private void Close(Window window) => window.Close();


        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
