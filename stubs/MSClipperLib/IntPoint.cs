// Stand-in for MSClipperLib's IntPoint, the integer point of a Clipper 6-style polygon library
// with an extra Z coordinate, which no registry serves. Coordinates are micrometres.
//
// Equality: ==, !=, Equals and GetHashCode compare X and Y only; Z is payload that rides along.
// Chosen on purpose: the callers chain segments and match clipped points against the points
// they came from by equality (e.g. EntityFillerHelper compares clipper output with polygon
// points), all points of one layer share one Z, and Clipper2 returns no Z, so a Z-aware equality
// would break every such match whenever a carried Z differed. X/Y-only keeps a point of the plane
// equal to itself whatever height it carries, and the hash agrees with it for Dictionary keys.
// Length() and LengthSquared() are planar (X, Y) for the same reason; the arithmetic operators
// act on all three coordinates, and the double constructors truncate like a cast.
using System;

namespace MSClipperLib
{
    public struct IntPoint
    {
        public long X;
        public long Y;
        public long Z;

        public IntPoint(long x, long y, long z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public IntPoint(int x, int y, int z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public IntPoint(double x, double y, double z = 0)
        {
            X = (long)x;
            Y = (long)y;
            Z = (long)z;
        }

        public IntPoint(IntPoint pt)
        {
            X = pt.X;
            Y = pt.Y;
            Z = pt.Z;
        }

        public long LengthSquared()
        {
            return X * X + Y * Y;
        }

        public long Length()
        {
            return (long)Math.Sqrt(LengthSquared());
        }

        public static IntPoint operator +(IntPoint a, IntPoint b)
        {
            return new IntPoint(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static IntPoint operator -(IntPoint a, IntPoint b)
        {
            return new IntPoint(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static IntPoint operator *(IntPoint a, long factor)
        {
            return new IntPoint(a.X * factor, a.Y * factor, a.Z * factor);
        }

        public static IntPoint operator /(IntPoint a, long divisor)
        {
            return new IntPoint(a.X / divisor, a.Y / divisor, a.Z / divisor);
        }

        public static bool operator ==(IntPoint a, IntPoint b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(IntPoint a, IntPoint b)
        {
            return a.X != b.X || a.Y != b.Y;
        }

        public override bool Equals(object obj)
        {
            return obj is IntPoint other && this == other;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y);
        }
    }
}
