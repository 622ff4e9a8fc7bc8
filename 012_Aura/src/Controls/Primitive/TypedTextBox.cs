/*
 * Numeric input control whose template must supply a TextBox named PART_TextBox. When the template
 * is applied, that box's text is bound two-way to Value and checked on every keystroke by an
 * integer or decimal rule chosen from BoxType. The box's read-only state follows IsReadOnly, and
 * HasError mirrors the box's validation state so owners can react to bad text. Without that
 * template part the control binds nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Aura.Controls.ValidationRules;

namespace Aura.Controls.Primitive
{
    /// <summary>
    /// Numeric input box: the template's PART_TextBox edits Value, and its text is checked for
    /// the type that BoxType names (whole or decimal).
    /// </summary>
    public class TypedTextBox : Control
    {
        /// <summary>
        /// Defaults to INTEGERS; its change callback swaps the rule that OnApplyTemplate attaches
        /// to the text binding.
        /// </summary>
        public static readonly DependencyProperty BoxTypeProperty =
            DependencyProperty.Register("BoxType",
                typeof(BoxType),
                typeof(TypedTextBox),
                new PropertyMetadata(BoxType.INTEGERS, PropertyChangedBoxType));

        public BoxType BoxType
        {
            get => (BoxType) GetValue(BoxTypeProperty);
            set => SetValue(BoxTypeProperty, value);
        }

        /// <summary>
        /// Binds two-way by default, so a binding on Value that gives no Mode still receives what
        /// the user types.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                typeof(double),
                typeof(TypedTextBox),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public double Value
        {
            get => (double) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly",
                typeof(bool),
                typeof(TypedTextBox),
                new PropertyMetadata(false));

        public bool IsReadOnly
        {
            get => (bool) GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// No default is given, so it reads false until the binding made in OnApplyTemplate sets
        /// it.
        /// </summary>
        public static readonly DependencyProperty HasErrorProperty =
            DependencyProperty.Register("HasError",
                typeof(bool),
                typeof(TypedTextBox));

        public bool HasError
        {
            get => (bool) GetValue(HasErrorProperty);
            set => SetValue(HasErrorProperty, value);
        }

        /// <summary>
        /// Points the default style key at this type, so the theme style holding the template with
        /// PART_TextBox is applied.
        /// </summary>
        static TypedTextBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TypedTextBox), new FrameworkPropertyMetadata(typeof(TypedTextBox)));
        }

        protected TextBox _textTextBox;

        /// <summary>
        /// Starts as the integer rule to match the BoxType default.
        /// </summary>
        private ValidationRule _typeValidationRule = new IsIntRule();

        private static void PropertyChangedBoxType(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (TypedTextBox) d;
            // DOUBLES gives IsDoubleRule; any other value gives IsIntRule.
            box._typeValidationRule = (BoxType) e.NewValue == BoxType.DOUBLES ? new IsDoubleRule() : new IsIntRule();
        }

        /// <summary>
        /// Without PART_TextBox in the template nothing is bound.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _textTextBox = GetTemplateChild("PART_TextBox") as TextBox;

            if (_textTextBox == null)
                return;

            // With PropertyChanged each keystroke is validated. Text such as 1.5 fails the integer
            // rule and is not written to Value, which keeps its last valid number.
            _textTextBox.SetBinding(TextBox.TextProperty, new Binding()
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath(nameof(Value)),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                ValidationRules = { _typeValidationRule },
            });
            _textTextBox.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding()
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Path = new PropertyPath(nameof(IsReadOnly)),
            });
            // The source is the inner box, so HasError is true while its text fails the rule.
            SetBinding(HasErrorProperty, new Binding()
            {
                Source = _textTextBox,
                Path = new PropertyPath("(Validation.HasError)"),
                Mode = BindingMode.OneWay
            });
        }
    }
}
