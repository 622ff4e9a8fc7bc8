/*
 * Drives the license window by swapping CurrentVM between screens. It starts on NotActivatedVM or
 * ActivatedVM, depending on the license status, then moves to a method choice screen and then to
 * the online or offline screen. Each child screen gets callbacks into this class. CheckLicense
 * serves as both the cancel and the completion callback, so every path returns to a screen rebuilt
 * from the current license status. EditionName and HasPremium are refreshed only inside
 * CheckLicense, which raises their notifications by hand.
 */
using System;
using GUILib.Localization;
using LM;
using LM.Enums;
using SettingsDB.Enums;

namespace Aura.ViewModels.LicenseVMs
{
    public class LicenseVM : System.ComponentModel.INotifyPropertyChanged
    {
        private readonly LicenseManager _licenseManager;
        private object _currentVM;
        public bool HasPremium => _licenseManager.HasPremium;
        /// <summary>
        /// Set only in CheckLicense and without its own notification; it stays null when the
        /// message constructor is used.
        /// </summary>
        public string EditionName { get; private set; }

        /// <summary>
        /// The view shows whichever child view model is stored here; every set raises
        /// PropertyChanged, even for the same object.
        /// </summary>
        public object CurrentVM
        {
            get => _currentVM;
            set
            {
                _currentVM = value;
                OnPropertyChanged();
            }
        }

        public LicenseVM(LicenseManager licenseManager)
        {
            _licenseManager = licenseManager;
            CheckLicense();
        }

        /// <summary>
        /// Shows only the message screen and never reads the license status.
        /// </summary>
        public LicenseVM(LicenseManager licenseManager, string message)
        {
            _licenseManager = licenseManager;
            CurrentVM = new LicenseMessageVM(Close, message);
        }

        /// <summary>
        /// CheckLicense runs first so EditionName and HasPremium are filled; then its screen is
        /// replaced by the error screen.
        /// </summary>
        public LicenseVM(LicenseManager licenseManager, LicenseErrorCode result, string errorMessage)
        {
            _licenseManager = licenseManager;
            CheckLicense();
            CurrentVM = new OpenProjectErrorVM(Close, result, errorMessage);
        }

        private void CheckLicense()
        {
            switch (_licenseManager.LicenseStatus)
            {
                case LicenseStatus.NONE:
                case LicenseStatus.EXPIRED:
                case LicenseStatus.TRIAL_EXPIRED:
                case LicenseStatus.SUSPENDED:
                    // Every non-active status leads to this screen. Its activate command opens the
                    // method choice, and a trial started there is re-checked through CheckLicense.
                    CurrentVM = new NotActivatedVM(_licenseManager, OpenActivationMethod, Close, CheckLicense);
                    EditionName = LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionNeat").ToUpper();
                    break;
                case LicenseStatus.ACTIVATED:
                    // An active license gets OpenDeactivationMethod as the ActivatedVM's
                    // deactivate command.
                    CurrentVM = new ActivatedVM(_licenseManager, OpenDeactivationMethod, Close);
                    // OPEN is tested before EXT, so an edition carrying both flags is named Open;
                    // anything else falls back to Neat.
                    if (_licenseManager.Edition.HasFlag(Edition.OPEN))
                    {
                        EditionName = LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionOpen").ToUpper();
                    }
                    else if (_licenseManager.Edition.HasFlag(Edition.EXT))
                    {
                        EditionName = LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionExt").ToUpper();
                    }
                    else
                    {
                        EditionName = LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionNeat").ToUpper();
                    }
                    break;
                case LicenseStatus.TRIAL:
                    // During a trial, the same ActivatedVM's deactivate command opens the
                    // activation method choice instead of the deactivation one.
                    CurrentVM = new ActivatedVM(_licenseManager, OpenActivationMethod, Close);
                    if (_licenseManager.Edition.HasFlag(Edition.OPEN))
                    {
                        EditionName = LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionOpen").ToUpper();
                    }
                    else if (_licenseManager.Edition.HasFlag(Edition.EXT))
                    {
                        EditionName = LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionExt").ToUpper();
                    }
                    else
                    {
                        EditionName = LocalizationProvider.Instance.GetString("AuraInfo", "AuraEditionNeat").ToUpper();
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // EditionName has a private setter with no notification, so both properties are raised
            // here after the switch.
            OnPropertyChanged(nameof(HasPremium));
            OnPropertyChanged(nameof(EditionName));
        }

        private void OpenActivationMethod()
        {
            CurrentVM = new ActivationDeactivationMethodVM(SelectActivateMethod, CheckLicense, ActivationDeactivationType.Activation);
        }

        private void OpenDeactivationMethod()
        {
            CurrentVM = new ActivationDeactivationMethodVM(SelectDeactivateMethod, CheckLicense, ActivationDeactivationType.Deactivation);
        }

        /// <summary>
        /// Runs from the method choice screen's command, so _currentVM is that
        /// ActivationDeactivationMethodVM when the cast runs. On OK the status screen is rebuilt;
        /// otherwise the result or the LexActivator exception text is shown on the choice screen.
        /// Other exceptions propagate.
        /// </summary>
        private void DeactivateOnline()
        {
            try
            {
                var res = _licenseManager.DeactivateOnline();
                if (res == LicenseActivationResult.OK)
                {
                    CheckLicense();
                }
                else
                {
                    ((BaseActivationVM)_currentVM).SetFailMessage(res);
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                ((BaseActivationVM)_currentVM).SetFailMessage(ex.Message);
            }
        }

        /// <summary>
        /// Maps the chosen method to its activation screen; both screens get CheckLicense so they
        /// can return to the status screen.
        /// </summary>
        private void SelectActivateMethod(ActivationDeactivationMethod activatedDeactivationMethod)
        {
            switch (activatedDeactivationMethod)
            {
                case ActivationDeactivationMethod.Online:
                    CurrentVM = new OnlineActivationVM(_licenseManager, CheckLicense);
                    break;

                case ActivationDeactivationMethod.Offline:
                    CurrentVM = new OfflineActivationDeactivationVM(_licenseManager, CheckLicense, ActivationDeactivationType.Activation);
                    break;

                default:
                    throw new Exception("Bad activation method");
            }
        }

        /// <summary>
        /// Online deactivation runs at once without opening a new screen, while offline
        /// deactivation opens its own screen.
        /// </summary>
        private void SelectDeactivateMethod(ActivationDeactivationMethod activatedDeactivationMethod)
        {
            switch (activatedDeactivationMethod)
            {
                case ActivationDeactivationMethod.Online:
                    DeactivateOnline();
                    break;
                case ActivationDeactivationMethod.Offline:
                    CurrentVM = new OfflineActivationDeactivationVM(_licenseManager, CheckLicense, ActivationDeactivationType.Deactivation);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(activatedDeactivationMethod), activatedDeactivationMethod, null);
            }
        }

        /// <summary>
        /// The command parameter must be the window itself; a null window throws
        /// NullReferenceException.
        /// </summary>
        private void Close(System.Windows.Window window)
        {
            window.Close();
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
