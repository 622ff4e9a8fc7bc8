/*
 * Toggle button that carries a Symbol string and its own FontSize, defaulting to 14.0, as
 * dependency properties, with its XAML loaded in the constructor.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Aura.Themes.Primitives
{
    /// <summary>
    /// Interaction logic for ToggleButtonWithSymbol.xaml
    /// </summary>
    public partial class ToggleButtonWithSymbol : ToggleButton
    {
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(string), typeof(ToggleButtonWithSymbol));

        public string Symbol
        {
            get { return (string)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }

        /// <summary>
        /// Registered on this class, so it is a property separate from the inherited
        /// Control.FontSize; setting one leaves the other unchanged.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register("FontSize", typeof(double), typeof(ToggleButtonWithSymbol), new PropertyMetadata(14.0));

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        public ToggleButtonWithSymbol()
        {
            InitializeComponent();
        }
    }
}
