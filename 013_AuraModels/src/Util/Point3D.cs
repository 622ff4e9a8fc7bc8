using System;

namespace Aura.Models.Entities
{
    /// <summary>
    /// A point or vector in millimetres (mesh vertices, bounding boxes, scale, translation and
    /// rotation axes). Read from JSON through the constructor, whose parameters match X, Y and Z.
    /// </summary>
    public class Point3D : ICloneable
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public object Clone()
        {
            return new Point3D(X, Y, Z);
        }

        public override bool Equals(object obj)
        {
            return obj is Point3D other && X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Z);
        }

        /// <summary>
        /// Orders by X, then Y, then Z.
        /// </summary>
        public static int LexicographicCompare(Point3D a, Point3D b)
        {
            int ret = a.X.CompareTo(b.X);
            if (ret != 0)
                return ret;
            ret = a.Y.CompareTo(b.Y);
            if (ret != 0)
                return ret;
            return a.Z.CompareTo(b.Z);
        }
    }
}
