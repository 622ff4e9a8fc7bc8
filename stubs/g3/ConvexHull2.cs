// Stand-in for geometry3Sharp's (g3) 2D types that ToolpathHelper calls: AxisAlignedBox2d,
// ConvexHull2 with QueryNumberType, and Polygon2d, the hull it returns.
using System;
using System.Collections.Generic;

namespace g3
{
    /// <summary>
    /// A rectangle with sides parallel to the axes, from corner Min to corner Max. It is a class:
    /// ToolpathHelper grows the box held by a ToolpathLine through its property (a.Box.Contain),
    /// which only reaches the line's own box when that is a reference.
    /// </summary>
    public class AxisAlignedBox2d
    {
        public Vector2d Min;
        public Vector2d Max;

        /// <summary>
        /// An empty box (Min above Max on both axes), which the first contained point turns into
        /// that point. The flag is not used.
        /// </summary>
        public AxisAlignedBox2d(bool bIgnore)
        {
            Min = new Vector2d(double.MaxValue, double.MaxValue);
            Max = new Vector2d(double.MinValue, double.MinValue);
        }

        /// <summary>
        /// Grows the box just enough to hold <paramref name="v"/>.
        /// </summary>
        public void Contain(Vector2d v)
        {
            Min.x = Math.Min(Min.x, v.x);
            Min.y = Math.Min(Min.y, v.y);
            Max.x = Math.Max(Max.x, v.x);
            Max.y = Math.Max(Max.y, v.y);
        }
    }

    /// <summary>
    /// How the hull compares point positions.
    /// </summary>
    public enum QueryNumberType
    {
        /// <summary>
        /// The coordinates are whole numbers (they are rounded to the nearest one) and every
        /// orientation test is exact.
        /// </summary>
        QT_INTEGER
    }

    /// <summary>
    /// A closed polygon given by its vertices in order.
    /// </summary>
    public class Polygon2d
    {
        private readonly List<Vector2d> vertices;

        internal Polygon2d(List<Vector2d> vertices)
        {
            this.vertices = vertices;
        }

        public IReadOnlyList<Vector2d> Vertices => vertices;
    }

    /// <summary>
    /// The convex hull of a set of 2D points. The hull polygon runs counter-clockwise from the
    /// point with the smallest x (then smallest y), holds only corners (points lying on a hull side
    /// are left out) and uses the input points themselves as its vertices. Points that all lie on
    /// one line give the two ends of the line; a single point gives that point.
    /// </summary>
    public class ConvexHull2
    {
        private readonly List<Vector2d> hull;

        /// <param name="epsilon">The tolerance for inexact comparisons. The integer query compares exactly, so it is not needed there.</param>
        public ConvexHull2(IList<Vector2d> vertices, double epsilon, QueryNumberType queryType)
        {
            var points = new List<(long x, long y, Vector2d v)>(vertices.Count);
            foreach (var v in vertices)
                points.Add(((long)Math.Round(v.x), (long)Math.Round(v.y), v));

            points.Sort((a, b) => a.x != b.x ? a.x.CompareTo(b.x) : a.y.CompareTo(b.y));

            // Monotone chain: the lower side left to right, then the upper side right to left,
            // each keeping only left turns.
            var chain = new List<(long x, long y, Vector2d v)>();
            for (int pass = 0; pass < 2; pass++)
            {
                int start = chain.Count;
                for (int k = 0; k < points.Count; k++)
                {
                    var p = points[pass == 0 ? k : points.Count - 1 - k];
                    if (chain.Count > start && chain[chain.Count - 1].x == p.x && chain[chain.Count - 1].y == p.y)
                        continue;
                    while (chain.Count >= start + 2 && Cross(chain[chain.Count - 2], chain[chain.Count - 1], p) <= 0)
                        chain.RemoveAt(chain.Count - 1);
                    chain.Add(p);
                }
                // Each side's last point is the next side's first point.
                if (chain.Count > start)
                    chain.RemoveAt(chain.Count - 1);
            }

            hull = new List<Vector2d>(chain.Count);
            foreach (var p in chain)
                hull.Add(p.v);

            // All points on one spot: the chain ends empty, the hull is that point.
            if (hull.Count == 0 && points.Count > 0)
                hull.Add(points[0].v);
        }

        /// <summary>
        /// Twice the signed area of the triangle o, a, b: positive when o, a, b turn left.
        /// </summary>
        private static Int128 Cross((long x, long y, Vector2d v) o, (long x, long y, Vector2d v) a, (long x, long y, Vector2d v) b)
        {
            return (Int128)(a.x - o.x) * (b.y - o.y) - (Int128)(a.y - o.y) * (b.x - o.x);
        }

        public Polygon2d GetHullPolygon()
        {
            return new Polygon2d(new List<Vector2d>(hull));
        }
    }
}
