/*
 * Slider bound to an integer ValueMaxMin model that takes its Minimum and Maximum from the model
 * and offers Reset and Save commands acting on it. Setting Model runs the property callback, which
 * copies the range, requeries both commands and moves the weak PropertyChanged listener from the
 * old model to the new one. Later change notifications from the current model arrive through
 * ReceiveWeakEvent and requery the commands again, so the commands follow the model's override
 * state. The Left and Right arrow keys move the thumb by a large step.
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
    /// Interaction logic for SliderAndTTB.xaml
    /// </summary>
    public partial class SliderAndTTB : Slider, IWeakEventListener
    {
        public static DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(Style), typeof(SliderAndTTB));

        public Style TextStyle
        {
            get { return (Style)this.GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }

        /// <summary>
        /// Static callback for the Model property; it forwards to the instance whose Model changed.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SliderAndTTB).OnPropertyChangedCallback(d, e);
        }

        private void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newValue = e.NewValue as ModelClass;
            // A null model leaves the current Minimum and Maximum unchanged.
            if (newValue != null)
            {
                Minimum = newValue.MinValue;
                Maximum = newValue.MaxValue;
            }

            // Reset's CanExecute compares DefaultValue with Minimum and Maximum, so it must be
            // requeried after the range is set, and both must be requeried when Model turns null.
            ResetItemCommand.RaiseCanExecuteChanged();
            SaveItemCommand.RaiseCanExecuteChanged();

            // The old model is detached before the new one is attached, so only the model
            // currently in Model can trigger requeries.
            if (e.OldValue is INotifyPropertyChanged oldValue)
            {
                EventManager.RemoveListener(oldValue, this);
            }

            if (e.NewValue is INotifyPropertyChanged newValue2)
            {
                EventManager.AddListener(newValue2, this);
            }
        }

        private void NewValuePropertyChanged(object sender, EventArgs e)
        {
            ResetItemCommand.RaiseCanExecuteChanged();
            SaveItemCommand.RaiseCanExecuteChanged();
        }

        public ModelClass Model
        {
            get { return (ModelClass)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(ModelClass), typeof(SliderAndTTB), new PropertyMetadata(PropertyChangedCallback));

        public static readonly DependencyProperty IsAPProperty = DependencyProperty.Register("IsAP", typeof(Boolean), typeof(SliderAndTTB));
        public Boolean IsAP
        {
            get { return (Boolean)GetValue(IsAPProperty); }
            set { SetValue(IsAPProperty, value); }
        }

        public Prism.Commands.DelegateCommand ResetItemCommand { get; private set; }
        public Prism.Commands.DelegateCommand SaveItemCommand { get; private set; }

        public SliderAndTTB()
        {
            InitializeComponent();

            // Execute calls into Model without a null check; the CanExecute beside it returns
            // false when Model is null. Reset is also disabled when the model's DefaultValue lies
            // outside the slider range, e.g. a range of 0 to 100 with DefaultValue 120.
            this.ResetItemCommand = new Prism.Commands.DelegateCommand(
                () => { Model.ResetToBase(); },
                () => { return Model != null && Model.IsOverrideValue && Model.DefaultValue >= Minimum && Model.DefaultValue <= Maximum; });

            // Save is enabled only when IsAP is false, Model is set and the model holds an
            // override value.
            this.SaveItemCommand = new Prism.Commands.DelegateCommand(
                () => { Model.FixChanges(); },
                () => { return !IsAP && Model != null && Model.IsOverrideValue; });
        }

        /// <summary>
        /// Left and Right step by LargeChange through the large decrease and increase handlers;
        /// every other key gets the base slider handling.
        /// </summary>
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
        /// Acts only on notifications from EventManager whose sender is the current Model and
        /// returns false for anything else.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(EventManager))
            {
                if (Model == sender)
                {
                    NewValuePropertyChanged(sender, e);
                    return true;
                }
            }

            return false;
        }
    }
}
