using System.Windows;
using System.Windows.Controls;

namespace Aura.Controls.Primitive
{
    /// <summary>
    /// A radio button drawn by its own style; RBLeft and RBRight are its left and right ends of a
    /// row of choices.
    /// </summary>
    public class RBText : RadioButton
    {
        public RBText() : base()
        {
        }
    }
}
