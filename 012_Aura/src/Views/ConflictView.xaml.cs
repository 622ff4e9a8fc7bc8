/*
 * Code-behind for a conflict user control whose only added code is a bindable Header string,
 * stored as a dependency property so XAML can set, style or bind it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Aura.Views
{
    /// <summary>
    /// Interaction logic for ConflictView.xaml
    /// </summary>
    public partial class ConflictView : UserControl
    {
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Registered under the name "Header" with a null default until a value is set.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(string), typeof(ConflictView), new PropertyMetadata(default(string)));
        #region [Construction]

        public ConflictView()
        {
            InitializeComponent();
        }

        #endregion

    }
}
