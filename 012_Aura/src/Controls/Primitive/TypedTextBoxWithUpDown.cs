/*
 * Adds keyboard stepping to TypedTextBox. After the base template is applied, arrow keys in the
 * inner text box run optional commands: Up or Right runs the up command, and Down or Left runs the
 * down one. Each command runs only when it is set and CanExecute returns true.
 */
using System.Windows;
using System.Windows.Input;
using Prism.Commands;

namespace Aura.Controls.Primitive
{
    public class TypedTextBoxWithUpDown : TypedTextBox
    {
        public static readonly DependencyProperty UpValueCommandProperty = DependencyProperty.Register(
            "UpValueCommand",
            typeof(DelegateCommand),
            typeof(TypedTextBox),
            new PropertyMetadata(null));

        public DelegateCommand UpValueCommand
        {
            get => (DelegateCommand) GetValue(UpValueCommandProperty);
            set => SetValue(UpValueCommandProperty, value);
        }

        public static readonly DependencyProperty DownValueCommandProperty =
            DependencyProperty.Register("DownValueCommand",
                typeof(DelegateCommand),
                typeof(TypedTextBox),
                new PropertyMetadata(null));

        public DelegateCommand DownValueCommand
        {
            get => (DelegateCommand) GetValue(DownValueCommandProperty);
            set => SetValue(DownValueCommandProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Needs base.OnApplyTemplate to run first, because that is where _textTextBox gets its
            // value.
            _textTextBox.PreviewKeyDown += TextBoxOnKeyDown;
        }

        /// <summary>
        /// Runs on PreviewKeyDown, so a command fires before the text box handles the key. The
        /// event is not marked handled, so Left and Right still move the caret after stepping.
        /// </summary>
        private void TextBoxOnKeyDown(object o, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Right)
            {
                if (UpValueCommand != null)
                {
                    if (UpValueCommand.CanExecute())
                    {
                        UpValueCommand.Execute();
                    }
                }
            }
            if (e.Key == Key.Down || e.Key == Key.Left)
            {
                if (DownValueCommand != null)
                {
                    if (DownValueCommand.CanExecute())
                    {
                        DownValueCommand.Execute();
                    }
                }
            }
        }
    }
}
