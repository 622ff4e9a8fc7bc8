/*
 * Shows a message dialog whose text the constructor replaces only when a header is passed; the OK
 * button closes the hosting window.
 */
using System.Windows;
using System.Windows.Controls;

namespace Aura.Themes
{
    public partial class InformationDialog : Window
    {
        public InformationDialog(string newHeader = null)
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates the InformationMessage element this
            // assigns to.
            if (newHeader is not null)
            {
                InformationMessage.Text = newHeader;
            }
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            window?.Close();
        }
    }
}
