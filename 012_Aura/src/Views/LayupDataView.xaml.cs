/*
 * Code-behind that only loads the XAML layout; it keeps no state, handlers or disposal logic of
 * its own.
 */
using Aura.Controls;
using Aura.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Aura.Views
{
    /// <summary>
    /// Interaction logic for LayupDataView.xaml
    /// </summary>
    public partial class LayupDataView : UserControl
    {
        #region [Construction]

        public LayupDataView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
