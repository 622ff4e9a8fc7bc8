/*
 * Double-precision 3D vector built from one MSClipperLib.IntPoint or from the difference of two.
 * It offers component-wise arithmetic, dot and cross products, angles and normalization. Equality
 * compares components exactly, with no tolerance.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Aura.Engine.Util
{
    [ExcludeFromCodeCoverage]
    public struct Vector3
    {
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(MSClipperLib.IntPoint v0)
        {
            X = v0.X;
            Y = v0.Y;
            Z = v0.Z;
        }

        /// <summary>
        /// Direction from start to end: (1,2,0) to (4,6,0) gives (3,4,0), whose Length is 5.
        /// </summary>
        public Vector3(MSClipperLib.IntPoint start, MSClipperLib.IntPoint end)
        {
            X = end.X - start.X;
            Y = end.Y - start.Y;
            Z = end.Z - start.Z;
        }

        public static readonly Vector3 Up = new Vector3(0, 0, 1);

        public double X;

        public double Y;

        public double Z;

        public static Vector3 operator +(Vector3 left, Vector3 right)
        {
            return new Vector3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
        }

        public static Vector3 operator -(Vector3 left, Vector3 right)
        {
            return new Vector3(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
        }

        public static Vector3 operator *(Vector3 p, double d)
        {
            return new Vector3(p.X * d, p.Y * d, p.Z * d);
        }

        public static Vector3 operator /(Vector3 p, double d)
        {
            return new Vector3(p.X / d, p.Y / d, p.Z / d);
        }

        public static bool operator ==(Vector3 p0, Vector3 p1)
        {
            return p0.X == p1.X && p0.Y == p1.Y && p0.Z == p1.Z;
        }

        public static bool operator !=(Vector3 p0, Vector3 p1)
        {
            return p0.X != p1.X || p0.Y != p1.Y || p0.Z != p1.Z;
        }

        /// <summary>
        /// On a tie between X and Y above Z it returns Y, which holds the same value.
        /// </summary>
        private double GetMaxValue()
        {
            if (X > Y && X > Z)
            {
                return X;
            }

            return Y > Z ? Y : Z;
        }

        public double LengthSquared()
        {
            return (X * X) + (Y * Y) + (Z * Z);
        }

        /// <summary>
        /// Angle in radians, from 0 to π. A zero-length input divides by zero and yields NaN.
        /// </summary>
        public static double CalculateAngle(Vector3 first, Vector3 second)
        {
            return Math.Acos(Dot(first, second) / (first.Length * second.Length));
        }
        public double Length => Math.Sqrt(LengthSquared());

        public static double Dot(Vector3 left, Vector3 right)
        {
            return ((left.X * right.X) + (left.Y * right.Y)) + (left.Z * right.Z);
        }
        /// <summary>
        /// Sign of the 2D cross product of start→end with start→point, ignoring Z. For start (0,0),
        /// end (10,0) and point (0,5) it is 10*5 - 0*0 = 50, so 1; a point on the line gives 0.
        /// </summary>
        public static int GetLineSide(MSClipperLib.IntPoint pointToTest, MSClipperLib.IntPoint start, MSClipperLib.IntPoint end)
        {
            var side = ((end.X - start.X) * (pointToTest.Y - start.Y)) - ((end.Y - start.Y) * (pointToTest.X - start.X));
            if (side > 0) return 1;
            return side < 0 ? -1 : 0;
        }

        /// <summary>
        /// Right-handed: (1,0,0) crossed with (0,1,0) gives (0,0,1), which equals Up.
        /// </summary>
        public Vector3 Cross(Vector3 p)
        {
            return new Vector3(
                (Y * p.Z) - (Z * p.Y),
                (Z * p.X) - (X * p.Z),
                (X * p.Y) - (Y * p.X));
        }

        #region Equality

        public override bool Equals(object obj)
        {
            if (!(obj is Vector3))
            {
                return false;
            }

            return Equals((Vector3)obj);
        }

        public bool Equals(Vector3 other)
        {
            return X == other.X && Y == other.Y && Z == other.Z;
        }

        public override int GetHashCode()
        {
            return new { a = X, b = Y, c = Z }.GetHashCode();
        }

        #endregion

        #region Imported methods from Unity

        /// <summary>
        /// True when the length is at most |a|; comparing squares avoids the square root.
        /// </summary>
        private bool SqrMagnitude(double a)
        {
            return GetSqrMagnitude() <= a * a;
        }

        /// <summary>
        /// The squared length of this vector (RO).
        /// </summary>
        private double GetSqrMagnitude()
        {
            return X * X + Y * Y + Z * Z;
        }

        private double GetMagnitude()
        {
            return Math.Sqrt(GetSqrMagnitude());
        }
        #endregion

        #region Imported methods with custom implemantation

        /// <summary>
        /// Returns this vector with a <see cref="Length"/> of 1 (RO).
        /// </summary>
        public Vector3 Normalize()
        {
            // A zero vector divides 0 by 0, so every component is NaN.
            return this / this.Length;
        }
        /// <summary>
        /// Unit direction from pStart to pEnd; equal points give NaN components.
        /// </summary>
        public static Vector3 Normalize(MSClipperLib.IntPoint pStart, MSClipperLib.IntPoint pEnd)
        {
            // Same as above
            var v3 = new Vector3(pStart, pEnd);
            return v3 / v3.Length;
        }
        #endregion
    }
}
