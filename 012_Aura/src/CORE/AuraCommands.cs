using System.Windows.Input;

namespace Aura.CORE
{
	/// <summary>
	/// Routed commands shared by the main window. Public, since XAML finds a command by its
	/// public static class and member.
	/// </summary>
	public static class AuraCommands
	{
		static AuraCommands()
		{
			// Name and text differ only in casing.
			AuraCommands.OpenAbout = new RoutedUICommand("Open about", "OpenABout", typeof(MainWindow));
		}
		public static RoutedUICommand OpenAbout { get; }
	}
}
