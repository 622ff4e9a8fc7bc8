/*
 * Shows the current file operation as localized text in the status bar. SetStatus maps each
 * FileStatus to a message. In-progress states replace the text and cancel any pending clear.
 * Completion, error and any other state show their message and start a background task that blanks
 * the text after three seconds. Each call cancels the previous timer's source, and a timer blanks
 * the text only if its own source was not cancelled.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Aura.CORE.Enums;
using Aura.Engine.Util;
using GUILib.Localization;

namespace Aura.ViewModels
{
    public class StatusBarVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Example: after SAVING_PROJECT_COMPLETE, the text is blanked about 3000 ms later, unless
        /// another SetStatus call cancels that timer first.
        /// </summary>
        private const int TIMEOUT_BEFORE_CLEAR = 3000;// in ms

        private Task _clearFileStatus;

        private System.Threading.CancellationTokenSource _clearFileStatusCts;

		string _fileOperations;

        public bool HasText
        {
            get
            {
                return FileOperations.TrueAny();
            }
        }

        public string FileOperations
        {
            get => _fileOperations;
            // Every set also raises HasText, whose value is derived from this text.
            private set { _fileOperations = value; OnPropertyChanged(); OnPropertyChanged(nameof(HasText)); }
        }

        public void SetStatus(FileStatus fileStatus)
        {
            switch (fileStatus)
            {
                case FileStatus.OPENING_MODEL:
                case FileStatus.OPENING_PROJECT:
                case FileStatus.SAVING_PROJECT:
                case FileStatus.SAVING_G_CODE:
                case FileStatus.IMPORT_MODELS:
                {
                    // Cancels a pending clear so that an earlier completion's timer does not blank
                    // the new in-progress message.
                    if (_clearFileStatus != null)
                    {
                        if (!_clearFileStatus.IsCanceled || !_clearFileStatus.IsCompleted)
                        {
                            _clearFileStatusCts?.Cancel();
                        }
                    }

                    switch (fileStatus)
                    {
                        case FileStatus.OPENING_MODEL:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "OpeningModel");
                            break;
                        case FileStatus.OPENING_PROJECT:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "OpeningProject");
                            break;
                        case FileStatus.SAVING_PROJECT:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "SavingProject");
                            break;
                        case FileStatus.SAVING_G_CODE:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "SavingGCode");
                            break;
                        case FileStatus.IMPORT_MODELS:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "ImportModels");
                            break;
                    }

                    break;
                }

                case FileStatus.OPENING_MODEL_COMPLETE:
                case FileStatus.OPENING_PROJECT_COMPLETE:
                case FileStatus.SAVING_PROJECT_COMPLETE:
                case FileStatus.SAVING_G_CODE_COMPLETE:
                case FileStatus.IMPORT_MODELS_COMPLETE:
                case FileStatus.ERROR:
                // Statuses without a case here also start the clear timer, but the inner switch
                // sets no text for them, so the current text stays until the timer blanks it.
                default:
                {
                    _clearFileStatusCts?.Cancel();
                    // A fresh source for each timer. The lambda captures this local rather than
                    // the field, so a later call that replaces the field cannot make this timer
                    // read another call's source.
                    var clearCts = new System.Threading.CancellationTokenSource();
                    _clearFileStatusCts = clearCts;
                    // Task.Run with an already cancelled token never starts the work; once the
                    // work has started, cancellation is seen only by the check after the sleep.
                    _clearFileStatus = Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(TIMEOUT_BEFORE_CLEAR);
                        if (!clearCts.IsCancellationRequested)
                            FileOperations = "";
                    }, clearCts.Token);

                    // The message is set right after the timer starts, and the timer waits 3000 ms
                    // before it can blank it.
                    switch (fileStatus)
                    {
                        case FileStatus.OPENING_MODEL_COMPLETE:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "OpeningModelComplete");
                            break;
                        case FileStatus.OPENING_PROJECT_COMPLETE:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "OpeningProjectComplete");
                            break;
                        case FileStatus.SAVING_PROJECT_COMPLETE:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "SavingProjectComplete");
                            break;
                        case FileStatus.SAVING_G_CODE_COMPLETE:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "SavingGCodeComplete");
                            break;
                        case FileStatus.IMPORT_MODELS_COMPLETE:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "ImportModelsComplete");
                            break;
                        case FileStatus.ERROR:
                            FileOperations = LocalizationProvider.Instance.GetString("StatusBar", "Error");
                            break;
                    }

                    break;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
