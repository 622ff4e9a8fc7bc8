/*
 * Adds an attached property that, set true on a Window, makes the Escape key close every open
 * window of the application except the main window.
 */
using System.Windows;
using System.Windows.Input;
using Window = System.Windows.Window;

namespace Aura.Util
{
    public static class PreivewKeyActionBehaviors
    {
        public static readonly DependencyProperty EnableEscKeyCloseProperty =
            DependencyProperty.RegisterAttached(
                "EnableEscKeyClose",
                typeof(bool),
                typeof(PreivewKeyActionBehaviors),
                new PropertyMetadata(false, OnEnableEscKeyCloseChanged));

        public static void SetEnableEscKeyClose(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableEscKeyCloseProperty, value);
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so true subscribes and false
        /// unsubscribes the key handler; objects that are not Windows are ignored.
        /// </summary>
        private static void OnEnableEscKeyCloseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
            {
                if ((bool)e.NewValue)
                {
                    window.PreviewKeyDown += Window_PreviewKeyDown;
                }
                else
                {
                    window.PreviewKeyDown -= Window_PreviewKeyDown;
                }
            }
        }

        private static void Window_PreviewKeyDown(object sender, KeyEventArgs args)
        {
            if (args.Key != Key.Escape)
            {
                return;
            }

            // Escape in any window with the property closes all application windows other than
            // MainWindow, including the one that received the key; the event is not marked
            // handled.
            Window mainWindow = Application.Current.MainWindow;

            foreach (Window w in Application.Current.Windows)
            {
                if (w != mainWindow)
                {
                    w.Close();
                }
            }
        }
    }
}
