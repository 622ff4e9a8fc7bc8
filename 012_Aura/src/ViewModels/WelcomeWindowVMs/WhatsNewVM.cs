/*
 * Backs the welcome window's what's-new panel. It reuses the project, model, new-project and exit
 * commands from WelcomeWindowCommands, so these act as the same command instances used elsewhere.
 * It also adds a command that opens links and works out a scroll area height from the license
 * status.
 */
using Aura.CORE;
using Aura.Managers;
using LM;
using LM.Enums;
using Prism.Commands;
using System.Diagnostics;
using System.Windows;

namespace Aura.ViewModels.WelcomeWindowVMs {
    public class WhatsNewVM {

        #region Fields
        private readonly LicenseManager _licenseManager;
        #endregion

        #region Commands

        public DelegateCommand OpenProjectCommand { get; }
        public DelegateCommand OpenModelCommand { get; }
        public DelegateCommand NewProjectCommand { get; }
        public DelegateCommand ExitCommand { get; private set; }
        public DelegateCommand<string> OpenLinkCommand { get; private set; }

        #endregion

        #region Properties

        public LicenseStatus LicenseStatus => _licenseManager.LicenseStatus;

        /// <summary>
        /// Gives 430 when the status has any of the expired, suspended or trial flags, and 210
        /// otherwise. A status that combines several of these flags still gives 430.
        /// </summary>
        public double ScrollBarHeight {
            get {
                if (LicenseStatus.HasFlag(LicenseStatus.EXPIRED) ||
                       LicenseStatus.HasFlag(LicenseStatus.SUSPENDED) ||
                       LicenseStatus.HasFlag(LicenseStatus.TRIAL))
                    return 430;

                return 210;
            }
        }
        #endregion

        #region Constructors

        public WhatsNewVM(WelcomeWindowCommands wwCommands, LicenseManager licenseManager) {
            OpenLinkCommand = new DelegateCommand<string>(OpenLinkCommandExecute, _ => { return true; });

            OpenProjectCommand = wwCommands.OpenProjectCommand;
            OpenModelCommand = wwCommands.OpenModelCommand;
            NewProjectCommand = wwCommands.OpenNewProjectCommand;
            ExitCommand = wwCommands.CloseWelcomeWindow;

            _licenseManager = licenseManager;
        }

        #endregion

        private void OpenLinkCommandExecute(string uri) {
            // UseShellExecute lets the operating system open the URI with its default handler
            // rather than treating it as the path of an executable.
            Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
        }
    }
}
