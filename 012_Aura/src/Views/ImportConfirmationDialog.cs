using System.Windows;
using Aura.ViewModels;

namespace Aura.Views
{
    /// <summary>
    /// Interaction logic for ImportConfirmationDialog.xaml
    /// </summary>
    public partial class ImportConfirmationDialog
    {

        #region Properties

        /// <summary>
        /// Read these only after ShowDialog returned true; on cancel both stay false.
        /// </summary>
        public bool IsMovedOntoPlatform { get; private set; }
        public bool IsMovedPlatformCenter { get; private set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportConfirmationDialog"/> class.
        /// </summary>
        public ImportConfirmationDialog()
        {
            InitializeComponent();

            // The view model gets both callbacks, so the dialog closes only through them.
            ImportConfirmationDialogVM viewModel = new ImportConfirmationDialogVM(OnConfirmationBtnClick, OnCancelBtnClick);
            DataContext = viewModel;
        }

        /// <summary>
        /// Event that occurs on Confirm button click.
        /// </summary>
        /// <param name="isMovedOntoPlatform">Indicates whether to move models onto platform.</param>
        /// <param name="isMovedPlatformCenter">Indicates whether to move models platform center.</param>
        private void OnConfirmationBtnClick(bool isMovedOntoPlatform, bool isMovedPlatformCenter)
        {
            // The flags are stored before DialogResult is set so they are ready when ShowDialog
            // returns.
            this.IsMovedOntoPlatform = isMovedOntoPlatform;
            this.IsMovedPlatformCenter = isMovedPlatformCenter;
            // Setting DialogResult works only on a window opened with ShowDialog; otherwise WPF
            // throws.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Event that occurs on Cancel button click.
        /// </summary>
        private void OnCancelBtnClick()
        {
            DialogResult = false;
            Close();
        }
    }
}
