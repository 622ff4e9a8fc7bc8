using System.Windows;
using System.Windows.Controls;

namespace Aura.Views
{
	/// <summary>
	/// Interaction logic for CodeViewerViewControls.xaml
	/// </summary>
	internal partial class CodeViewSliders : UserControl
	{
		/// <summary>
		/// Code-behind only loads the XAML; there is no logic here.
		/// </summary>
		public CodeViewSliders()
		{
			InitializeComponent();
		}
	}
}
