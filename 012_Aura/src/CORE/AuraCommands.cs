using System.Windows.Input;

namespace Aura.CORE
{
	/// <summary>
	/// Routed commands shared by the main window.
	/// </summary>
	internal static class AuraCommands
	{
		static AuraCommands()
		{
			// Name and text differ only in casing.
			AuraCommands.OpenAbout = new RoutedUICommand("Open about", "OpenABout", typeof(MainWindow));
		}
		internal static RoutedUICommand OpenAbout { get; }
	}
}
