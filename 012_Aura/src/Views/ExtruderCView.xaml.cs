/*
 * Code-behind that only loads the XAML layout; selection behaviour comes from the
 * SelectableUserControl base class.
 */
using Aura.Controls;
using Aura.ViewModels;
using System.Windows;

namespace Aura.Views
{
    /// <summary>
    ///     Interaction logic for ExtruderCView.xaml
    /// </summary>
    public partial class ExtruderCView : SelectableUserControl
    {
        #region [Construction]

        public ExtruderCView()
        {
            InitializeComponent();
        }

        #endregion

    }
}
