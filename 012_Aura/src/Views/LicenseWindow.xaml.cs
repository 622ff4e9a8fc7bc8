/*
 * Code-behind for the licence window that loads its XAML layout.
 */
using System.Windows;

namespace Aura.Views
{
    public partial class LicenseWindow : Window
    {
        public LicenseWindow()
        {
            InitializeComponent();
        }
    }
}
