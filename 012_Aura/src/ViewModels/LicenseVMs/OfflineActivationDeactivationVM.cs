/*
 * Handles offline licensing through two file dialogs. The type fixed in the constructor decides
 * what SaveRequest writes and whether ActivateCommand can run. Both dialogs open in the Personal
 * folder, and declining one leaves the page unchanged. A non-OK result and a LexActivatorException
 * both go to the inherited SetFailMessage.
 */
using System;
using Aura.Util;
using LM;
using LM.Enums;
using Prism.Commands;

namespace Aura.ViewModels.LicenseVMs
{
    /// <summary>
    /// Offline licence work through files. Activation saves a request file for the entered key,
    /// then activates from the response file the licence server gives for it. Deactivation saves
    /// the deactivation request file. Success and cancel return through the finishing callback; a
    /// failure stays on this page with its message.
    /// </summary>
    public class OfflineActivationDeactivationVM : BaseActivationVM
    {
        /// <summary>
        /// Any file name is accepted, so neither the request file nor the response file needs a
        /// particular extension.
        /// </summary>
        private const string FileFilter = "All files (*.*)|*.*";

        private readonly LicenseManager _licenseManager;
        /// <summary>
        /// Called on a successful deactivation save and on a successful offline activation;
        /// CancelCommand calls it directly.
        /// </summary>
        private readonly Action _finish;

        public ActivationDeactivationType ActivationDeactivationType { get; }

        public string LicenseKey { get; set; } = string.Empty;

        public DelegateCommand SaveRequestCommand { get; }
        public DelegateCommand ActivateCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public OfflineActivationDeactivationVM(LicenseManager licenseManager, Action finish, ActivationDeactivationType adType)
        {
            _licenseManager = licenseManager;
            _finish = finish;
            ActivationDeactivationType = adType;
            SaveRequestCommand = new DelegateCommand(SaveRequest, () => true);
            // The type never changes after construction, so this command stays disabled on
            // deactivation pages.
            ActivateCommand = new DelegateCommand(ActivateFromResponse, () => adType == ActivationDeactivationType.Activation);
            CancelCommand = new DelegateCommand(finish, () => true);
        }

        private void SaveRequest()
        {
            var (result, path) = DialogHelper.SaveFileDialog(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), FileFilter);
            // GetValueOrDefault turns a null dialog result into false, so a closed dialog counts
            // the same as a cancel.
            if (!result.GetValueOrDefault())
            {
                return;
            }

            try
            {
                if (ActivationDeactivationType == ActivationDeactivationType.Activation)
                {
                    // The key is trimmed so stray spaces do not reach the licence manager. The
                    // page does not finish here, because the response file still has to be loaded
                    // through ActivateCommand.
                    _licenseManager.SaveOfflineActivationRequest(LicenseKey.Trim(), path);
                    return;
                }

                var res = _licenseManager.SaveOfflineDeactivationRequest(path);
                if (res == LicenseActivationResult.OK)
                {
                    // Deactivation has no response step, so writing its request file is enough to
                    // finish.
                    _finish();
                }
                else
                {
                    SetFailMessage(res);
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // Only LexActivatorException is caught here; any other exception passes out of the
                // command.
                SetFailMessage(ex.Message);
            }
        }

        private void ActivateFromResponse()
        {
            var (result, paths) = DialogHelper.OpenFileDialog(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), FileFilter, false);
            if (!result.GetValueOrDefault())
            {
                return;
            }

            try
            {
                // Only the first chosen path is used.
                var res = _licenseManager.ActivateOffline(LicenseKey.Trim(), paths[0]);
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
                SetFailMessage(ex.Message);
            }
        }
    }
}
