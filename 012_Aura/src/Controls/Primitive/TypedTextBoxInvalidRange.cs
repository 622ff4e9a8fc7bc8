/*
 * A numeric input control that keeps a double Value and its text form ValueString in step, and
 * validates typed text through the template's PART_TextBox. The constructor binds ValueString to
 * Value on the control itself, guarded by a small-change rule. OnApplyTemplate binds the inner
 * text box's Text to ValueString, guarded by a symmetric invalid-range rule and an integer or
 * double type rule. Property-change callbacks push BoxType, InvalidRangeBound, MinimumStepValue
 * and Value into those rule objects, and the text box's Validation.HasError flows back through
 * HasErrorDescriptor into HasError. Typed text thus passes the range and type rules, then the
 * small-change rule, before Value changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Aura.Controls.ValidationRules;

namespace Aura.Controls.Primitive
{
    public class TypedTextBoxInvalidRange : Control
    {
        /// <summary>
        /// Shared by the ValueString-to-Value binding and by the MinimumStepValue and Value
        /// callbacks, which update its MinStepValue and OldValue in place.
        /// </summary>
        private Aura.Controls.ValidationRules.SmallChangeValueRule _smallChangeValueRule;

        public BoxType BoxType
        {
            get => (BoxType) GetValue(BoxTypeProperty);
            set => SetValue(BoxTypeProperty, value);
        }
        /// <summary>
        /// Chooses the type rule for the text box. Set it before the template is applied:
        /// OnApplyTemplate copies the current rule object into the binding's rule list, and later
        /// swaps of the field do not reach that list.
        /// </summary>
        public static DependencyProperty BoxTypeProperty =
            DependencyProperty.Register("BoxType", 
                typeof(BoxType), 
                typeof(TypedTextBoxInvalidRange), 
                new PropertyMetadata(BoxType.INTEGERS,
                    PropertyChangedBoxType));


        public static readonly DependencyProperty HasErrorProperty =
            DependencyProperty.Register("HasError",
                typeof(bool),
                typeof(TypedTextBoxInvalidRange));

        public bool HasError
        {
            get => (bool) GetValue(HasErrorProperty);
            set => SetValue(HasErrorProperty, value);
        }

        /// <summary>
        /// Binding target for the inner text box's Validation.HasError; its callback copies each
        /// new value into HasError.
        /// </summary>
        public static readonly DependencyProperty HasErrorDescriptorProperty = 
            DependencyProperty.Register("HasErrorDescriptor", 
                typeof(bool),
                typeof(TypedTextBoxInvalidRange),
                new PropertyMetadata(false, 
                    PropertyChangedHasErrorDescriptorProperty));

        public bool HasErrorDescriptor
        {
            get => (bool) GetValue(HasErrorDescriptorProperty);
            set => SetValue(HasErrorDescriptorProperty, value);
        }

        public static DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle",
            typeof(Style), typeof(TypedTextBoxInvalidRange));

        public Style TextStyle
        {
            get => (Style) GetValue(TextStyleProperty);
            set => SetValue(TextStyleProperty, value);
        }

        public static readonly DependencyProperty MinimumStepValueProperty =
            DependencyProperty.Register("MinimumStepValue",
                typeof(double),
                typeof(TypedTextBoxInvalidRange),
                new PropertyMetadata((double) 0, 
                    PropertyChangedMinimumStepValue));
        public double MinimumStepValue
        {
            get => (double) GetValue(MinimumStepValueProperty);
            set => SetValue(MinimumStepValueProperty, value);
        }
        
        public static DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly",
                typeof(bool),
                typeof(TypedTextBoxInvalidRange),
                new PropertyMetadata(false));

        public bool IsReadOnly
        {
            get => (bool) GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                typeof(double),
                typeof(TypedTextBoxInvalidRange),
                new PropertyMetadata(0.0,
                    PropertyChangedValue));

        public double Value
        {
            get => (double) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public static DependencyProperty ValueStringProperty =
            DependencyProperty.Register("ValueString",
                typeof(string),
                typeof(TypedTextBoxInvalidRange),
                new PropertyMetadata(string.Empty));

        public string ValueString
        {
            get => (string) GetValue(ValueStringProperty);
            set => SetValue(ValueStringProperty, value);
        }

        /// <summary>
        /// The callback mutates the rule object that the text binding already holds, so a changed
        /// bound takes effect at the next validation, even after the template is applied.
        /// </summary>
        public static readonly DependencyProperty InvalidRangeBoundProperty =
            DependencyProperty.Register("InvalidRangeBound",
                typeof(double),
                typeof(TypedTextBoxInvalidRange),
                new PropertyMetadata((double) 0, PropertyChangedMaxInvalidRangeBorder));

        public double InvalidRangeBound
        {
            get => (double) GetValue(InvalidRangeBoundProperty);
            set => SetValue(InvalidRangeBoundProperty, value);
        }

        static TypedTextBoxInvalidRange()
        {
            // Uses the style keyed to this type and keeps the control itself unfocusable, so focus
            // lands on the inner text box. Tab navigation stays local to its content.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TypedTextBoxInvalidRange), new FrameworkPropertyMetadata(typeof(TypedTextBoxInvalidRange)));
            UIElement.FocusableProperty.OverrideMetadata(typeof(TypedTextBoxInvalidRange), new FrameworkPropertyMetadata(false));
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(TypedTextBoxInvalidRange), new FrameworkPropertyMetadata(KeyboardNavigationMode.Local));
        }

        public TypedTextBoxInvalidRange()
        {
            // Matches the BoxType default INTEGERS; no change callback runs for a default value,
            // so this assignment is what sets the initial type rule.
            _typeValidationRule = new IsIntRule();
            // InvalidRangeBound still holds its default 0 here, so the range starts as -0 to 0
            // until the bound changes. RawProposedValue runs the rule on the raw text before
            // conversion. ValidatesOnTargetUpdated also checks text pushed in from ValueString,
            // not only user edits.
            _invalidRangeRule = new InvalidRangeRule()
            {
                Minimum = -InvalidRangeBound,
                Maximum = InvalidRangeBound,
                ValidatesOnTargetUpdated = true,
                ValidationStep = ValidationStep.RawProposedValue,
            };
            _smallChangeValueRule = new SmallChangeValueRule();

            // ValueString mirrors Value through a binding on the control itself. Text flowing back
            // from ValueString must pass the small-change rule and the binding's default
            // string-to-double conversion before it reaches Value.
            var binding = new Binding()
            {
                RelativeSource = RelativeSource.Self,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath(nameof(Value)),
                ValidationRules = { _smallChangeValueRule }
            };
            SetBinding(ValueStringProperty, binding);
        }
        
        private static void PropertyChangedBoxType(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TypedTextBoxInvalidRange)d).OnPropertyChangedBoxType(d, e);
        }

        private void OnPropertyChangedBoxType(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Values other than INTEGERS and DOUBLES leave the current type rule in place.
            if (e.NewValue.Equals(BoxType.INTEGERS))
            {
                _typeValidationRule = new IsIntRule();
            }
            if (e.NewValue.Equals(BoxType.DOUBLES))
            {
                _typeValidationRule = new IsDoubleRule();
            }
        }

        private static void PropertyChangedHasErrorDescriptorProperty(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TypedTextBoxInvalidRange)d).OnPropertyChangedHasErrorDescriptorProperty(d, e);
        }

        private void OnPropertyChangedHasErrorDescriptorProperty(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // HasError follows the descriptor only when the descriptor changes; a value set on
            // HasError directly stays until the next validation change.
            HasError = (bool) e.NewValue;
        }

        private static void PropertyChangedMinimumStepValue(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TypedTextBoxInvalidRange)d).OnPropertyChangedMinimumStepValue(d, e);
        }

        private void OnPropertyChangedMinimumStepValue(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Updates the shared rule in place, so the existing ValueString binding uses the new
            // step at once.
            _smallChangeValueRule.MinStepValue = (double) e.NewValue;
        }
        
        private static void PropertyChangedValue(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TypedTextBoxInvalidRange)d).OnPropertyChangedValue(d, e);
        }

        private void OnPropertyChangedValue(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Keeps the rule's OldValue equal to the latest Value, whether that value came from
            // typed text or from outside.
            _smallChangeValueRule.OldValue = (double) e.NewValue;
        }

        private static void PropertyChangedMaxInvalidRangeBorder(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TypedTextBoxInvalidRange)d).OnPropertyChangedMaxInvalidRangeBorder(d, e);
        }

        private void OnPropertyChangedMaxInvalidRangeBorder(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The sign of the bound is dropped: for a bound of -5 or 5, Maximum becomes 5 and
            // Minimum becomes -5.
            _invalidRangeRule.Maximum = System.Math.Abs((double) e.NewValue);
            _invalidRangeRule.Minimum = -1 * System.Math.Abs((double) e.NewValue);
        }

        private TextBox _textTextBox;
        
        private InvalidRangeRule _invalidRangeRule;
        private ValidationRule _typeValidationRule;
        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _textTextBox = GetTemplateChild("PART_TextBox") as TextBox;

            // Without a PART_TextBox none of the bindings below exist, so text is never validated
            // and HasErrorDescriptor keeps its default false.
            if (_textTextBox == null)
                return;

            // Pushes on every keystroke with no delay. The range rule is listed before the type
            // rule, and exceptions and data-error interface errors also mark the text box invalid.
            var outputBindign = new Binding()
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath(nameof(ValueString)),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                ValidationRules = { _invalidRangeRule, _typeValidationRule},
                ValidatesOnExceptions = true,
                ValidatesOnDataErrors = true,
                ValidatesOnNotifyDataErrors = true,
                Delay = 0,
            };

            // Default mode for IsReadOnly, so the text box follows the control's IsReadOnly.
            var readOnlybinding = new Binding()
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Path = new PropertyPath(nameof(IsReadOnly)),
            };

            _textTextBox.SetBinding(TextBox.TextProperty, outputBindign);
            _textTextBox.SetBinding(TextBoxBase.IsReadOnlyProperty, readOnlybinding);

            // Reads the attached Validation.HasError from the text box; one-way, since that
            // property is read-only.
            var hasErrorBinding = new Binding()
            {
                Source = _textTextBox,
                Path = new PropertyPath("(Validation.HasError)"),
                Mode = BindingMode.OneWay
            };
            SetBinding(HasErrorDescriptorProperty, hasErrorBinding);
        }
    }
}
