/*
 * Lets the user pick an online or offline method for activation or deactivation and hands the
 * choice to LicenseVM's callback; deriving from BaseActivationVM lets LicenseVM show a failure
 * message on this screen.
 */
using System;
using SettingsDB;
using SettingsDB.Enums;
using Prism.Commands;


namespace Aura.ViewModels.LicenseVMs
{
    sealed class ActivationDeactivationMethodVM : BaseActivationVM
    {
        public ActivationDeactivationType ActivationDeactivationType { get; }
        public ActivationDeactivationMethod ActivationDeactivationMethod { get; set; }
        public DelegateCommand ActivateDeactivateCommand { get; }
        public DelegateCommand CancelCommand { get; }

        internal ActivationDeactivationMethodVM(System.Action<ActivationDeactivationMethod> activate, System.Action cancel, ActivationDeactivationType adType)
        {
            // The lambda reads ActivationDeactivationMethod when the command runs, so it passes
            // whatever value the view has set at that moment.
            ActivateDeactivateCommand = new DelegateCommand(() => { activate(ActivationDeactivationMethod); }, () => true);
            CancelCommand = new DelegateCommand(cancel, () => true);
            ActivationDeactivationType = adType;
        }
    }
}
