// Stand-in for MSClipperLib's Clipper, the Clipper 6-style boolean clipper (with Z in IntPoint),
// which no registry serves. The clipping is done by Clipper2's Clipper64.
//
// Clipper 6 semantics kept for the callers:
// - Separate fill types for subject and clip. Clipper2 takes one FillRule, so when the two differ
//   the closed subjects and the clips are each first merged (unioned) under their own rule and
//   the operation then runs under NonZero, which gives the same regions.
// - Collinear vertices are not preserved (Clipper 6's default).
// - Execute into a PolyTree also returns the clipped open subjects; they are kept in the PolyTree
//   for OpenPathsFromPolyTree (Clipper2 hands them back apart from its tree). Execute into paths
//   returns closed paths only.
// - Orientation is true for a positive (counter-clockwise, Y up) area, PointInPolygon returns
//   1 inside, -1 on the boundary and 0 outside, SimplifyPolygon unions one polygon under a fill
//   type. CleanPolygon(path, distance, isClosed) is this library's 3-argument form: it drops
//   vertices within distance of a neighbour, vertices whose neighbours lie within distance of
//   each other (with the following one), and vertices lying within distance of the line through
//   their neighbours (on an open path only between them, so a doubling back stays); an open
//   path keeps its two end points; a closed result of fewer than 3 points (an open one of fewer
//   than 2) is empty. Kept vertices are the input points, Z included.
// Output Z: see ZCarry.cs.
using System.Collections.Generic;
using Clipper2Lib;

namespace MSClipperLib
{
    public class Clipper
    {
        private readonly List<List<IntPoint>> _subjects = new List<List<IntPoint>>();
        private readonly List<List<IntPoint>> _openSubjects = new List<List<IntPoint>>();
        private readonly List<List<IntPoint>> _clips = new List<List<IntPoint>>();

        public void AddPath(List<IntPoint> path, PolyType polyType, bool closed)
        {
            if (polyType == PolyType.ptClip)
                _clips.Add(path);
            else if (closed)
                _subjects.Add(path);
            else
                _openSubjects.Add(path);
        }

        public void AddPaths(List<List<IntPoint>> paths, PolyType polyType, bool closed)
        {
            foreach (var path in paths)
                AddPath(path, polyType, closed);
        }

        public bool Execute(ClipType clipType, List<List<IntPoint>> solution,
            PolyFillType fillType = PolyFillType.pftEvenOdd)
        {
            return Execute(clipType, solution, fillType, fillType);
        }

        public bool Execute(ClipType clipType, List<List<IntPoint>> solution,
            PolyFillType subjFillType, PolyFillType clipFillType)
        {
            var zCarry = new ZCarry();
            var clipper = Prepare(zCarry, subjFillType, clipFillType, out var fillRule);
            var closed = new Paths64();
            var open = new Paths64();
            var succeeded = clipper.Execute(ToClipper2(clipType), fillRule, closed, open);
            solution.Clear();
            solution.AddRange(zCarry.Out(closed));
            return succeeded;
        }

        public bool Execute(ClipType clipType, PolyTree polytree, PolyFillType fillType = PolyFillType.pftEvenOdd)
        {
            return Execute(clipType, polytree, fillType, fillType);
        }

        public bool Execute(ClipType clipType, PolyTree polytree, PolyFillType subjFillType, PolyFillType clipFillType)
        {
            var zCarry = new ZCarry();
            var clipper = Prepare(zCarry, subjFillType, clipFillType, out var fillRule);
            var tree = new PolyTree64();
            var open = new Paths64();
            var succeeded = clipper.Execute(ToClipper2(clipType), fillRule, tree, open);
            polytree.Clear();
            CopyChildren(tree, polytree, zCarry);
            polytree.OpenPaths.AddRange(zCarry.Out(open));
            return succeeded;
        }

        public static List<List<IntPoint>> OpenPathsFromPolyTree(PolyTree polytree)
        {
            var result = new List<List<IntPoint>>(polytree.OpenPaths.Count);
            foreach (var path in polytree.OpenPaths)
                result.Add(new List<IntPoint>(path));
            return result;
        }

        public static List<List<IntPoint>> ClosedPathsFromPolyTree(PolyTree polytree)
        {
            var result = new List<List<IntPoint>>();
            AddContours(polytree, result);
            return result;
        }

        public static bool Orientation(List<IntPoint> poly)
        {
            return Clipper2Lib.Clipper.IsPositive(new ZCarry().In(poly));
        }

        public static int PointInPolygon(IntPoint pt, List<IntPoint> path)
        {
            switch (Clipper2Lib.Clipper.PointInPolygon(new Point64(pt.X, pt.Y), new ZCarry().In(path)))
            {
                case PointInPolygonResult.IsInside: return 1;
                case PointInPolygonResult.IsOn: return -1;
                default: return 0;
            }
        }

        public static List<List<IntPoint>> SimplifyPolygon(List<IntPoint> poly,
            PolyFillType fillType = PolyFillType.pftEvenOdd)
        {
            var zCarry = new ZCarry();
            var subject = new Paths64 { zCarry.In(poly) };
            return zCarry.Out(Clipper2Lib.Clipper.Union(subject, ToClipper2(fillType)));
        }

