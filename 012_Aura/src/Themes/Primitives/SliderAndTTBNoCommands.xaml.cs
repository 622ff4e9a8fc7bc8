/*
 * Slider that holds a ValueMaxMin model, a text style and an IsAP flag as plain dependency
 * properties, with no commands and no change callback. Unlike SliderAndTTB, setting Model here
 * does not copy the model's range into Minimum and Maximum. The Left and Right arrow keys move the
 * thumb by a large step, and other keys fall back to the base handling.
 */
using ModelClass = SettingsDB.ValueGeneric.ValueMaxMin<int>;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Aura.Themes.Primitives
{
    /// <summary>
    /// Interaction logic for SliderAndTTBNoCommands.xaml
    /// </summary>
    public partial class SliderAndTTBNoCommands : Slider
    {
        public static DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(Style), typeof(SliderAndTTBNoCommands));

        public Style TextStyle
        {
            get { return (Style)GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }

        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(ModelClass), typeof(SliderAndTTBNoCommands));
        public ModelClass Model
        {
            get { return (ModelClass)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public static readonly DependencyProperty IsAPProperty = DependencyProperty.Register("IsAP", typeof(Boolean), typeof(SliderAndTTBNoCommands));
        public Boolean IsAP
        {
            get { return (Boolean)GetValue(IsAPProperty); }
            set { SetValue(IsAPProperty, value); }
        }

        public SliderAndTTBNoCommands()
        {
            InitializeComponent();
        }

        /// <summary>
        /// LargeChange, not SmallChange, is the step for the arrow keys, so with LargeChange 10 a
        /// value of 40 goes to 30 on Left.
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
    }
}
