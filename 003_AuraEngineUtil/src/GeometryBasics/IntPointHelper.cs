using System;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Vector arithmetic on IntPoint (micrometres). Lengths and distances are in 3D unless the name
    /// says XY; perpendiculars and rotations work in the XY plane.
    /// </summary>
    public static class IntPointHelper
    {
        public static long Length(IntPoint point)
        {
            return (long)Math.Round(Math.Sqrt(point.LengthSquaredDouble()));
        }

        public static long LengthXY(IntPoint point)
        {
            return (long)Math.Round(Math.Sqrt((double)point.X * point.X + (double)point.Y * point.Y));
        }

        public static long LengthSquared(IntPoint point)
        {
            return point.X * point.X + point.Y * point.Y + point.Z * point.Z;
        }

        public static double LengthSquaredDouble(this IntPoint point)
        {
            return (double)point.X * point.X + (double)point.Y * point.Y + (double)point.Z * point.Z;
        }

        public static long Dot(IntPoint one, IntPoint two)
        {
            return one.X * two.X + one.Y * two.Y + one.Z * two.Z;
        }

        public static long DistanceTo(this IntPoint one, IntPoint two)
        {
            return Length(two - one);
        }

        public static IntPoint GetPerpendicularLeft(IntPoint point)
        {
            return new IntPoint(-point.Y, point.X, 0L);
        }

        public static IntPoint GetPerpendicularRight(IntPoint point)
        {
            return new IntPoint(point.Y, -point.X, 0L);
        }

        /// <summary>
        /// The vector turned counter-clockwise by the angle in radians; Z is kept.
        /// </summary>
        public static IntPoint GetRotated(IntPoint point, double angle)
        {
            var cos = Math.Cos(angle);
            var sin = Math.Sin(angle);
            return new IntPoint(Math.Round(point.X * cos - point.Y * sin), Math.Round(point.X * sin + point.Y * cos), point.Z);
        }

        /// <summary>
        /// How far the path turns at current, in radians: 0 going straight on, positive turning left
        /// (counter-clockwise), negative turning right, ±π turning back.
        /// </summary>
        public static double GetTurnAmount(this IntPoint previous, IntPoint current, IntPoint next)
        {
            double ax = current.X - previous.X, ay = current.Y - previous.Y;
            double bx = next.X - current.X, by = next.Y - current.Y;
            if ((ax == 0 && ay == 0) || (bx == 0 && by == 0))
                return 0;
            return Math.Atan2(ax * by - ay * bx, ax * bx + ay * by);
        }

        /// <summary>
        /// The foot of the point on the line through lineStart and lineEnd.
        /// </summary>
        public static IntPoint ProjectPointOnLine(this IntPoint point, IntPoint lineStart, IntPoint lineEnd)
        {
            var line = lineEnd - lineStart;
            var lengthSquared = line.LengthSquaredDouble();
            if (lengthSquared == 0)
                return new IntPoint(lineStart);
            var t = ((double)(point.X - lineStart.X) * line.X + (double)(point.Y - lineStart.Y) * line.Y
                + (double)(point.Z - lineStart.Z) * line.Z) / lengthSquared;
            return new IntPoint(Math.Round(lineStart.X + line.X * t), Math.Round(lineStart.Y + line.Y * t), Math.Round(lineStart.Z + line.Z * t));
        }

        /// <summary>
        /// The point of the segment from start to end nearest to the given point in XY, and its XY
        /// distance; the point's Z is taken along the segment. Paths are compared within a layer,
        /// so a point at another height still finds its nearest place.
        /// </summary>
        public static (IntPoint, long) GetClosestPointBounded(IntPoint point, IntPoint start, IntPoint end)
        {
            double dx = end.X - start.X;
            double dy = end.Y - start.Y;
            var lengthSquared = dx * dx + dy * dy;
            IntPoint closest;
            if (lengthSquared == 0)
            {
                closest = new IntPoint(start);
            }
            else
            {
                var t = ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / lengthSquared;
                if (t <= 0)
                    closest = new IntPoint(start);
                else if (t >= 1)
                    closest = new IntPoint(end);
                else
                    closest = new IntPoint(Math.Round(start.X + dx * t), Math.Round(start.Y + dy * t), Math.Round(start.Z + (end.Z - start.Z) * t));
            }

            return (closest, LengthXY(point - closest));
        }

        public static IntPoint ToIntPoint(IntPoint point)
        {
            return new IntPoint(point);
        }
    }
}
