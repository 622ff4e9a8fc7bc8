using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prism.Commands;
using Aura.Managers;
using EventManager = Aura.Managers.EventManager;

namespace Aura.Themes.Primitives
{
    /// <summary>
    /// Interaction logic for ButtonAwesome.xaml
    /// </summary>
    public partial class ButtonAwesome : UserControl, IWeakEventListener
    {
        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol", typeof(string), typeof(ButtonAwesome));

        public string Symbol
        {
            get { return (string)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }


        #region "Command Paramter" Dependency Property

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(ButtonAwesome),
                new PropertyMetadata(default(object), CommandParameterChangedCallback));

        private static void CommandParameterChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonAwesome)d).OnCommandParameterChangedCallback(d, e);
        }

        private void OnCommandParameterChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The old parameter is detached before the new one is attached, so only the current
            // parameter should notify this control. ReceiveWeakEvent also ignores any sender that
            // is not the current CommandParameter.
            var oldArgument = e.OldValue as INotifyPropertyChanged;
            if (oldArgument != null)
            {
                EventManager.RemoveListener(oldArgument, this);
            }

            var newArgument = e.NewValue as INotifyPropertyChanged;
            if (newArgument != null)
            {
                //Observe changes to CommandParameter
                EventManager.AddListener(newArgument, this);
            }

            //Call Command.CanExecute
            Command?.RaiseCanExecuteChanged();
        }

        /// <summary>
        ///     Qualsiasi CommandParameter (parametro del comando). che, oltro ad essere passato ai metodi dei command in entrata (ad es. OpenCADproc(object obj)) 
        ///     serve anche per inizializzare l'enabling del command stesso e, se, INotifyPropertyChanged per aggiornare il CanExecute
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        #endregion

        #region "Command" Dependency Property Implementation of ICommand

        /// <summary>
        /// DelegateCommandBase, not ICommand, so RaiseCanExecuteChanged is available to the
        /// parameter callbacks.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(DelegateCommandBase), typeof(ButtonAwesome));
        /// <summary>
        ///     Command: comando del tasto
        /// </summary>
        public DelegateCommandBase Command
        {
            get { return (DelegateCommandBase)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty VisibilityOnDisabledProperty =
            DependencyProperty.Register("VisibilityOnDisabled", typeof(Visibility), typeof(ButtonAwesome), new PropertyMetadata(Visibility.Hidden, VisibilityOnDisabledChangedCallback));

        private static void VisibilityOnDisabledChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ButtonAwesome)d).OnVisibilityOnDisabledChangedCallback(d, e);
        }

        private void OnVisibilityOnDisabledChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue == e.NewValue)
                return;
            // The new value is written to Visibility only while the button is disabled.
            // The next enable sets Visible again.
            if (Button == null || !Button.IsEnabled)
                SetValue(VisibilityProperty, e.NewValue);
        }

        #endregion

        /// <summary>
        /// This hides button when disabled and sets it to visible when enabled. Helps with issues in themes that do not have any triggers for disabled buttons
        /// </summary>
        public Visibility VisibilityOnDisabled
        {
            get { return (Visibility)GetValue(VisibilityOnDisabledProperty); }
            set { SetValue(VisibilityOnDisabledProperty, value); }
        }

        public ButtonAwesome()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, because the Button field is only assigned
            // there.
            Button.IsEnabledChanged += Button_OnIsEnabledChanged;
        }

        private void Button_OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Reads the Button's current state instead of e.NewValue. Both hold the new value
            // while this handler runs.
            var isEnabled = Button.IsEnabled;
            var visibility = (isEnabled ? Visibility.Visible : VisibilityOnDisabled);
            // A local value, so it replaces any Visibility set on this control from outside.
            SetValue(VisibilityProperty, visibility);
        }

        #region IWeakSubscriber Members

        /// <summary>
        /// CommandParameter riceve l'evento PropertyChanged da EventManager
        /// </summary>
        /// <param name="managerType"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only notifications from this manager about the current parameter are handled.
            // Returning false tells the manager that this listener did not handle the event.
            if ((managerType == typeof(EventManager)) && (CommandParameter == sender))
            {
                CurrentCommandParemeterOnPropertyChanged();
                return true;
            }
            return false;
        }
        private void CurrentCommandParemeterOnPropertyChanged()
        {
            //If CommandParameter changes then check the Command.CanExecute
            Command?.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
