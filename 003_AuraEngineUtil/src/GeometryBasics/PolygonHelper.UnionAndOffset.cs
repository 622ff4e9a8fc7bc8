using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Polygon helper class
    /// </summary>
    public static partial class PolygonHelper
    {
        /// <summary>
        /// Internal implementation for Polygon unions operation
        /// ALWAYS CLONE RESULTED POLYGONS!
        /// </summary>
        /// <param name="one">First polygon</param>
        /// <param name="other">Other polygon</param>
        /// <param name="alwaysClonePolys">Set to TRUE it will always clone the polygons it returns unchanged</param>
        /// <returns>List of island with shell list for each island</returns>
        public static List<List<List<IntPoint>>> UnionPoly(this List<List<List<IntPoint>>> one,
            List<List<List<IntPoint>>> other, bool alwaysClonePolys = true)
        {
            // Both inputs null gives null, not an empty list. Callers of this overload must handle
            // a null result.
            if (one == null && other == null)
            {
                return null;
            }

            if (one == null || !one.Any())
            {
                if (other != null && other.Any())
                {
                    // The early return copies only the outer list. When alwaysClonePolys is false,
                    // the shell lists are still the caller's own, so changing them changes the
                    // input.
                    return new List<List<List<IntPoint>>>(
                        alwaysClonePolys ? Clone(other) : other);
                }
            }

            if (other == null || !other.Any())
            {
                if (one != null && one.Any())
                {
                    return new List<List<List<IntPoint>>>(
                        alwaysClonePolys ? Clone(one) : one);
                }
            }

            var result = new List<List<List<IntPoint>>>();
            // Both island lists go through Flatten so they can be passed to the path-list
            // union below.
            var polyone = one.Flatten();
            var polytwo = other.Flatten();

            // The path-list union already splits its output into islands. Each of those is run
            // through ProcessIntoSeparateIsland again, and every island it yields is added to the
            // result.
            foreach (var island in polyone.UnionPoly(polytwo, alwaysClonePolys))
            {
                result.AddRange(island.ProcessIntoSeparateIsland());
            }

            return result;
        }

        /// <summary>
        /// Internal implementation for Polygon unions operation
        /// </summary>
        /// <param name="one">First polygon</param>
        /// <param name="other">Other polygon</param>
        /// <param name="alwaysClonePolys">Set to TRUE it will always clone the polygons it returns unchanged</param>
        /// <returns>List of island with shell list for each island</returns>
        public static List<List<List<IntPoint>>> UnionPoly(this List<List<List<IntPoint>>> one,
            List<List<IntPoint>> other, bool alwaysClonePolys = true)
        {
            // Both inputs null gives null, as in the island-list overload.
            if (one == null && other == null)
            {
                return null;
            }

            if (one == null || !one.Any())
            {
                if (other != null && other.Any())
                {
                    // The loose paths in other are split into islands of shells and holes.
                    return (alwaysClonePolys ? Clone(other) : other).ProcessIntoSeparateIsland();
                }
            }

            // The trailing space after the condition has no effect.
            if (other == null || !other.Any()) 
            {
                if (one != null && one.Any())
                {
                    // The islands of one come back as they are, with only the outer list copied
                    // unless alwaysClonePolys is true.
                    return new List<List<List<IntPoint>>>(
                        alwaysClonePolys ? Clone(one) : one);
                }
            }

            var result = new List<List<List<IntPoint>>>();
            var polyone = one.Flatten();
            // Other is already a flat path list, so it goes into the union unchanged.
            var polytwo = other;
            foreach (var island in polyone.UnionPoly(polytwo, alwaysClonePolys))
            {
                result.AddRange(island.ProcessIntoSeparateIsland());
            }

            return result;
        }


        /// <summary>
        /// Internal implementation for Polygon unions operation
        /// </summary>
        /// <param name="one">First polygon</param>
        /// <param name="other">Other polygon</param>
        /// <returns>List of island with shell list for each island</returns>
        public static List<List<List<IntPoint>>> UnionPoly(this List<IntPoint> one, List<IntPoint> other)
        {
            // A fresh Clipper is made for each call, so no paths carry over from earlier calls.
            var newClipper = new Clipper();
            // Both paths are subjects and there is no clip set. The union therefore merges
            // everything given, including overlaps within one input.
            newClipper.AddPath(one, PolyType.ptSubject, true);
            newClipper.AddPath(other, PolyType.ptSubject, true);

            var response = new List<List<IntPoint>>();

            // NonZero fill treats an area as inside when its winding count is not zero. Two
            // overlapping outlines wound the same way merge into one. A path wound the other way
            // cancels the area it covers.
            newClipper.Execute(ClipType.ctUnion, response, PolyFillType.pftNonZero, PolyFillType.pftNonZero);

            // Cleaning runs before the split into islands, so shells and holes are assigned from
            // the cleaned outlines.
            return CleanPolygons(response).ProcessIntoSeparateIsland();
        }

        /// <summary>
        /// Internal implementation for Polygon unions operation
        /// ALWAYS CLONE RESULTED POLYGONS!
        /// </summary>
        /// <param name="one">First polygon</param>
        /// <param name="other">Other polygon</param>
        /// <param name="alwaysClonePolys">Set to TRUE it will always clone the polygons it returns unchanged</param>
        /// <returns>List of island with shell list for each island</returns>
        public static List<List<List<IntPoint>>> UnionPoly(this List<List<IntPoint>> one, 
            List<List<IntPoint>> other, bool alwaysClonePolys = true)
        {
            // Unlike the overloads above, empty or null on both sides gives an empty list, never
            // null.
            if ((one == null || !one.Any()) &&
                (other == null || !other.Any()))
            {
                return new List<List<List<IntPoint>>>();
            }

            if (one == null || !one.Any())
            {
                if (other != null && other.Any())
                {
                    // The non-empty side is only split into islands of shells and holes, without
                    // the nonzero union and the cleaning below.
                    return (alwaysClonePolys ? Clone(other) : other).ProcessIntoSeparateIsland();
                }
            }

            if (other == null || !other.Any())
            {
                if (one != null && one.Any())
                {
                    return (alwaysClonePolys ? Clone(one) : one).ProcessIntoSeparateIsland();
                }
            }

            // All paths of both inputs go in as subjects, so the union also merges overlaps inside
            // each input.
            var newClipper = new Clipper();

            newClipper.AddPaths(one, PolyType.ptSubject, true);
            newClipper.AddPaths(other, PolyType.ptSubject, true);

            var response = new List<List<IntPoint>>();

            newClipper.Execute(ClipType.ctUnion, response, PolyFillType.pftNonZero, PolyFillType.pftNonZero);

            return CleanPolygons(response).ProcessIntoSeparateIsland();
        }

        /// <summary>
        /// Polygon offset function
        /// </summary>
        /// <param name="polygon">Polygon</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">
        /// TRUE  - Do not delete small area,
        /// FALSE - Delete small area
        /// </param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<IntPoint>> Offset(this List<IntPoint> polygon, long distance, int clearDistance = CLEAR_DISTANCE,
            bool doNotDeleteSmallArea = false)
        {
            // Offset, the default join, uses mitred corners. The 2.0 passed to ClipperOffset is
            // its miter limit. With distance 100, a sharp corner is squared off once its point
            // would reach more than 200 units from the source vertex.
            NullValidationHelper.CheckReturnNullIfNull("polygon", polygon);

            var offset = new ClipperOffset(2.0);
            offset.AddPath(polygon, JoinType.jtMiter, EndType.etClosedPolygon);
            var output = new List<List<IntPoint>>();
            // A positive distance grows the outline and a negative one shrinks it. Shrinking can
            // split it into several paths or remove it. Output is replaced by Execute, not
            // appended to.
            offset.Execute(ref output, distance);
            // A clearDistance of zero or less skips cleaning entirely. Small areas are then kept
            // whatever doNotDeleteSmallArea says.
            if (clearDistance > 0)
            {
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            return output;
        }
        /// <summary>
        /// Polygons offset function
        /// </summary>
        /// <param name="polygons">Polygons</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">
        /// TRUE  - Do not delete small area,
        /// FALSE - Delete small area
        /// </param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<IntPoint>> Offset(this List<List<IntPoint>> polygons, long distance, int clearDistance = CLEAR_DISTANCE,
            bool doNotDeleteSmallArea = false)
        {
            NullValidationHelper.CheckReturnNullIfNull("polygons", polygons);

            var offset = new ClipperOffset(2.0);
            // Every path is offset in one pass, so outlines that grow into each other come out
            // merged.
            offset.AddPaths(polygons, JoinType.jtMiter, EndType.etClosedPolygon);
            var output = new List<List<IntPoint>>();
            offset.Execute(ref output, distance);
            if (clearDistance > 0)
            {
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            return output;
        }

        /// <summary>
        /// Polygon Islands offset function
        /// </summary>
        /// <param name="islands">Islands</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">
        /// TRUE  - Do not delete small area,
        /// FALSE - Delete small area
        /// </param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<List<IntPoint>>> Offset(this List<List<List<IntPoint>>> islands, long distance, int clearDistance = CLEAR_DISTANCE,
            bool doNotDeleteSmallArea = false)
        {
            NullValidationHelper.CheckReturnNullIfNull("islands", islands);

            var offset = new ClipperOffset(2.0);
            // All islands share one offsetter, so islands that touch after growing merge into one.
            // The flat result is split back into islands at the end.
            foreach(var island in islands)
            {
                offset.AddPaths(island, JoinType.jtMiter, EndType.etClosedPolygon);
            }

            var output = new List<List<IntPoint>>();
            offset.Execute(ref output, distance);
            if (clearDistance > 0)
            {
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            // The split runs on the cleaned output, so an area dropped by cleaning never becomes
            // an island.
            return output.ProcessIntoSeparateIsland();
        }

        /// <summary>
        /// Polygon Islands offset function
        /// </summary>
        /// <param name="islands">Islands</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">
        /// TRUE  - Do not delete small area,
        /// FALSE - Delete small area
        /// </param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<List<IntPoint>>> Offset(this IReadOnlyList<List<List<IntPoint>>> islands, long distance, int clearDistance = CLEAR_DISTANCE,
            bool doNotDeleteSmallArea = false)
        {
            NullValidationHelper.CheckReturnNullIfNull("islands", islands);

            var offset = new ClipperOffset(2.0);
            // This duplicates the List overload for IReadOnlyList callers. Keep the two in step.
            foreach (var island in islands)
            {
                offset.AddPaths(island, JoinType.jtMiter, EndType.etClosedPolygon);
            }

            var output = new List<List<IntPoint>>();
            offset.Execute(ref output, distance);
            if (clearDistance > 0)
            {
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            return output.ProcessIntoSeparateIsland();
        }

        /// <summary>
        /// Polygons offset function
        /// </summary>
        /// <param name="polygons">Polygons</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="mitterLimit">Mitter limit</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">
        /// TRUE  - Do not delete small area,
        /// FALSE - Delete small area
        /// </param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<IntPoint>> Offset(this List<List<IntPoint>> polygons, long distance,
            double mitterLimit, int clearDistance = CLEAR_DISTANCE,
            bool doNotDeleteSmallArea = false)
        {
            NullValidationHelper.CheckReturnNullIfNull("polygons", polygons);

            // The given limit replaces the 2.0 set by the constructor. With limit 3 and distance
            // 50, corners are squared beyond 150 units from the vertex.
            var offset = new ClipperOffset(2.0)
            {
                MiterLimit = mitterLimit
            };
            offset.AddPaths(polygons, JoinType.jtMiter, EndType.etClosedPolygon);
            var output = new List<List<IntPoint>>();
            offset.Execute(ref output, distance);
            if (clearDistance > 0)
            {
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            return output;
        }

        /// <summary>
        /// Polygon Islands offset function
        /// </summary>
        /// <param name="islands">Islands</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">
        /// TRUE  - Do not delete small area,
        /// FALSE - Delete small area
        /// </param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<List<IntPoint>>> OffsetSquare(this IReadOnlyList<List<List<IntPoint>>> islands, long distance,
            int clearDistance = CLEAR_DISTANCE,
            bool doNotDeleteSmallArea = false)
        {
            NullValidationHelper.CheckReturnNullIfNull("islands", islands);

            var offset = new ClipperOffset(2.0);
            foreach (var island in islands)
            {
                // Square joins cut every convex corner at the offset distance, whatever its angle,
                // instead of only past the miter limit.
                offset.AddPaths(island, JoinType.jtSquare, EndType.etClosedPolygon);
            }

            var output = new List<List<IntPoint>>();
            offset.Execute(ref output, distance);
            if (clearDistance > 0)
            {
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            // As in the mitred island overload, touching islands merge before being split again.
            return output.ProcessIntoSeparateIsland();
        }


        /// <summary>
        /// Polygon offset function
        /// </summary>
        /// <param name="polygons">Polygons</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">TRUE - Do not delete small area,
        /// FALSE - Delete small area</param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<IntPoint>> OffsetSquare(this List<List<IntPoint>> polygons, long distance,
            int clearDistance = CLEAR_DISTANCE, bool doNotDeleteSmallArea = false)
        {
            NullValidationHelper.CheckReturnNullIfNull("polygons", polygons);

            var offset = new ClipperOffset(2.0);
            offset.AddPaths(polygons, JoinType.jtSquare, EndType.etClosedPolygon);
            var output = new List<List<IntPoint>>();
            offset.Execute(ref output, distance);
            if (clearDistance > 0)
            {
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            return output;
        }

        /// <summary>
        /// Polygon offset function
        /// </summary>
        /// <param name="polygon">Polygon</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">TRUE - Do not delete small area,
        /// FALSE - Delete small area</param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<IntPoint>> OffsetRound(this List<IntPoint> polygon, long distance,
           int clearDistance = CLEAR_DISTANCE, bool doNotDeleteSmallArea = false)
        {
            NullValidationHelper.CheckReturnNullIfNull("polygon", polygon);

            // The 2.0 miter limit has no effect on round joins. Corner smoothness depends on the
            // offsetter's arc tolerance, which is left at its default.
            var offset = new ClipperOffset(2.0);
            offset.AddPath(polygon, JoinType.jtRound, EndType.etClosedPolygon);
            var output = new List<List<IntPoint>>();
            offset.Execute(ref output, distance);
            if (clearDistance > 0)
            {
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            return output;
        }

        /// <summary>
        /// Polygon offset function
        /// </summary>
        /// <param name="polygons">Polygons</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">TRUE - Do not delete small area,
        /// FALSE - Delete small area</param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<IntPoint>> OffsetRound(this List<List<IntPoint>> polygons, long distance,
           int clearDistance = CLEAR_DISTANCE, bool doNotDeleteSmallArea = false)
        {
            NullValidationHelper.CheckReturnNullIfNull("polygons", polygons);

            var offset = new ClipperOffset(2.0);
            offset.AddPaths(polygons, JoinType.jtRound, EndType.etClosedPolygon);
            var output = new List<List<IntPoint>>();
            offset.Execute(ref output, distance);
            if (clearDistance > 0)
            {
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            return output;
        }

        /// <summary>
        /// Polygon offset function
        /// </summary>
        /// <param name="polygons">Islands</param>
        /// <param name="distance">Offset distance</param>
        /// <param name="clearDistance">Distance for clearing polygon</param>
        /// <param name="doNotDeleteSmallArea">
        /// TRUE  - Do not delete small area,
        /// FALSE - Delete small area
        /// </param>
        /// <returns>Resulted polygon offset</returns>
        [ExcludeFromCodeCoverage]
        public static List<List<IntPoint>> OffsetRound(this List<List<List<IntPoint>>> polygons, long distance,
           int clearDistance = CLEAR_DISTANCE, bool doNotDeleteSmallArea = false)
        {
            NullValidationHelper.CheckReturnNullIfNull("polygons", polygons);

            var offset = new ClipperOffset(2.0);
            // The islands are flattened into one path list and all offset together. The result is
            // returned as a flat list, not split into islands, unlike the other island overloads.
            offset.AddPaths(polygons.SelectMany(x=> x).ToList(), 
                JoinType.jtRound, EndType.etClosedPolygon);
            var output = new List<List<IntPoint>>();
            offset.Execute(ref output, distance);
            if (clearDistance > 0)
            {
                // Cleaning applies to the merged outlines, so a small area next to a larger island
                // is judged on its own merged shape.
                output = CleanPolygons(output, clearDistance, doNotDeleteSmallArea: doNotDeleteSmallArea);
            }

            return output;
        }
    }
}
