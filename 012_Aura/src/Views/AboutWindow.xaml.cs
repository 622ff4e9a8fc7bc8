/*
 * Fills the About window with the name and version of the assembly that holds this window class.
 */
using System.Windows;

namespace Aura.Views
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the named Version element set here.
            Version.Text = typeof(AboutWindow).Assembly.GetName().Name + " " + typeof(AboutWindow).Assembly.GetName().Version;
        }
    }
}
