/*
 * Wraps the Win32 save and open file dialogs and the model import confirmation dialog, returning
 * the dialog result together with what the user chose. If ShowDialog throws ArgumentException, the
 * file dialogs retry once from the user's Documents folder, and a second failure propagates.
 */
using Aura.Views;
using Microsoft.Win32;
using System;
using System.Windows;

namespace Aura.Util
{
    public static class DialogHelper
    {
        /// <summary>
        /// Each optional setting is applied only when given, so null keeps the dialog's own
        /// default. The path is returned only when ShowDialog gives true; a cancel or null result
        /// yields (result, null).
        /// </summary>
        public static (bool?, string) SaveFileDialog(string initialDirectory, string filter, string fileName = null, bool? overwritePromt = null, bool? createPromt = null, bool? addExtension = null)
        {
            bool? result = false;

            var dialog = new SaveFileDialog();
            dialog.InitialDirectory = initialDirectory;
            dialog.Filter = filter;
            if (fileName != null)
            {
                dialog.FileName = fileName;
            }

            if (overwritePromt.HasValue)
            {
                dialog.OverwritePrompt = overwritePromt.Value;
            }

            if (createPromt.HasValue)
            {
                dialog.CreatePrompt = createPromt.Value;
            }

            if (addExtension.HasValue)
            {
                dialog.AddExtension = addExtension.Value;
            }

            try
            {
                result = dialog.ShowDialog();
            }
            catch (ArgumentException)
            {
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                result = dialog.ShowDialog();
            }

            return (result, result.GetValueOrDefault() ? dialog.FileName : null);
        }

        /// <summary>
        /// Follows the same retry and result rule as SaveFileDialog; FileNames holds one entry
        /// unless allowMutiselect lets the user pick several.
        /// </summary>
        public static (bool?, string[]) OpenFileDialog(string initialDirectory, string filter, bool allowMutiselect)
        {
            bool? result = false;

            var dialog = new OpenFileDialog()
            {
                InitialDirectory = initialDirectory,
                Multiselect = allowMutiselect,
                Filter = filter
            };

            try
            {
                result = dialog.ShowDialog();
            }
            catch (ArgumentException)
            {
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                result = dialog.ShowDialog();
            }

            return (result, result.GetValueOrDefault() ? dialog.FileNames : null);
        }

        /// <summary>
        /// The dialog is owned by the application's main window. Its two flags are read only after
        /// it returns true, and any other result gives (false, false).
        /// </summary>
        public static (Boolean IsMovedOntoPlatform, Boolean IsMovedPlatformCenter) OpenModelImportConfirmationDialog()
        {
            var importDialog = new ImportConfirmationDialog();
            importDialog.Owner = Application.Current.MainWindow;

            if (importDialog.ShowDialog().GetValueOrDefault())
            {
                return (IsMovedOntoPlatform: importDialog.IsMovedOntoPlatform, IsMovedPlatformCenter: importDialog.IsMovedPlatformCenter);
            }

            return (IsMovedOntoPlatform: false, IsMovedPlatformCenter: false);
        }
    }
}
