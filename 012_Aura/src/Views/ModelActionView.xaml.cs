/*
 * Code-behind for a user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Aura.Views
{
  public partial class ModelActionView : UserControl
  {
    public ModelActionView()
    {
      InitializeComponent();
    }
  }
}
