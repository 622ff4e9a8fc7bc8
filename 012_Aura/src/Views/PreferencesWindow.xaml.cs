/*
 * Code-behind for the preferences window that loads its XAML layout.
 */
using System.Windows;

namespace Aura.Views
{
    public partial class PreferencesWindow : Window
    {
        public PreferencesWindow()
        {
            InitializeComponent();
        }
    }
}
