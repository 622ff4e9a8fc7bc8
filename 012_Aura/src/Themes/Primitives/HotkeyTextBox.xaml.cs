/*
 * Implements a hotkey capture field: focusing the inner TextBox puts the control into listening
 * mode, and the next non-modifier key press is combined with the currently held modifiers into a
 * Gesture. A captured gesture always goes to DisplayValue, while Value, the committed hotkey,
 * changes only when InvalidHotkeyRule accepts it; a rejected gesture is instead marked as a
 * validation error on the TextBox's multi-binding. Changes to Value are mirrored into
 * DisplayValue, and losing focus with an error showing restores the text from Value. The handlers
 * are attached in OnApplyTemplate, so nothing is captured before the template part is found.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Commands;
using Aura.Managers;

namespace Aura.Themes.Primitives
{
    /// <summary>
    /// Logica di interazione per HotkeyTextBox.xaml
    /// </summary>
    public partial class HotkeyTextBox : UserControl
    {
        public static DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(Gesture), typeof(HotkeyTextBox), new PropertyMetadata(new Gesture(), ValueChangedCallback));
        public static DependencyProperty DisplayValueProperty = DependencyProperty.Register("DisplayValue", typeof(Gesture), typeof(HotkeyTextBox), new PropertyMetadata(new Gesture()));
        public static DependencyProperty IsListeningProperty = DependencyProperty.Register("IsListening", typeof(bool), typeof(HotkeyTextBox), new PropertyMetadata(false));
        public static readonly DependencyProperty RemoveCommandProperty = DependencyProperty.Register("RemoveCommand", typeof(DelegateCommand), typeof(HotkeyTextBox), null);

        private static void ValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HotkeyTextBox)d).OnValueChangedCallback(d, e);
        }

        /// <summary>
        /// Mirrors Value into DisplayValue, skipping the write when they are already equal, so
        /// setting or clearing Value from outside also replaces what the field shows, such as a
        /// rejected gesture left on display.
        /// </summary>
        private void OnValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Gesture newValue = (Gesture)e.NewValue;
            if (!DisplayValue.Equals(newValue))
                DisplayValue = newValue;
        }
        private TextBox _textTextBox;
        private readonly InvalidHotkeyRule _validationRule = new InvalidHotkeyRule();
        public HotkeyTextBox()
        {
            InitializeComponent();
            // Created per instance with CanExecute always true, so the remove action is available
            // whether or not a hotkey is set.
            RemoveCommand = new DelegateCommand(RemoveCommandExecute, () => true);
        }

        public Gesture Value
        {
            get { return (Gesture)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Gesture DisplayValue
        {
            get { return (Gesture)GetValue(DisplayValueProperty); }
            set { SetValue(DisplayValueProperty, value); }
        }

        public bool IsListening
        {
            get { return (bool)GetValue(IsListeningProperty); }
            set { SetValue(IsListeningProperty, value); }
        }

        public DelegateCommand RemoveCommand
        {
            get { return (DelegateCommand)GetValue(RemoveCommandProperty); }
            set { SetValue(RemoveCommandProperty, value); }
        }

        public static DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(Style), typeof(HotkeyTextBox));

        public Style TextStyle
        {
            get { return (Style)GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Looks the TextBox up by its template part name; if the template has no part with
            // that name and type, no handlers are attached and key presses are not captured.
            _textTextBox = GetTemplateChild("PART_TextBox") as TextBox;
            if (_textTextBox == null)
                return;
            _textTextBox.GotKeyboardFocus += TextBoxGotKeyboardFocus;
            _textTextBox.LostFocus += TextBoxLostFocus;
            _textTextBox.PreviewKeyDown += TextBoxPreviewKeyDown;
        }

        #region Event Handler

        private void TextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            //
            // Don't process modifier-only key strokes
            //
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            // With Alt held, WPF reports Key.System and puts the real key in SystemKey, hence the
            // swap above. Bare modifier presses return early and leave listening mode on, so
            // pressing Ctrl and then S produces Ctrl+S rather than a gesture of Ctrl alone.
            if ((key == Key.LeftAlt) ||
                (key == Key.RightAlt) ||
                (key == Key.LeftShift) ||
                (key == Key.RightShift) ||
                (key == Key.LeftCtrl) ||
                (key == Key.RightCtrl) ||
                (key == Key.LWin) ||
                (key == Key.RWin))
            {
                return;
            }

            // 
            // Determine the modifiers pressed, just in case we're searching for a modifier-only key sequence
            //
            ModifierKeys modifiers = ModifierKeys.None;
            // Modifier state is read from the live keyboard rather than from the event. Example:
            // holding Ctrl and Shift while pressing F5 gives key F5 with modifiers Control |
            // Shift.
            if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
                modifiers |= ModifierKeys.Alt;
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                modifiers |= ModifierKeys.Shift;
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                modifiers |= ModifierKeys.Control;
            if (Keyboard.IsKeyDown(Key.LWin) || Keyboard.IsKeyDown(Key.RWin))
                modifiers |= ModifierKeys.Windows;

            var newValue = new Gesture(key, modifiers);
            // The capture is shown and listening ends before validation, so a rejected gesture
            // stays visible alongside its error.
            DisplayValue = newValue;
            IsListening = false;

            ValidationResult validation = _validationRule.Validate(newValue, CultureInfo.InvariantCulture);
            // Validation errors are attached to the multi-binding behind the TextBox's Text, which
            // is also what ClearInvalid removes them from.
            var bindingExpression = System.Windows.Data.BindingOperations.GetMultiBindingExpression(_textTextBox, TextBox.TextProperty);

            // Re-entering the already committed gesture counts as success even if the rule would
            // reject it, and only clears any error left from an earlier attempt.
            if (newValue.Equals(Value))
            {
                Validation.ClearInvalid(bindingExpression);
                return;
            }

            if (validation.IsValid)
            {
                Value = newValue;
                Validation.ClearInvalid(bindingExpression);
                return;
            }

            // On rejection Value keeps its previous gesture, and the error carries the rule's
            // ErrorContent.
            var validationError = new ValidationError(_validationRule, bindingExpression) { ErrorContent = validation.ErrorContent };
            Validation.MarkInvalid(bindingExpression, validationError);
        }

        private void TextBoxGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Entering the field starts listening; the guard skips rewriting the property when it
            // is already true.
            if (IsListening)
                return;
            IsListening = true;
        }

        private void TextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Still listening means no key was captured, so leaving just ends listening mode.
            // Otherwise a rejected gesture still on display is replaced by the text of the
            // committed Value and its error is cleared.
            if (IsListening)
            {
                IsListening = false;
                return;
            }
            if (Validation.GetHasError(_textTextBox))
            {
                _textTextBox.Text = Value.ToString();
                Validation.ClearInvalid(System.Windows.Data.BindingOperations.GetMultiBindingExpression(_textTextBox, TextBox.TextProperty));
            }
        }

        /// <summary>
        /// Stops listening and commits an empty Gesture; the Value callback then updates
        /// DisplayValue to match.
        /// </summary>
        private void RemoveCommandExecute()
        {
            IsListening = false;
            Value = new Gesture();
        }

        #endregion
    }
}
