using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace Aura.Managers
{
    /// <summary>
    /// Custom behavior that works around the caret being moved to the start of the
    /// string when the textbox receives focus.
    /// </summary>
    public class PutCursorAtEndTextBoxBehavior : Behavior<UIElement>
    {
        private TextBox _textBox;

        /// <summary>
        /// Attaching to any UIElement that is not a TextBox is allowed, but then nothing is
        /// subscribed.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            _textBox = AssociatedObject as TextBox;

            if (_textBox == null)
            {
                return;
            }

            _textBox.GotFocus += TextBoxGotFocus;
        }

        protected override void OnDetaching()
        {
            if (_textBox == null)
            {
                return;
            }

            _textBox.GotFocus -= TextBoxGotFocus;

            base.OnDetaching();
        }

        /// <summary>
        /// Uses the cached TextBox, not the sender. An empty text puts the caret at index 0.
        /// </summary>
        private void TextBoxGotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            // Move cursor to the last position.
            _textBox.CaretIndex = _textBox.Text.Length;
        }
    }
}
