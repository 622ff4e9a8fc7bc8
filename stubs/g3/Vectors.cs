// Stand-in for the vector types of geometry3Sharp (g3): Vector3d, Vector3f, Vector2d and the
// triangle index triple Index3i, with the members the slicer's mesh code calls.
using System;

namespace g3
{
    /// <summary>
    /// A point or direction in 3D with double components. It is a mutable struct: callers set
    /// single components (v.x = -v.x) on a copy and write the copy back.
    /// </summary>
    public struct Vector3d
    {
        public double x;
        public double y;
        public double z;

        public static readonly Vector3d Zero = new Vector3d(0, 0, 0);

        public Vector3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3d operator +(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3d operator -(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3d operator /(Vector3d v, double d)
        {
            return new Vector3d(v.x / d, v.y / d, v.z / d);
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", x, y, z);
        }
    }

    /// <summary>
    /// A direction in 3D with float components, used for vertex normals.
    /// </summary>
    public struct Vector3f
    {
        public float x;
        public float y;
        public float z;

        public Vector3f(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", x, y, z);
        }
    }

    /// <summary>
    /// A point in 2D with double components.
    /// </summary>
    public struct Vector2d
    {
        public double x;
        public double y;

        public Vector2d(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", x, y);
        }
    }

    /// <summary>
    /// The three vertex indices of one triangle, in winding order.
    /// </summary>
    public struct Index3i
    {
        internal int a;
        internal int b;
        internal int c;

        internal Index3i(int a, int b, int c)
        {
            this.a = a;
            this.b = b;
            this.c = c;
        }

        /// <summary>
        /// The indices as a new array { a, b, c }.
        /// </summary>
        public int[] array
        {
            get { return new int[] { a, b, c }; }
        }
    }
}
