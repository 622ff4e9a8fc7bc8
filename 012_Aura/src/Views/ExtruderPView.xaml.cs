/*
 * Code-behind that only loads the XAML layout; selection behaviour is inherited from
 * SelectableUserControl.
 */
using Aura.Controls;
using Aura.ViewModels;

namespace Aura.Views
{
    /// <summary>
    ///     Interaction logic for ExtruderPView.xaml
    /// </summary>
    public partial class ExtruderPView : SelectableUserControl
    {
        #region [Construction]

        public ExtruderPView()
        {
            InitializeComponent();
        }

        #endregion

    }
}
