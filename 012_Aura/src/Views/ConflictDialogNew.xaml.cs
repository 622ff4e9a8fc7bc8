using Aura.ViewModels;
using SettingsDB.Enums;
using SettingsDB.Settings;
using System.Collections.Generic;
using System.Windows;
using System;

namespace Aura.Views
{
    /// <summary>
    /// Interaction logic for ConflictDialogNew.xaml
    /// </summary>
    public partial class ConflictDialogNew : Window
    {
        /// <summary>
        ///  Set the datacontext -> ConflictCollectionVM(conflicts, modes)
        /// </summary>
        public ConflictDialogNew(IEnumerable<IBaseSettings> conflicts, IReadOnlyList<ConflictMode> modes)
        {
            // The view model is created and wired before InitializeComponent, so bindings find
            // their data context as soon as the XAML loads.
            var cVM = new ConflictCollectionVM();
            cVM.Initialize(conflicts, modes);
            cVM.RequestCloseDialog += CdVMOnRequestCloseDialog;
            DataContext = cVM;
            InitializeComponent();
        }

        /// <summary>
        /// Setting DialogResult is only valid for a window opened with ShowDialog. The view model
        /// decides the outcome and this handler passes it on before closing.
        /// </summary>
        private void CdVMOnRequestCloseDialog(object sender, RequestCloseDialogEventArgs e)
        {
            DialogResult = e.DialogResult;
            Close();
        }

        /// <summary>
        /// Delivers all settings where the user has selected an action for them.
        /// Settings without any selection will be omitted.
        /// </summary>
        public Dictionary<T, ConflictMode> GetConflicts<T>() where T : IBaseSettings
        {
            var context = DataContext as ConflictCollectionVM;
            if (context != null)
            {
                return context.GetConflicts<T>();
            }

            throw new Exception("Wrong VM type or it has not be set properly");
        }
    }
}
