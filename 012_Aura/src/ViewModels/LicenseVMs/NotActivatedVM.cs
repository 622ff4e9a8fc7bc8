/*
 * Backs the screen shown when no usable license exists. It offers activation through LicenseVM's
 * callback and starts a trial itself.
 */
using System;
using System.Windows;
using LM;
using LM.Enums;
using Prism.Commands;


namespace Aura.ViewModels.LicenseVMs
{
    public class NotActivatedVM : BaseActivationVM
    {
        private LicenseManager _licenseManager;
        /// <summary>
        /// Read live from the manager, so the view sees the status as it is now.
        /// </summary>
        public LicenseStatus LicenseStatus => _licenseManager.LicenseStatus;

        public DelegateCommand ActivateCommand { get; }
        public DelegateCommand<Window> CloseCommand { get; }
        public DelegateCommand ActivateTrialCommand { get;}

        /// <summary>
        /// LicenseVM.CheckLicense, called after a successful trial so this screen is rebuilt from
        /// the new license status.
        /// </summary>
        private readonly System.Action _checkLicense;

        public NotActivatedVM(LicenseManager licenseManager, Action activate, Action<Window> close, Action checkLicense)
        {
            _licenseManager = licenseManager;
            _checkLicense = checkLicense;
            ActivateCommand = new DelegateCommand(activate, () => true);
            CloseCommand = new DelegateCommand<Window>(close, a => true);
            ActivateTrialCommand = new DelegateCommand(ActivateTrial, () => true);
        }

        /// <summary>
        /// On a non-OK result or a LexActivator exception, the screen stays and shows the failure
        /// through FailMessage; other exceptions propagate.
        /// </summary>
        private void ActivateTrial()
        {
            try
            {
                var res = _licenseManager.ActivateTrial();
                if (res == LicenseActivationResult.OK)
                {
                    _checkLicense();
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
