/*
 * Sends the entered key, trimmed, to the licence manager and routes the outcome: only an OK result
 * calls the finish callback. Any other result code, or an activator exception, goes to the
 * inherited fail message. Both commands can always execute.
 */
using System;
using LM;
using LM.Enums;
using Prism.Commands;

namespace Aura.ViewModels.LicenseVMs
{
    /// <summary>
    /// Activates the entered licence key online. Success and cancel both return through the
    /// finishing callback; a failure stays on this page with its message.
    /// </summary>
    public class OnlineActivationVM : BaseActivationVM
    {
        private readonly LicenseManager _licenseManager;
        private readonly Action _finish;

        public string LicenseKey { get; set; } = string.Empty;

        public DelegateCommand ActivateCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public OnlineActivationVM(LicenseManager licenseManager, Action finish)
        {
            _licenseManager = licenseManager;
            _finish = finish;
            ActivateCommand = new DelegateCommand(Activate, () => true);
            CancelCommand = new DelegateCommand(finish, () => true);
        }

        private void Activate()
        {
            try
            {
                // Surrounding whitespace is dropped before the key is sent. LicenseKey starts as
                // an empty string, so Trim has a value unless null is assigned.
                var res = _licenseManager.ActivateOnline(LicenseKey.Trim());
                if (res == LicenseActivationResult.OK)
                {
                    _finish();
                }
                else
                {
                    SetFailMessage(res);
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // Only the activator's own exception is caught here, and its message is shown in
                // the same way as a failed result code.
                SetFailMessage(ex.Message);
            }
        }
    }
}
