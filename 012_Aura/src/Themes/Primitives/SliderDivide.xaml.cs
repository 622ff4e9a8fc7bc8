/*
 * Slider bound to an integer ValueMaxMin model with Reset and Save commands, but it never takes
 * its range from the model. Minimum and Maximum are set on the slider itself, and Value is pushed
 * back inside them whenever either bound changes. Setting Model removes any direct PropertyChanged
 * handler from the model it last held, moves the weak listener from the old model to the new one,
 * stores the new model and requeries both commands. Notifications from the current model then
 * arrive through ReceiveWeakEvent and requery the commands again.
 */
using EventManager = Aura.Managers.EventManager;

using ModelClass = SettingsDB.ValueGeneric.ValueMaxMin<int>;

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Aura.Themes.Primitives
{
    /// <summary>
    /// Interaction logic for SliderDivide.xaml
    /// </summary>
    public partial class SliderDivide : Slider, IWeakEventListener
    {
        /// <summary>
        /// Model seen by the last callback, null until one runs; it is used only to detach
        /// OnValuePropertyChanged from that model.
        /// </summary>
        private ModelClass currentValueProprtyChanged;

        public static DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(Style), typeof(SliderDivide));

        public Style TextStyle
        {
            get { return (Style)this.GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }

        /// <summary>
        /// Double dependency property with a default of 0.0; the code in this class stores it but
        /// does not read it.
        /// </summary>
        public static readonly DependencyProperty DiviProperty = DependencyProperty.Register("Divi", typeof(double), typeof(SliderDivide), new PropertyMetadata(default(double)));
        public double Divi
        {
            get { return (double)GetValue(DiviProperty); }
            set { SetValue(DiviProperty, value); }
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SliderDivide).OnPropertyChangedCallback(d, e);
        }

        private void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (currentValueProprtyChanged != null)
            {
                currentValueProprtyChanged.PropertyChanged -= OnValuePropertyChanged;
            }

            if (e.OldValue is INotifyPropertyChanged oldValue)
            {
                EventManager.RemoveListener(oldValue, this);
            }

            if (e.NewValue is INotifyPropertyChanged newValue)
            {
                EventManager.AddListener(newValue, this);
            }

            // The cast accepts null, so clearing Model leaves this field null.
            currentValueProprtyChanged = (ModelClass)e.NewValue;

            // Both commands read Model, so they are requeried for the new one, null included.
            OnValuePropertyChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by the Model callback and ReceiveWeakEvent; sender and args are ignored.
        /// </summary>
        private void OnValuePropertyChanged(object sender, EventArgs args)
        {
            ResetItemCommand.RaiseCanExecuteChanged();
            SaveItemCommand.RaiseCanExecuteChanged();
        }

        public ModelClass Model
        {
            get { return (ModelClass)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(ModelClass), typeof(SliderDivide), new PropertyMetadata(PropertyChangedCallback));

        public static readonly DependencyProperty IsAPProperty = DependencyProperty.Register("IsAP", typeof(Boolean), typeof(SliderDivide));
        public Boolean IsAP
        {
            get { return (Boolean)GetValue(IsAPProperty); }
            set { SetValue(IsAPProperty, value); }
        }

        public Prism.Commands.DelegateCommand ResetItemCommand { get; private set; }
        public Prism.Commands.DelegateCommand SaveItemCommand { get; private set; }

        public SliderDivide()
        {
            InitializeComponent();

            // Reset needs a non-null model holding an override whose DefaultValue lies inside the
            // current range, e.g. DefaultValue 5 with Minimum 10 keeps it disabled. Execute
            // assumes CanExecute has already ruled out a null Model.
            this.ResetItemCommand = new Prism.Commands.DelegateCommand(
                () => { Model.ResetToBase(); },
                () => { return Model != null && Model.IsOverrideValue && Model.DefaultValue >= Minimum && Model.DefaultValue <= Maximum; });

            // Save needs IsAP false, a model, and an override value.
            this.SaveItemCommand = new Prism.Commands.DelegateCommand(
                () => { Model.FixChanges(); },
                () => { return !IsAP && Model != null && Model.IsOverrideValue; });
        }

        /// <summary>
        /// After the base update, a Value at or below the new Minimum is set to it: raising Minimum
        /// from 0 to 10 with Value 5 sets Value to 10.
        /// </summary>
        protected override void OnMinimumChanged(double oldMinimum, double newMinimum)
        {
            base.OnMinimumChanged(oldMinimum, newMinimum);
            if (Value <= Minimum)
            {
                SetValue(RangeBase.ValueProperty, Minimum);
            }
        }

        /// <summary>
        /// Applies the same clamp at the top end, e.g. lowering Maximum from 100 to 50 with Value
        /// 80 sets Value to 50. Reset is requeried because its CanExecute compares DefaultValue
        /// with Maximum.
        /// </summary>
        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            base.OnMaximumChanged(oldMaximum, newMaximum);
            if (Value >= Maximum)
            {
                SetValue(RangeBase.ValueProperty, Maximum);
            }
            ResetItemCommand.RaiseCanExecuteChanged();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Left)
            {
                base.OnDecreaseLarge();
            }
            else if (e.Key == Key.Right)
            {
                base.OnIncreaseLarge();
            }
            else
            {
                base.OnPreviewKeyDown(e);
            }
        }

        /// <summary>
        /// Handles only EventManager notifications sent by the current Model and reports false for
        /// the rest.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(EventManager))
            {
                if (sender == Model)
                {
                    OnValuePropertyChanged(sender, e);
                    return true;
                }
            }

            return false;
        }
    }
}
