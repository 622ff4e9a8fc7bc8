using devDept.Eyeshot.Control;

namespace Aura.Managers
{
    /// <summary>
    /// The program's viewport: the renderer's design control, in which the models, masks and
    /// G-code previews are shown.
    /// </summary>
    public class AuraViewportLayout : Design
    {
    }
}
