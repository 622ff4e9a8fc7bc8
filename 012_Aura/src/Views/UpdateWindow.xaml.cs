/*
 * Code-behind for the update window that loads its XAML layout.
 */
using System.Windows;

namespace Aura.Views
{
    public partial class UpdateWindow : Window
    {
        public UpdateWindow()
        {
            InitializeComponent();
        }
    }
}
