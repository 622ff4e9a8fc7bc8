/*
 * Carries the bool result a dialog should close with.
 */
using System;
namespace Aura.ViewModels
{
	public class RequestCloseDialogEventArgs : EventArgs
	{
		public bool DialogResult { get; set; }

		public RequestCloseDialogEventArgs(bool dialogresult)
		{
			DialogResult = dialogresult;
		}
	}
}
