/*
 * Space opens a closed drop-down instead of reaching the base ComboBox; any other key, and Space
 * while open, gets normal handling.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Aura.Controls.Primitive
{
    public class ComboBoxExtended : ComboBox
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (IsDropDownOpen || e.Key != Key.Space)
            {
                base.OnKeyDown(e);
            }
            else
            {
                IsDropDownOpen = true;
            }
        }
    }
}
