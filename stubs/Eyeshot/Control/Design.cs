// Stands in for devDept Eyeshot's viewport control (a CAD library and viewer, not served), in the
// Windows build only: the Design is a WPF control, so a window can show it. It has no template and
// draws nothing.
namespace devDept.Eyeshot.Control
{
    public partial class Design : System.Windows.Controls.Control
    {
    }
}
