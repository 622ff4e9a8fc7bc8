/*
 * Geometry helpers on Clipper integer points: grow open segments into outlines, split outlines
 * into islands with their holes, and test points, segments and polygons for crossing, touching or
 * containment. OffsetOpenSegments offsets the segments with ClipperOffset, then passes the
 * outlines to ProcessIntoSeparateIsland. That method unions them into a PolyTree, and
 * ConvertToPolygon walks the tree into outer-plus-holes groups. The segment test
 * HasIntersect(IntPoint…) is the core of the polygon and segment-list crossing checks. When the
 * lines are parallel it falls back to IsPointOnSegment, which relies on Cross and LengthSquared.
 * No state is shared between calls; each method works only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using g3;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{

    /// <summary>
    /// 多边形相关处理功能类
    /// </summary>
    public static partial class PolygonHelper
    {
        /// <summary>
        /// 偏移
        /// </summary>
        /// <param name="polygon"></param>
        /// <param name="distance"></param>
        /// <param name="clearDistance"></param>
        /// <returns></returns>
        public static List<List<List<IntPoint>>> OffsetOpenSegments(this List<Segment> polygon, long distance,
            int clearDistance = CLEAR_DISTANCE)
        {
            // Miter limit 2 and arc tolerance 0.25 control how far mitered corners may reach and
            // how finely the round ends are approximated.
            var offset = new ClipperOffset(2d, 0.25);
            var subjectList = new List<List<IntPoint>>();

            foreach (var segment in polygon)
            {
                // Each segment becomes its own two-point open path, so segments are offset
                // independently and only merge later in the union.
                subjectList.Add(new List<IntPoint> { segment.StartPoint, segment.EndPoint });
            }

            // With etOpenRound each open path is widened on both sides and given round caps,
            // giving a closed stadium-like outline per segment.
            offset.AddPaths(subjectList, JoinType.jtMiter, EndType.etOpenRound);

            var result = new List<List<IntPoint>>();
            offset.Execute(ref result, distance);

            if (clearDistance > 0)
            {
                // Cleaning runs only for a positive clearDistance; passing 0 or less returns the
                // raw offset outlines to the island step.
                result = CleanPolygons(result, clearDistance, true, 8000, 150000);
            }

            return result.ProcessIntoSeparateIsland();
        }

        /// <summary>
        /// 判断多边形方向
        /// </summary>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static ClockWise Orientation(this List<IntPoint> polygon)
        {
            // Clipper.Orientation returning true is mapped to CCW and false to CW.
            if (Clipper.Orientation(polygon))
            {
                return ClockWise.CCW;
            }

            return ClockWise.CW;
        }

        /// <summary>
        /// 将多边形处理成单独的岛
        /// </summary>
        /// <param name="rawPolygons"></param>
        /// <returns></returns>
        public static List<List<List<IntPoint>>> ProcessIntoSeparateIsland(this List<List<IntPoint>> rawPolygons)
        {
            var c = new Clipper();
            PolyTree p = new();
            c.AddPaths(rawPolygons, PolyType.ptSubject, true);
            // The PolyTree overload of Execute nests result contours by containment: top-level
            // children are outer boundaries, their children are holes, and the holes' children are
            // islands inside those holes.
            c.Execute(ClipType.ctUnion, p);

            var polygons = new List<List<List<IntPoint>>>();
            // The rawPolygons argument is passed through but the grouping reads only the tree.
            ConvertToPolygon(rawPolygons, p, ref polygons);
            return polygons;
        }

        /// <summary>
        /// 解集与填充 - 转换为多边形
        /// </summary>
        /// <param name="contours"></param>
        /// <param name="node"></param>
        /// <param name="polygons"></param>
        /// <returns></returns>
        private static void ConvertToPolygon(this List<List<IntPoint>> contours, PolyNode node, ref List<List<List<IntPoint>>> polygons)
        {
            // Each child of node is an outer contour; its own children (holes) are appended after
            // it to form one group.
            for (var i = 0; i < node.ChildCount; i++)
            {
                var childNode = node.Childs[i];

                var list = new List<List<IntPoint>> { childNode.Contour };

                for (var j = 0; j < childNode.ChildCount; j++)
                {
                    list.Add(childNode.Childs[j].Contour);

                    // Recursing into a hole turns the islands inside that hole into separate
                    // groups. Because this runs before polygons.Add, nested islands are added to
                    // the result ahead of the polygon that encloses them.
                    ConvertToPolygon(contours, childNode.Childs[j], ref polygons);
                }

                polygons.Add(list);
            }
        }

        /// <summary>
        /// 判断是否相交
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        public static bool HasIntersect(this List<IntPoint> one, List<IntPoint> two)
        {
            // Both lists are treated as closed rings: the modulo index joins the last vertex back
            // to the first. The first touching or crossing edge pair ends the search; an empty
            // list yields false.
            for (int i1 = 0; i1 < one.Count; i1++)
            {
                var i1NextPoint = (i1 + 1) % one.Count;

                for (int i2 = 0; i2 < two.Count; i2++)
                {
                    var i2NextPoint = (i2 + 1) % two.Count;

                    if (HasIntersect(one[i1], one[i1NextPoint], two[i2], two[i2NextPoint], out _))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 判断两个多边形是否存在包容性
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        public static bool HasContainment(this List<IntPoint> one, List<IntPoint> two)
        {
            // Only vertex 0 of each polygon is tested against the other, so the result reflects
            // those two points alone. Both lists must be non-empty, or indexing vertex 0 throws.
            if (IsPointInsidePolygon(one[0], two) || IsPointInsidePolygon(two[0], one))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 判断点是否在多边形内部
        /// </summary>
        /// <param name="point"></param>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static bool IsPointInsidePolygon(IntPoint point, List<IntPoint> polygon)
        {
            // Even-odd ray casting: each edge that straddles the point's Y and lies to its right
            // along a horizontal ray toggles the result. For square (0,0),(10,0),(10,10),(0,10)
            // and point (5,5), only the edge at x=10 qualifies, so the result is true.
            var result = false; var previous = polygon.Count - 1;
            for (var index = 0; index < polygon.Count; index++)
            {
                var point2 = polygon[index];
                var point3 = polygon[previous];
                // The straddle test already guarantees the two Y values differ; adding 1e-010
                // makes the division floating-point, so the crossing X is not truncated by integer
                // division.
                if (((point2.Y > point.Y) != (point3.Y > point.Y)) && (point.X < (point3.X - point2.X) * (point.Y - point2.Y) / (point3.Y - point2.Y + 1e-010) + point2.X))
                {
                    result = !result;
                }
                previous = index;
            }
            return result;
        }

        /// <summary>
        /// 判断多边形两个中是否相交
        ///     起始相同点可以重合
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        public static bool HasIntersectAsTwoIsNotClosed(this List<IntPoint> one, List<IntPoint> two)
        {
            // one is closed via the modulo wrap, but two is walked as an open polyline: its last
            // vertex is not joined back to its first.
            for (int i1 = 0; i1 < one.Count; i1++)
            {
                var i1NextPoint = (i1 + 1) % one.Count;

                for (int i2 = 0; i2 < two.Count - 1; i2++)
                {
                    var i2NextPoint = i2 + 1;

                    if (HasIntersect(one[i1], one[i1NextPoint], two[i2], two[i2NextPoint], out _))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 两线段相交 （只要顶点接触即可）
        /// </summary>
        /// <param name="p1s"></param>
        /// <param name="p1e"></param>
        /// <param name="p2s"></param>
        /// <param name="p2e"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public static IntPoint? CrossTwoLines(IntPoint p1s, IntPoint p1e, IntPoint p2s, IntPoint p2e)
        {
            // Each line is written as a*x + b*y + d = 0, and Cramer's rule solves the pair. The
            // lines are infinite, so the point may lie outside both segments. Example:
            // (0,0)-(10,10) and (0,10)-(10,0) give a=10, b=-10, d=0, n=-10, p=-10, q=100 and
            // determinant -200, so X=(-1000)/-200=5 and Y=(-1000)/-200=5.
            var a = p1e.Y - p1s.Y;
            var b = p1s.X - p1e.X;
            var d = -p1s.X * p1e.Y + p1s.Y * p1e.X;
            var n = p2e.Y - p2s.Y;
            var p = p2s.X - p2e.X;
            var q = -p2s.X * p2e.Y + p2s.Y * p2e.X;

            // A zero determinant means the lines are parallel or coincident, and null is returned.
            // Otherwise the long division truncates toward zero, and Z is copied from p1s.
            if (a * p - n * b != 0)
            {
                return new IntPoint
                {
                    X = (b * q - p * d) / (a * p - n * b),
                    Y = (n * d - a * q) / (a * p - n * b),
                    Z = p1s.Z,
                };
            }

            return null;
        }

        /// <summary>
        /// 计算两向量叉积
        /// </summary>
        /// <param name="p1s"></param>
        /// <param name="p1e"></param>
        /// <param name="p2s"></param>
        /// <param name="p2e"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public static IntPoint Cross(IntPoint p1s, IntPoint p1e, IntPoint p2s, IntPoint p2e)
        {
            // Builds the vectors p1e-p1s and p2e-p2s and returns their 3D cross product, whose
            // magnitude equals the product of the two lengths times the sine of the angle between
            // them.
            var a = p1e.X - p1s.X;
            var b = p1e.Y - p1s.Y;
            var d = p1e.Z - p1s.Z;
            var n = p2e.X - p2s.X;
            var p = p2e.Y - p2s.Y;
            var q = p2e.Z - p2s.Z;

            return new IntPoint(b * q - d * p, d * n - a * q, a * p - b * n);
        }

        /// <summary>
        /// 计算长度
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public static double LengthSquared(IntPoint one, IntPoint two)
        {
            // Unlike LengthSquaredWithoutZ, this works in double through Math.Pow and includes Z.
            var x = Math.Pow(one.X - two.X, 2);
            var y = Math.Pow(one.Y - two.Y, 2);
            var z = Math.Pow(one.Z - two.Z, 2);
            return x + y + z;
        }

        /// <summary>
        /// 忽略z计算长度
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public static long LengthSquaredWithoutZ(IntPoint one, IntPoint two)
        {
            // Squared planar distance in long arithmetic; Z is ignored entirely.
            return (one.X - two.X) * (one.X - two.X) + (one.Y - two.Y) * (one.Y - two.Y);
        }

        /// <summary>
        /// 判断点是否在线段上
        /// </summary>
        /// <param name="pointCheck"></param>
        /// <param name="p00"></param>
        /// <param name="p01"></param>
        /// <returns></returns>
        public static bool IsPointOnSegment(this IntPoint pointCheck, IntPoint p00, IntPoint p01)
        {
            //  使用和直线方程一样方法，算出线段方程 -- 计算起终点的XYZ
            var dxc = (pointCheck.X >= p00.X && pointCheck.X <= p01.X) || (pointCheck.X <= p00.X && pointCheck.X >= p01.X);
            // The point must fall within the segment's bounding box on every axis, which rules out
            // points on the line's extension beyond either end.
            var dyc = (pointCheck.Y >= p00.Y && pointCheck.Y <= p01.Y) || (pointCheck.Y <= p00.Y && pointCheck.Y >= p01.Y);
            var dzc = (pointCheck.Z >= p00.Z && pointCheck.Z <= p01.Z) || (pointCheck.Z <= p00.Z && pointCheck.Z >= p01.Z);

            if (dxc && dyc && dzc)
            {
                // |AB × AP| equals |AB| times the point's distance from line AB, so this compares
                // that product against four times the squared segment length. A zero-length
                // segment leaves zero on the right side, so the strict comparison fails for it.
                var distance = (Cross(p00, p01, p00, pointCheck)).LengthSquaredDouble();
                return distance < LengthSquared(p00, p01) * 4;
            }

            return false;
        }

        /// <summary>
        /// 判断两线段是否相交
        /// </summary>
        /// <param name="p00"></param>
        /// <param name="p01"></param>
        /// <param name="p10"></param>
        /// <param name="p11"></param>
        /// <param name="intersectPoint"></param>
        /// <returns></returns>
        public static bool HasIntersect(this IntPoint p00, IntPoint p01, IntPoint p10, IntPoint p11, out IntPoint? intersectPoint)
        {
            intersectPoint = null;

            var x1 = p00.X;
            var y1 = p00.Y;
            var x2 = p01.X;
            var y2 = p01.Y;

            var x3 = p10.X;
            var y3 = p10.Y;
            var x4 = p11.X;
            var y4 = p11.Y;

            // Parametric form: the point is p00 + t*(p01-p00) and p10 + u*(p11-p10). A zero
            // denominator means the segments are parallel, collinear or degenerate.
            var denominator = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4); //  分母
            if (denominator == 0)
            {
                //  起始重合
                if (IsPointOnSegment(p00, p10, p11) || IsPointOnSegment(p01, p10, p11)
                 || IsPointOnSegment(p10, p00, p01) || IsPointOnSegment(p11, p00, p01))
                {
                    // In this branch true is returned with intersectPoint still null, which is why
                    // callers check for null before using the point.
                    return true;
                }

                return false;
            }

            var t = (double)((x1 - x3) * (y3 - y4) - (y1 - y3) * (x3 - x4)) / denominator;
            // Values of t within 0.001 outside [0,1] are snapped to the nearest end, so near-end
            // hits count. u gets no such tolerance.
            if (t < 0 && 0 - t < 0.001) //  精度误差处理
            {
                t = 0;
            }
            if (t > 1 && t - 1 < 0.001)
            {
                t = 1;
            }

            var u = -(double)((x1 - x2) * (y1 - y3) - (y1 - y2) * (x1 - x3)) / denominator;

            // Example: (0,0)-(10,0) against (5,-5)-(5,5) gives denominator 100, t=50/100=0.5 and
            // u=0.5, so the point is (5,0). Z is always set to 0 here.
            if (t is >= 0 and <= 1 && u is >= 0 and <= 1)
            {
                var x = x1 + t * (x2 - x1);
                var y = y1 + t * (y2 - y1);
                intersectPoint = new IntPoint(x, y, 0d);

                return true;
            }

            return false;
        }

        #region [方法扩展]

        /// <summary>
        /// 判断两多边形是否相交
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <param name="intersectionPoint"></param>
        /// <param name="oneIntersectionSegment"></param>
        /// <param name="twoIntersectionSegment"></param>
        /// <returns></returns>
        public static bool HasIntersect(this List<Segment> one, Segment two, out IntPoint intersectionPoint, out Segment oneIntersectionSegment, out Segment twoIntersectionSegment)
        {
            // Stops at the first segment of one that touches two, so at most one hit is reported
            // even if several exist.
            foreach (var item in one)
            {
                if (HasIntersect(item.StartPoint, item.EndPoint, two.StartPoint, two.EndPoint, out var point))
                {
                    if (point == null)
                    {
                        // A null point comes from the parallel/collinear branch; the endpoint of
                        // item nearer to two.StartPoint, by IntPointHelper.Length, stands in for
                        // it.
                        var startPointDistance = IntPointHelper.Length(item.StartPoint - two.StartPoint);
                        var endPointDistance = IntPointHelper.Length(item.EndPoint - two.StartPoint);

                        //  取距离较近的端点
                        intersectionPoint = startPointDistance <= endPointDistance ? item.StartPoint : item.EndPoint;
                    }
                    else
                    {
                        intersectionPoint = point.Value;
                    }

                    oneIntersectionSegment = item;
                    twoIntersectionSegment = two;
                    return true;
                }
            }

            // On no hit the out segments are null and intersectionPoint is the default IntPoint.
            oneIntersectionSegment = null;
            twoIntersectionSegment = null;
            intersectionPoint = default;
            return false;
        }

        /// <summary>
        /// 判断两多边形是否相交
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <param name="intersections"></param>
        /// <returns></returns>
        public static bool HasIntersect(this List<Segment> one, Segment two, out List<(IntPoint point, Segment segment)> intersections)
        {
            intersections = new List<(IntPoint, Segment)>();

            // Unlike the overload above, every segment of one is checked and each hit is recorded
            // with the segment that produced it.
            foreach (var item in one)
            {
                if (HasIntersect(item.StartPoint, item.EndPoint, two.StartPoint, two.EndPoint, out var point))
                {
                    if (point == null)
                    {
                        //  取距离较近的端点
                        intersections.Add((IntPointHelper.Length(item.StartPoint - two.StartPoint) <=
                                           IntPointHelper.Length(item.EndPoint - two.StartPoint)
                                               ? item.StartPoint
                                               : item.EndPoint, item));
                    }
                    else
                    {
                        intersections.Add((point.Value, item));
                    }
                }
            }

            if (intersections.Any())
            {
                return true;
            }

            // When nothing intersects, callers receive null rather than an empty list.
            intersections = null;
            return false;
        }

        /// <summary>
        /// 判断点是否在多边形内或边上
        /// </summary>
        /// <param name="point"></param>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static bool IsInside(this IntPoint point, List<IntPoint> polygon)
        {
            // PointInPolygon returns 0 when outside, so only that value gives false here.
            var result = Clipper.PointInPolygon(point, polygon);

            //  1 表示在内部，-1 表示在边上
            if (result == 1 || result == -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 判断线段是否在多边形内
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="polygon"></param>
        /// <returns></returns>
        public static bool IsInside(this Segment segment, List<Segment> polygon)
        {
            // The segment list is flattened to vertices on every call. Only the two endpoints are
            // tested, each inside or on the boundary, so nothing between them is checked.
            var points = SegmentsToPoints(polygon);

            if (segment.StartPoint.IsInside(points)
             && segment.EndPoint.IsInside(points))
            {
                return true;
            }

            return false;
        }

        #endregion

    }
}
