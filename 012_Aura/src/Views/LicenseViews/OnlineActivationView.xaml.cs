/*
 * Code-behind for the online activation view, whose constructor only loads its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Aura.Views.LicenseViews
{
    /// <summary>
    ///     Логика взаимодействия для OnlineActivationView.xaml
    /// </summary>
    public partial class OnlineActivationView : UserControl
    {
        public OnlineActivationView()
        {
            InitializeComponent();
        }
    }
}
