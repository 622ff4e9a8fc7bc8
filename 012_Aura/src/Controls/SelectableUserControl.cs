using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Aura.Controls
{
    /// <summary>
    /// A user control that becomes selected when it is clicked; its style can show the selection.
    /// </summary>
    public class SelectableUserControl : UserControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(SelectableUserControl), new PropertyMetadata(false));

        public bool IsSelected
        {
            get => (bool) GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            IsSelected = true;
        }
    }
}
