// Stand-in for geometry3Sharp's (g3) Quaterniond: a rotation built from an axis and an angle in
// degrees, as MeshService builds it for MeshTransforms.Rotate.
using System;

namespace g3
{
    /// <summary>
    /// A unit quaternion (x, y, z, w) describing a rotation.
    /// </summary>
    public struct Quaterniond
    {
        internal double x;
        internal double y;
        internal double z;
        internal double w;

        /// <summary>
        /// The rotation by <paramref name="angleDeg"/> degrees about <paramref name="axis"/>, turning
        /// counter-clockwise when looking down the axis towards the origin. The axis need not be of
        /// unit length; an axis of length zero names no direction and gives no rotation.
        /// </summary>
        public Quaterniond(Vector3d axis, double angleDeg)
        {
            double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (length == 0)
            {
                x = y = z = 0;
                w = 1;
                return;
            }

            double half = angleDeg * Math.PI / 180 / 2;
            double s = Math.Sin(half) / length;
            x = axis.x * s;
            y = axis.y * s;
            z = axis.z * s;
            w = Math.Cos(half);
        }

        /// <summary>
        /// Rotates the vector v by this rotation.
        /// </summary>
        internal Vector3d Rotate(Vector3d v)
        {
            // v' = v + 2w (q x v) + 2 q x (q x v), with q the vector part.
            double cx = y * v.z - z * v.y;
            double cy = z * v.x - x * v.z;
            double cz = x * v.y - y * v.x;
            double ccx = y * cz - z * cy;
            double ccy = z * cx - x * cz;
            double ccz = x * cy - y * cx;
            return new Vector3d(
                v.x + 2 * (w * cx + ccx),
                v.y + 2 * (w * cy + ccy),
                v.z + 2 * (w * cz + ccz));
        }
    }
}