        public static List<IntPoint> CleanPolygon(List<IntPoint> path, double distance, bool isClosed)
        {
            var count = path.Count;
            var minimum = isClosed ? 3 : 2;
            var result = new List<IntPoint>();
            if (count < minimum) return result;

            var distSqrd = distance * distance;
            var next = new int[count];
            var prev = new int[count];
            var removed = new bool[count];
            var checkedOk = new bool[count];
            for (var i = 0; i < count; i++)
            {
                next[i] = (i + 1) % count;
                prev[i] = (i + count - 1) % count;
            }

            // The walk goes forward; a removal sends it back to the previous vertex, which must be
            // judged again against its new neighbour. A closed path is done when the walk reaches
            // a vertex already judged; an open one when it reaches its last point. The end points
            // of an open path are never removed.
            var remaining = count;
            var current = isClosed ? 0 : 1;
            while (remaining >= minimum)
            {
                if (!isClosed && current == count - 1) break;
                if (isClosed && checkedOk[current]) break;

                var before = path[prev[current]];
                var point = path[current];
                var after = path[next[current]];
                if (DistanceSquared(before, after) <= distSqrd)
                {
                    // A spike or a tiny loop: the vertex lies out beyond two points that nearly
                    // coincide, so it goes together with the second of them.
                    if (isClosed || next[current] != count - 1)
                    {
                        Remove(next[current], next, prev, removed, checkedOk);
                        remaining--;
                    }

                    current = Remove(current, next, prev, removed, checkedOk);
                    remaining--;
                }
                else if (DistanceSquared(point, before) <= distSqrd || DistanceSquared(point, after) <= distSqrd ||
                         (DistanceToLineSquared(point, before, after) <= distSqrd &&
                          (isClosed || LiesBetween(point, before, after))))
                {
                    current = Remove(current, next, prev, removed, checkedOk);
                    remaining--;
                }
                else
                {
                    checkedOk[current] = true;
                    current = next[current];
                }

                if (!isClosed && current == 0) current = next[0];
            }

            if (remaining < minimum) return result;

            for (var i = 0; i < count; i++)
            {
                if (!removed[i]) result.Add(path[i]);
            }

            return result;
        }

        /// <summary>Unlinks a vertex, marks both neighbours for judging again, returns the previous one.</summary>
        private static int Remove(int index, int[] next, int[] prev, bool[] removed, bool[] checkedOk)
        {
            removed[index] = true;
            next[prev[index]] = next[index];
            prev[next[index]] = prev[index];
            checkedOk[prev[index]] = false;
            checkedOk[next[index]] = false;
            return prev[index];
        }

        private static double DistanceSquared(IntPoint a, IntPoint b)
        {
            double dx = a.X - b.X;
            double dy = a.Y - b.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>True when the projection of p onto the line falls between its two points.</summary>
        private static bool LiesBetween(IntPoint p, IntPoint lineStart, IntPoint lineEnd)
        {
            double dx = lineEnd.X - lineStart.X;
            double dy = lineEnd.Y - lineStart.Y;
            var dot = dx * (p.X - lineStart.X) + dy * (p.Y - lineStart.Y);
            return dot >= 0 && dot <= dx * dx + dy * dy;
        }

        private static double DistanceToLineSquared(IntPoint p, IntPoint lineStart, IntPoint lineEnd)
        {
            double dx = lineEnd.X - lineStart.X;
            double dy = lineEnd.Y - lineStart.Y;
            var lengthSquared = dx * dx + dy * dy;
            if (lengthSquared == 0) return DistanceSquared(p, lineStart);
            var cross = dx * (p.Y - lineStart.Y) - dy * (p.X - lineStart.X);
            return cross * cross / lengthSquared;
        }

        private Clipper64 Prepare(ZCarry zCarry, PolyFillType subjFillType, PolyFillType clipFillType,
            out FillRule fillRule)
        {
            var clipper = new Clipper64 { PreserveCollinear = false };
            var subjects = zCarry.In(_subjects);
            var openSubjects = zCarry.In(_openSubjects);
            var clips = zCarry.In(_clips);
            if (subjFillType == clipFillType)
            {
                fillRule = ToClipper2(subjFillType);
            }
            else
            {
                subjects = Clipper2Lib.Clipper.Union(subjects, ToClipper2(subjFillType));
                clips = Clipper2Lib.Clipper.Union(clips, ToClipper2(clipFillType));
                fillRule = FillRule.NonZero;
            }

            clipper.AddSubject(subjects);
            clipper.AddOpenSubject(openSubjects);
            clipper.AddClip(clips);
            return clipper;
        }

        private static void CopyChildren(PolyPath64 from, PolyNode to, ZCarry zCarry)
        {
            for (var i = 0; i < from.Count; i++)
            {
                var child = from.Child(i);
                var node = new PolyNode();
                node.Contour.AddRange(zCarry.Out(child.Polygon));
                to.Childs.Add(node);
                CopyChildren(child, node, zCarry);
            }
        }

        private static void AddContours(PolyNode node, List<List<IntPoint>> result)
        {
            foreach (var child in node.Childs)
            {
                result.Add(new List<IntPoint>(child.Contour));
                AddContours(child, result);
            }
        }

        private static Clipper2Lib.ClipType ToClipper2(ClipType clipType)
        {
            switch (clipType)
            {
                case ClipType.ctIntersection: return Clipper2Lib.ClipType.Intersection;
                case ClipType.ctUnion: return Clipper2Lib.ClipType.Union;
                case ClipType.ctDifference: return Clipper2Lib.ClipType.Difference;
                default: return Clipper2Lib.ClipType.Xor;
            }
        }

        private static FillRule ToClipper2(PolyFillType fillType)
        {
            switch (fillType)
            {
                case PolyFillType.pftNonZero: return FillRule.NonZero;
                case PolyFillType.pftPositive: return FillRule.Positive;
                default: return FillRule.EvenOdd;
            }
        }
    }
}
