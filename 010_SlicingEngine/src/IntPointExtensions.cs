using MSClipperLib;

namespace Aura.Engine.Util
{
    /// <summary>
    /// An IntPoint's coordinates in millimetres; the point holds micrometres.
    /// </summary>
    public static class IntPointExtensions
    {
        extension(IntPoint point)
        {
            public double xMM => point.X / 1000.0;

            public double yMM => point.Y / 1000.0;

            public double zMM => point.Z / 1000.0;
        }
    }
}
