/*
 * Code-behind for a status bar control that only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Aura.Views
{
  public partial class StatusBarView : UserControl
  {
    public StatusBarView()
    {
      InitializeComponent();
    }
  }
}
