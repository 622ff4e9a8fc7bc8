/*
 * Lets a view model ask its dialog to close by raising an event.
 */
using System;

namespace Aura.ViewModels
{
    public interface IDialogResultVMHelper
    {
        event EventHandler<RequestCloseDialogEventArgs> RequestCloseDialog;
    }
}
