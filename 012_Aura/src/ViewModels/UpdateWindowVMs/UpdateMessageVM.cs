/*
 * Shows a plain update message with a close command. Leading and trailing newline characters are
 * removed from the message, and a null message throws a NullReferenceException at the Trim call.
 */
using Prism.Commands;
using System;
using System.Windows;

namespace Aura.ViewModels.UpdateWindowVMs {
    public class UpdateMessageVM {
        #region Properties

        public string Message { get; private set; }

        public DelegateCommand<Window> CloseCommand { get; private set; }

        #endregion

        #region Constructors
        public UpdateMessageVM(Action<Window> close, string message) {
            Message = message;
            CloseCommand = new DelegateCommand<Window>(close, _ => { return true; });
            Message = message.Trim('\n');
        }
        #endregion
    }
}
