// Stands in for devDept Eyeshot's geometry types (a CAD library, not served): a point in space,
// a vector, a plane, a 4x4 transformation and a mesh triangle given by vertex and normal indices.
// Only the members the callers use.
using System;

namespace devDept.Geometry
{
    public class Point3D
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

        /// <summary>
        /// The vector from the origin to this point.
        /// </summary>
        public Vector3D AsVector => new Vector3D(X, Y, Z);

        public static Point3D operator +(Point3D a, Point3D b)
        {
            return new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        /// <summary>
        /// The displacement that leads from b to a.
        /// </summary>
        public static Vector3D operator -(Point3D a, Point3D b)
        {
            return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Point3D operator /(Point3D a, double d)
        {
            return new Point3D(a.X / d, a.Y / d, a.Z / d);
        }

        /// <summary>
        /// Points are equal when their coordinates are.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Point3D p && X == p.X && Y == p.Y && Z == p.Z;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Z);
        }

        public static bool operator ==(Point3D a, Point3D b)
        {
            return ReferenceEquals(a, b) || (a is not null && a.Equals(b));
        }

        public static bool operator !=(Point3D a, Point3D b)
        {
            return !(a == b);
        }
    }

    /// <summary>
    /// A direction and length in space; as in the library, a vector is also a point.
    /// </summary>
    public class Vector3D : Point3D
    {
        public static Vector3D AxisX => new Vector3D(1, 0, 0);
        public static Vector3D AxisY => new Vector3D(0, 1, 0);
        public static Vector3D AxisZ => new Vector3D(0, 0, 1);
        public static Vector3D AxisMinusZ => new Vector3D(0, 0, -1);

        public Vector3D(double x, double y, double z) : base(x, y, z)
        {
        }

        /// <summary>
        /// The vector that leads from the first point to the second.
        /// </summary>
        public Vector3D(Point3D from, Point3D to) : base(to.X - from.X, to.Y - from.Y, to.Z - from.Z)
        {
        }

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
    }

    /// <summary>
    /// A plane given by its origin and two unit axes.
    /// </summary>
    public class Plane
    {
        public static Plane XY => new Plane(new Point3D(0, 0, 0), Vector3D.AxisX, Vector3D.AxisY);

        public Point3D Origin { get; }
        public Vector3D AxisX { get; }
        public Vector3D AxisY { get; }

        public Plane(Point3D origin, Vector3D axisX, Vector3D axisY)
        {
            Origin = origin;
            AxisX = axisX;
            AxisY = axisY;
        }
    }

    /// <summary>
    /// An affine transformation of space as a 4x4 matrix acting on column vectors.
    /// </summary>
    public class Transformation
    {
        private readonly double[,] _m;

        private Transformation(double[,] m)
        {
            _m = m;
        }

        /// <summary>
        /// The transformation that takes the world axes onto the given frame: the axes are the
        /// columns of the rotation part and the origin its translation.
        /// </summary>
        public Transformation(Point3D origin, Vector3D xAxis, Vector3D yAxis, Vector3D zAxis)
            : this(new double[,]
            {
                { xAxis.X, yAxis.X, zAxis.X, origin.X },
                { xAxis.Y, yAxis.Y, zAxis.Y, origin.Y },
                { xAxis.Z, yAxis.Z, zAxis.Z, origin.Z },
                { 0, 0, 0, 1 }
            })
        {
        }

        public static Transformation CreateTranslation(double dx, double dy, double dz)
        {
            return new Transformation(new double[,] { { 1, 0, 0, dx }, { 0, 1, 0, dy }, { 0, 0, 1, dz }, { 0, 0, 0, 1 } });
        }

        /// <summary>
        /// Turns space by the angle in radians about the axis through the origin, counter-clockwise
        /// looking down the axis (Rodrigues' formula).
        /// </summary>
        public static Transformation CreateRotation(double angle, Vector3D axis)
        {
            double len = axis.Length;
            double x = axis.X / len, y = axis.Y / len, z = axis.Z / len;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            return new Transformation(new double[,]
            {
                { t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0 },
                { t * x * y + s * z, t * y * y + c, t * y * z - s * x, 0 },
                { t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0 },
                { 0, 0, 0, 1 }
            });
        }

        /// <summary>
        /// Uniform scaling about the origin.
        /// </summary>
        internal static Transformation CreateScaling(double factor)
        {
            return new Transformation(new double[,] { { factor, 0, 0, 0 }, { 0, factor, 0, 0 }, { 0, 0, factor, 0 }, { 0, 0, 0, 1 } });
        }

        /// <summary>
        /// a * b applies b first, then a.
        /// </summary>
        public static Transformation operator *(Transformation a, Transformation b)
        {
            var m = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        m[i, j] += a._m[i, k] * b._m[k, j];
            return new Transformation(m);
        }

        internal Point3D Apply(Point3D p)
        {
            return new Point3D(
                _m[0, 0] * p.X + _m[0, 1] * p.Y + _m[0, 2] * p.Z + _m[0, 3],
                _m[1, 0] * p.X + _m[1, 1] * p.Y + _m[1, 2] * p.Z + _m[1, 3],
                _m[2, 0] * p.X + _m[2, 1] * p.Y + _m[2, 2] * p.Z + _m[2, 3]);
        }
    }

    /// <summary>
    /// A triangle of a mesh: V1, V2, V3 index the mesh's vertices, N1, N2, N3 its normals. The
    /// constructor's parameters carry the property names, so a stored triangle reads back.
    /// </summary>
    public class SmoothTriangle
    {
        public int V1 { get; set; }
        public int V2 { get; set; }
        public int V3 { get; set; }
        public int N1 { get; set; }
        public int N2 { get; set; }
        public int N3 { get; set; }

        public SmoothTriangle(int v1, int v2, int v3, int n1, int n2, int n3)
        {
            V1 = v1;
            V2 = v2;
            V3 = v3;
            N1 = n1;
            N2 = n2;
            N3 = n3;
        }
    }
}
