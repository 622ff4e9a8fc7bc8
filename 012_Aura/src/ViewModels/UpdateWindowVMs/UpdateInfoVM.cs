/*
 * Drives the update download-and-install screen. It reads the update details and size from an
 * UpdateManager, starts the download, and turns the manager's completion and progress callbacks
 * into bindable state. IsDownloading, IsDownloaded, IsError, ErrorMessage and the progress fields
 * are the shared state that the commands and callbacks write, and each setter raises
 * PropertyChanged. A download ends either through an exception caught in DownloadExecute or
 * through the completion callback, which checks the file again before marking it downloaded.
 * Installing is attempted only after the save callback returns true.
 */
using Aura.CORE;
using Aura.Managers;
using Prism.Commands;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

namespace Aura.ViewModels.UpdateWindowVMs {
    public class UpdateInfoVM : INotifyPropertyChanged {

        #region Fields

        private readonly UpdateManager _updateManager;

        private readonly Action<Window> _close;

        /// <summary>
        /// Returns false to stop the installation and true to go ahead.
        /// </summary>
        private readonly Func<bool> _saveProjectBeforeUpdating;

        private string _errorMessage;
        private double _currentUpdateDownloaded;
        private int _currentUpdateProgress;
        private bool _isError;
        private bool _isDownLoading;
        private bool _isDownLoaded;

        #endregion

        #region Properties

        public UpdateInfo UpdateInfo => _updateManager.UpdateInfo;

        public double? UpdateSize {get;}

        public DelegateCommand<Window> CloseCommand { get; }
        public DelegateCommand DownloadCommand { get; }
        public DelegateCommand UpdateAndRestartCommand { get; }

        public string ErrorMessage {
            get => _errorMessage;
            set {
                _errorMessage = value;
                OnPropertyChanged(nameof(ErrorMessage));
            }
        }

        public double CurrentUpdateDownloaded {
            get => _currentUpdateDownloaded;
            set {
                _currentUpdateDownloaded = value;
                OnPropertyChanged(nameof(CurrentUpdateDownloaded));
            }
        }

        public int CurrentUpdateProgress {
            get => _currentUpdateProgress;
            set {
                _currentUpdateProgress = value;
                OnPropertyChanged(nameof(CurrentUpdateProgress));
            }
        }

        public bool IsError {
            get => _isError;
            set {
                _isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }

        public bool IsDownloading {
            get => _isDownLoading;
            set {
                _isDownLoading = value;
                OnPropertyChanged(nameof(IsDownloading));
            }
        }

        public bool IsDownloaded {
            get => _isDownLoaded;
            set {
                _isDownLoaded = value;
                OnPropertyChanged(nameof(IsDownloaded));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public UpdateInfoVM(UpdateManager updateManager, Action<Window> close, Func<bool> saveProjectBeforeUpdating)
        {
            _updateManager = updateManager;
            _close = close;
            // The size is read once here, and UpdateSize is get-only, so it is not refreshed
            // afterwards.
            UpdateSize = _updateManager.GetUpdateSize();
            

            CloseCommand = new DelegateCommand<Window>(CloseExecute, _ => { return true; });
            DownloadCommand = new DelegateCommand(async () => await DownloadExecute(), () => { return true; });
            UpdateAndRestartCommand = new DelegateCommand(UpdateAndRestartExecute, () => { return true; });

            // When the manager's file check already passes, the screen opens in the downloaded
            // state, so the install can be offered without a new download.
            if (_updateManager.CheckDownloadFile())
                IsDownloaded = true;

            _saveProjectBeforeUpdating = saveProjectBeforeUpdating;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Clears any earlier error before a retry. Exceptions thrown while starting or awaiting
        /// the download become the error message and reset IsDownloading. Errors reported through
        /// the completion callback are handled in that callback instead.
        /// </summary>
        private async Task DownloadExecute() {
            IsError = false;
            IsDownloading = true;
            
            try {
                await _updateManager.DownloadUpdateAsync(WebClientDownloadFileCompleted, WebClientDownloadProgressChanged);
            }
            catch (Exception ex) {
                IsDownloading = false;
                IsError = true;
                ErrorMessage = ex.Message;
            }
        }

        private void UpdateAndRestartExecute() {
            try {
                // If the save callback returns false, the update is cancelled and no error is
                // shown. Exceptions from saving or installing are shown through ErrorMessage.
                if (!_saveProjectBeforeUpdating())
                    return;
                _updateManager.InstallUpdate();
            }
            catch (Exception ex) {
                IsError = true;
                ErrorMessage = ex.Message;
            }
        }

        private void WebClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e) {
            IsDownloading = false;

            // On a transfer error the file check is skipped, so IsDownloaded keeps its previous
            // value.
            if (e.Error != null) {
                IsError = true;
                CurrentUpdateProgress = 0;
                return;
            }
            
            // A completed transfer counts only if the manager's file check passes. Otherwise the
            // downloaded flag is cleared and a localized file error is shown.
            if (!_updateManager.CheckDownloadFile()) {
                IsDownloaded = false;
                IsError = true;
                ErrorMessage = GUILib.Localization.LocalizationProvider.Instance.GetString("Update", "FileError");
                CurrentUpdateProgress = 0;
                return;
            }
            IsDownloaded = true;

        }

        /// <summary>
        /// Bytes are turned into megabytes by dividing by 1048576 (2^20). The percentage casts one
        /// operand to double so that integer division does not give 0 until the download finishes.
        /// For example, 5242880 of 10485760 bytes gives 5.0 and 50.
        /// </summary>
        private void WebClientDownloadProgressChanged(object sender, (long BytesIn, long TotalBytes) e) {
            CurrentUpdateDownloaded = e.BytesIn / 1048576.0;
            CurrentUpdateProgress = (int)((e.BytesIn / (double)e.TotalBytes) * 100.0);
        }

        private void CloseExecute(Window window) {
            // Only a download that is in progress is cancelled, and then the window is closed
            // through the injected close action.
            if (IsDownloading)
                _updateManager.CancelDownload();
            _close(window);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
