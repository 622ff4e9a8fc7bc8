using System;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// A rotation about the Z axis by an angle in degrees (counter-clockwise for positive angles).
    /// PointMatrix(a) and PointMatrix(-a) undo each other.
    /// </summary>
    public class PointMatrix
    {
        private readonly double _cos;
        private readonly double _sin;

        public PointMatrix(double rotationDegrees)
        {
            var radians = rotationDegrees * Math.PI / 180.0;
            _cos = Math.Cos(radians);
            _sin = Math.Sin(radians);
        }

        public IntPoint Apply(IntPoint point)
        {
            return new IntPoint(Math.Round(point.X * _cos - point.Y * _sin), Math.Round(point.X * _sin + point.Y * _cos), point.Z);
        }

        /// <summary>
        /// A rotated copy; the segment given is not changed.
        /// </summary>
        public Segment Apply(Segment segment)
        {
            var result = (Segment)segment.Clone();
            result.StartPoint = Apply(segment.StartPoint);
            result.EndPoint = Apply(segment.EndPoint);
            return result;
        }
    }
}
