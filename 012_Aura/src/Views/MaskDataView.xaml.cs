using System.Windows;
using System.Windows.Controls;

namespace Aura.Views
{
	/// <summary>
	/// Interaction logic for MaskDataView.xaml
	/// </summary>
	public partial class MaskDataView : UserControl
	{
		/// <summary>
		/// Code-behind only loads the XAML; there is no logic here.
		/// </summary>
		public MaskDataView()
		{
			InitializeComponent();
		}
	}
}
