/*
 * Defines a user control that exposes a symbol string, a caption, size values and a Prism command
 * with its parameter as dependency properties for its XAML to bind to. Setting CommandParameter
 * moves a PropertyChanged subscription from the old value to the new one whenever either
 * implements INotifyPropertyChanged. Every such change, and each later PropertyChanged raised by
 * the parameter, calls RaiseCanExecuteChanged so the command's enabled state is requeried. A
 * separate handler maps the enabled state to this control's Visibility.
 */
using System.Windows;
using System.Windows.Controls;
using Prism.Commands;

namespace Aura.Themes.Primitives
{
    /// <summary>
    /// Interaction logic for ButtonAwesomeWithText.xaml
    /// </summary>
    public partial class ButtonAwesomeWithText : UserControl
    {
        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol", typeof(string), typeof(ButtonAwesomeWithText));

        public string Symbol
        {
            get { return (string)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }

        public static readonly DependencyProperty ButtonTextProperty =
            DependencyProperty.Register("ButtonText", typeof(string), typeof(ButtonAwesomeWithText));

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        /// <summary>
        /// The three size properties default to 0 rather than to an inherited font size; what a 0
        /// produces is left to the XAML that binds them.
        /// </summary>
        public static readonly DependencyProperty FontSizeSymbolProperty =
            DependencyProperty.Register("FontSizeSymbol", typeof(double), typeof(ButtonAwesomeWithText), new PropertyMetadata((double)0));

        public double FontSizeSymbol
        {
            get { return (double)GetValue(FontSizeSymbolProperty); }
            set { SetValue(FontSizeSymbolProperty, value); }
        }

        public static readonly DependencyProperty FontSizeTextProperty =
            DependencyProperty.Register("FontSizeText", typeof(double), typeof(ButtonAwesomeWithText), new PropertyMetadata((double)0));

        public double FontSizeText
        {
            get { return (double)GetValue(FontSizeTextProperty); }
            set { SetValue(FontSizeTextProperty, value); }
        }

        public static readonly DependencyProperty SpaceSizeProperty =
            DependencyProperty.Register("SpaceSize", typeof(double), typeof(ButtonAwesomeWithText), new PropertyMetadata((double)0));

        public double SpaceSize
        {
            get { return (double)GetValue(SpaceSizeProperty); }
            set { SetValue(SpaceSizeProperty, value); }
        }



        #region "Command" Dependency Property

        /// <summary>
        /// Typed as DelegateCommandBase rather than ICommand so the control can call
        /// RaiseCanExecuteChanged on it. There is no change callback, so assigning a new Command
        /// does not itself trigger a requery here.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(DelegateCommandBase), typeof(ButtonAwesomeWithText));

        public DelegateCommandBase Command
        {
            get { return (DelegateCommandBase)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        #endregion
        #region "Command Paramter" Dependency Property

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(ButtonAwesomeWithText),
                new PropertyMetadata(default(object), CommandParameterChangedCallback));

        /// <summary>
        /// Static callback required by the metadata; it forwards to the instance so the handler can
        /// reach Command and the parameter subscription.
        /// </summary>
        private static void CommandParameterChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonAwesomeWithText)d).OnCommandParameterChangedCallback(d, e);
        }

        private void OnCommandParameterChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing from the old value first stops a replaced parameter from still
            // triggering requeries on this control. A parameter that does not implement
            // INotifyPropertyChanged gets no subscription and only causes the single requery
            // below.
            if (e.OldValue is System.ComponentModel.INotifyPropertyChanged oldArgument)
            {
                oldArgument.PropertyChanged -= CommandParameter_PropertyChanged;
            }

            if (e.NewValue != null)
            {
                // The subscription is a direct event handler, so the parameter holds a reference
                // to this control until the parameter is replaced or cleared.
                if (e.NewValue is System.ComponentModel.INotifyPropertyChanged newArgument)

                {
                    //Observe changes to CommandParameter
                    newArgument.PropertyChanged += CommandParameter_PropertyChanged;

                }
            }

            //Call Command.CanExecute
            Command?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs for any property name raised by the parameter, and always requeries without
        /// checking which property changed.
        /// </summary>
        private void CommandParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            //If CommandParameter changes then check the Command.CanExecute
            Command?.RaiseCanExecuteChanged();
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        #endregion

        public ButtonAwesomeWithText()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Defaults to Hidden. It is registered without a change callback, so changing it while
        /// disabled does not update Visibility until the enabled state changes again.
        /// </summary>
        public static readonly DependencyProperty VisibilityOnDisabledProperty =
            DependencyProperty.Register("VisibilityOnDisabled", typeof(Visibility), typeof(ButtonAwesomeWithText),
                new PropertyMetadata(Visibility.Hidden));

        public Visibility VisibilityOnDisabled
        {
            get { return (Visibility)GetValue(VisibilityOnDisabledProperty); }
            set { SetValue(VisibilityOnDisabledProperty, value); }
        }

        /// <summary>
        /// e.NewValue carries the new IsEnabled value as a boxed bool. Example: with
        /// VisibilityOnDisabled set to Collapsed, disabling yields Collapsed and re-enabling yields
        /// Visible; the enabled branch ignores VisibilityOnDisabled.
        /// </summary>
        private void Button_OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            bool isEnabled = (bool)e.NewValue;
            Visibility newVisibility = isEnabled ? Visibility.Visible : VisibilityOnDisabled;
            SetValue(VisibilityProperty, newVisibility);
        }
    }
}
