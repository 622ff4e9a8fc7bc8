/*
 * Turns the welcome window's callbacks into Prism DelegateCommands. Each open command runs its
 * dialog first, and only when the dialog confirms does it close the welcome window and pass the
 * result on. A cancelled dialog therefore leaves the window open. The update and trial commands
 * close the window without asking.
 */
using System;
using Prism.Commands;

namespace Aura.CORE
{
	public class WelcomeWindowCommands
	{
		/// <summary>
		/// The command lambdas capture the callbacks and call them on every execute.
		/// closeWelcomeWindow is exposed as given and reused by every handler below.
		/// </summary>
		public WelcomeWindowCommands(Func<bool> openNewProjectDialog, Action openNewProject, Func<ValueTuple<bool, string[]>> openModelsDialog, Action<string[]> openModels, Func<string> openProjectDialog, Action<string> openProject, Func<bool> saveProjectIfChangedDialog, DelegateCommand closeWelcomeWindow, Action openUpdateWindow, Action activateTrial, Action openLicenseWindow)
		{
			this.OpenNewProjectCommand = new DelegateCommand(delegate()
			{
				this.OpenNewProjectExecute(openNewProjectDialog, openNewProject);
			});
			this.OpenModelCommand = new DelegateCommand(delegate()
			{
				this.OpenModelsExecute(openModelsDialog, openModels);
			});
			this.OpenProjectCommand = new DelegateCommand(delegate()
			{
				this.OpenProjectExecute(openProjectDialog, openProject);
			});
			this.OpenProjectByPath = new DelegateCommand<string>(delegate(string path)
			{
				this.OpenProjectByPathExecute(saveProjectIfChangedDialog, openProject, path);
			});
			this.CloseWelcomeWindow = closeWelcomeWindow;
			this.OpenUpdateWindow = new DelegateCommand(delegate()
			{
				this.OpenUpdateWindowExecute(openUpdateWindow);
			});
			this.ActivateTrialCommand = new DelegateCommand(delegate()
			{
				this.ActivateTrialExecute(activateTrial, openLicenseWindow);
			});
		}
		private void OpenNewProjectExecute(Func<bool> openNewProjectDialog, Action openNewProject)
		{
			if (openNewProjectDialog())
			{
				this.CloseWelcomeWindow.Execute();
				openNewProject();
			}
		}
		/// <summary>
		/// Item1 reports whether the dialog was confirmed, and Item2 holds the chosen paths, which
		/// are passed to openModels.
		/// </summary>
		private void OpenModelsExecute(Func<ValueTuple<bool, string[]>> openModelDialog, Action<string[]> openModels)
		{
			ValueTuple<bool, string[]> dialogRes = openModelDialog();
			if (dialogRes.Item1)
			{
				this.CloseWelcomeWindow.Execute();
				openModels(dialogRes.Item2);
			}
		}
		private void OpenProjectExecute(Func<string> openProjectDialog, Action<string> openProject)
		{
			// A null path means the dialog was cancelled.
			string path = openProjectDialog();
			if (path != null)
			{
				this.CloseWelcomeWindow.Execute();
				openProject(path);
			}
		}
		/// <summary>
		/// The path arrives as the command parameter. The dialog here only offers to save pending
		/// changes, and it must return true for the project to open.
		/// </summary>
		private void OpenProjectByPathExecute(Func<bool> saveProjectIfChangedDialog, Action<string> openProject, string path)
		{
			if (saveProjectIfChangedDialog())
			{
				this.CloseWelcomeWindow.Execute();
				openProject(path);
			}
		}
		private void OpenUpdateWindowExecute(Action openUpdateWindow)
		{
			this.CloseWelcomeWindow.Execute();
			openUpdateWindow();
		}
		private void ActivateTrialExecute(Action activateTrial, Action openLicenseWindow)
		{
			// Activation runs before the window closes, and the license window opens last.
			activateTrial();
			this.CloseWelcomeWindow.Execute();
			openLicenseWindow();
		}
		public DelegateCommand OpenNewProjectCommand { get; }
		public DelegateCommand OpenModelCommand { get; }
		public DelegateCommand OpenProjectCommand { get; }
		public DelegateCommand<string> OpenProjectByPath { get; }
		public DelegateCommand CloseWelcomeWindow { get; }
		public DelegateCommand OpenUpdateWindow { get; }
		public DelegateCommand ActivateTrialCommand { get; }
	}
}
