/*
 * Holds a message to show and a command that closes the window passed to it.
 */
using System.Windows;
using Prism.Commands;

namespace Aura.ViewModels.LicenseVMs
{
    public class LicenseMessageVM
    {
        public string Message{ get; private set; }
        public DelegateCommand<Window> CloseCommand { get; private set; }

        public LicenseMessageVM(System.Action<Window> close, string message)
        {
            CloseCommand = new DelegateCommand<Window>(close, a => true);
            // Trim('\n') strips only leading and trailing line feeds, so "\nText\n" becomes
            // "Text"; message must not be null.
            Message = message.Trim('\n');
        }
    }
}
