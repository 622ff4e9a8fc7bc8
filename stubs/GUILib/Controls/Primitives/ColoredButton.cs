// Stands in for the GUI library's coloured button (GUILib, not served), a WPF button drawn in the
// library's colours. Here it is a plain WPF button: clicks, content and layout work, and it takes
// the look of the button style in force.
using System.Windows.Controls;

namespace GUILib.Controls.Primitives.ColoredButton
{
    public class ColoredButton : Button
    {
    }
}
