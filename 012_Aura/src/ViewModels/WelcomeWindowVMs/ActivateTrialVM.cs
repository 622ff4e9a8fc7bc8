/*
 * Backs the trial activation page: activation and exit reuse commands from the shared
 * WelcomeWindowCommands, and only link opening is handled here.
 */
using Aura.CORE;
using Prism.Commands;

namespace Aura.ViewModels.WelcomeWindowVMs
{
    public class ActivateTrialVM
    {
        public DelegateCommand ActivateTrialCommand { get; }
        public DelegateCommand<string> OpenLinkCommand { get; private set; }

        public DelegateCommand ExitCommand { get; private set; }

        public ActivateTrialVM(WelcomeWindowCommands wwCommands)
        {
            OpenLinkCommand = new DelegateCommand<string>(OpenLinkCommandExecute, (_) => true);

            ActivateTrialCommand = wwCommands.ActivateTrialCommand;
            ExitCommand = wwCommands.CloseWelcomeWindow;
        }

        /// <summary>
        /// With UseShellExecute, the operating system opens the string with its registered handler,
        /// such as the default browser for a web address.
        /// </summary>
        private void OpenLinkCommandExecute(string uri)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(uri) { UseShellExecute = true });
        }
    }
}
