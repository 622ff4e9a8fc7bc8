/*
 * Subclass of RBText that adds nothing; its constructor only calls the base constructor.
 */
using System.Windows;

namespace Aura.Controls.Primitive
{
    public class RBRight : RBText
    {
	public RBRight() : base()
	{
	}
    }
}
