/*
 * Code-behind for the project update dialog that loads its XAML.
 */
using System.Windows;

namespace Aura.Views
{
    public partial class UpdateProjectToNewAPDialog : Window
    {
        public UpdateProjectToNewAPDialog()
        {
            InitializeComponent();
        }
    }
}
