/*
 * Code-behind for the welcome window that loads its XAML layout.
 */
using System.Windows;

namespace Aura.Views
{
    public partial class WelcomeWindow : Window
    {
        public WelcomeWindow()
        {
            InitializeComponent();
        }
    }
}
