using System.Windows.Controls;

namespace Aura.Controls
{
    /// <summary>
    /// The expander the settings lists use; its owner fills the content on first expand.
    /// </summary>
    public class ExpanderExtended : Expander
    {
    }
}
