using System;
using System.Windows;
using Prism.Commands;
using SettingsDB.Enums;

namespace Aura.ViewModels.LicenseVMs
{
    /// <summary>
    /// The licence error page: what a project or a save could not do under the current licence,
    /// and the message that came with it.
    /// </summary>
    public class OpenProjectErrorVM
    {
        public LicenseErrorCode ErrorCode { get; }
        public string ErrorMessage { get; }
        public DelegateCommand<Window> CloseCommand { get; }

        public OpenProjectErrorVM(Action<Window> close, LicenseErrorCode errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage ?? string.Empty;
            CloseCommand = new DelegateCommand<Window>(close, a => true);
        }
    }
}
