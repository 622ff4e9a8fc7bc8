/*
 * Extends ToggleButton with dependency properties for a symbol string, a caption, and sizes for
 * the symbol, the text and the spacing, for its XAML to bind to; beyond registering them it adds
 * no behavior.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Aura.Themes.Primitives
{
    /// <summary>
    /// Interaction logic for ToggleButtonWithSymbolAndText.xaml
    /// </summary>
    public partial class ToggleButtonWithSymbolAndText : ToggleButton
    {
        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol", typeof(string), typeof(ToggleButtonWithSymbolAndText));

        public string Symbol
        {
            get { return (string)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }

        /// <summary>
        /// Registered on this type with a default of 14. The CLR property hides the inherited
        /// Control.FontSize, so code using FontSize through this type reads and writes this
        /// property rather than Control.FontSizeProperty.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register("FontSize", typeof(double), typeof(ToggleButtonWithSymbolAndText), new PropertyMetadata((double)14));

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        public static readonly DependencyProperty ButtonTextProperty =
            DependencyProperty.Register("ButtonText", typeof(string), typeof(ToggleButtonWithSymbolAndText));

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        /// <summary>
        /// Defaults to 0, as does SpaceSize below, while Symbol and ButtonText stay null until set.
        /// </summary>
        public static readonly DependencyProperty FontSizeTextProperty =
            DependencyProperty.Register("FontSizeText", typeof(double), typeof(ToggleButtonWithSymbolAndText), new PropertyMetadata((double)0));

        public double FontSizeText
        {
            get { return (double)GetValue(FontSizeTextProperty); }
            set { SetValue(FontSizeTextProperty, value); }
        }

        public static readonly DependencyProperty SpaceSizeProperty =
            DependencyProperty.Register("SpaceSize", typeof(double), typeof(ToggleButtonWithSymbolAndText), new PropertyMetadata((double)0));

        public double SpaceSize
        {
            get { return (double)GetValue(SpaceSizeProperty); }
            set { SetValue(SpaceSizeProperty, value); }
        }

        public ToggleButtonWithSymbolAndText()
        {
            InitializeComponent();
        }
    }
}
