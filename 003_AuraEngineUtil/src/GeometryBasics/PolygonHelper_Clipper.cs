/*
 * Subtracts or merges integer polygons with Clipper boolean operations, accepting single paths,
 * path lists and lists of path groups. The grouped overloads at the top flatten their inputs into
 * one path list and delegate to the path-list overload, which runs a closed-path difference,
 * cleans the output with clearDistance and regroups it with ProcessIntoSeparateIsland. The
 * single-path and mixed overloads call Clipper directly and clean with default settings. A null or
 * empty subject yields an empty list, and an empty clip returns the subject, cloned unless
 * alwaysCloneSubject is false. UnionPoly follows the same flatten-then-regroup pattern.
 */
using System.Collections.Generic;
using System.Linq;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// Group levels of both sides are discarded by Flatten, so overlapping groups are clipped
        /// together as one path set and regrouped afterwards.
        /// </summary>
        public static List<List<List<IntPoint>>> Difference(this List<List<List<IntPoint>>> subject, List<List<List<IntPoint>>> clip, int clearDistance = CLEAR_DISTANCE, bool alwaysCloneSubject = true, bool doNotDeleteSmallArea = false)
        {
            if (subject == null || !subject.Any()) return new List<List<List<IntPoint>>>();

            // With no clip the subject comes back with its original grouping, not regrouped, and
            // shares its lists with the caller when alwaysCloneSubject is false.
            if (subject.Any())
                if (clip == null || !clip.Any())
                    return alwaysCloneSubject ? Clone(subject) : subject;

            var result = new List<List<List<IntPoint>>>();
            var sub = subject.Flatten();
            var cli = clip.Flatten();
            // After delegation, alwaysCloneSubject only matters if the flattened clip holds no
            // paths, which sends the call down the empty-clip branch.
            var diff = sub.Difference(cli, clearDistance, doNotDeleteSmallArea, alwaysCloneSubject);
            // Copies the groups into a fresh outer list, so the caller never gets the list
            // returned by the delegated call.
            if (diff.Any()) result.AddRange(diff);
            return result;
        }


        public static List<List<List<IntPoint>>> Difference(this List<List<IntPoint>> subject, List<List<List<IntPoint>>> clip, int clearDistance = CLEAR_DISTANCE, bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any()) return new List<List<List<IntPoint>>>();

            if (subject.Any())
                if (clip == null || !clip.Any())
                    return (alwaysCloneSubject ? Clone(subject) : subject).ProcessIntoSeparateIsland();

            var result = new List<List<List<IntPoint>>>();
            var cli = clip.Flatten();
            // Passes true for doNotDeleteSmallArea, so small pieces survive cleaning here, whereas
            // the grouped overload forwards the caller's flag, which defaults to false.
            var diff = subject.Difference(cli, clearDistance, true, alwaysCloneSubject);
            if (diff.Any()) result.AddRange(diff);
            return result;
        }


        public static List<List<List<IntPoint>>> Difference(this List<List<IntPoint>> subject, IReadOnlyList<List<List<IntPoint>>> clip, int clearDistance = CLEAR_DISTANCE, bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any()) return new List<List<List<IntPoint>>>();

            if (subject != null)
                if (subject.Any())
                    if (clip == null || !clip.Any())
                        return (alwaysCloneSubject ? Clone(subject) : subject).ProcessIntoSeparateIsland();

            var result = new List<List<List<IntPoint>>>();
            var cli = clip.Flatten();
            // Same call as the List-based overload above; only the clip's declared type differs,
            // so read-only collections can be passed.
            var diff = subject.Difference(cli, clearDistance, true, alwaysCloneSubject);
            if (diff.Any()) result.AddRange(diff);
            return result;
        }


        public static List<List<List<IntPoint>>> Difference(this List<IntPoint> subject, List<IntPoint> clip, bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any()) return new List<List<List<IntPoint>>>();

            if (subject.Any())
                if (clip == null || !clip.Any())
                    return new List<List<List<IntPoint>>> { new List<List<IntPoint>> { alwaysCloneSubject ? Clone(subject) : subject } };

            var result = new List<List<IntPoint>>();
            var clipper = new Clipper();
            clipper.AddPath(subject, PolyType.ptSubject, true);
            clipper.AddPath(clip, PolyType.ptClip, true);
            // Both paths are added as closed polygons; for example, a square from (0,0) to (10,10)
            // minus one from (5,0) to (15,10) leaves the rectangle from (0,0) to (5,10).
            clipper.Execute(ClipType.ctDifference, result);
            return result.CleanPolygons().ProcessIntoSeparateIsland();
        }


        public static List<List<List<IntPoint>>> Difference(this List<List<IntPoint>> subject, List<List<IntPoint>> clip, int clearDistance = CLEAR_DISTANCE, bool doNotDeleteSmallArea = false, bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any()) return new List<List<List<IntPoint>>>();

            if (subject.Any())
                if (clip == null || !clip.Any())
                    return (alwaysCloneSubject ? Clone(subject) : subject).ProcessIntoSeparateIsland();

            var result = new List<List<IntPoint>>();
            var clipper = new Clipper();
            clipper.AddPaths(subject, PolyType.ptSubject, true);
            clipper.AddPaths(clip, PolyType.ptClip, true);
            clipper.Execute(ClipType.ctDifference, result);
            // The only overload that forwards clearDistance and doNotDeleteSmallArea to
            // CleanPolygons; the others use its defaults.
            return result.CleanPolygons(clearDistance, doNotDeleteSmallArea).ProcessIntoSeparateIsland();
        }


        public static List<List<List<IntPoint>>> Difference(this List<List<List<IntPoint>>> subject, List<IntPoint> clip, bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any()) return new List<List<List<IntPoint>>>();

            if (subject.Any())
                if (clip == null || !clip.Any())
                    return alwaysCloneSubject ? Clone(subject) : subject;


            var result = new List<List<IntPoint>>();
            var clipper = new Clipper();
            // All subject groups are merged into one subject path set before the clip is removed.
            clipper.AddPaths(subject.Flatten(), PolyType.ptSubject, true);
            clipper.AddPath(clip, PolyType.ptClip, true);
            clipper.Execute(ClipType.ctDifference, result);
            return result.CleanPolygons().ProcessIntoSeparateIsland();
        }


        public static List<List<List<IntPoint>>> Difference(this List<List<List<IntPoint>>> subject, List<List<IntPoint>> clip, bool alwaysCloneSubject = true)
        {
            if (subject == null || !subject.Any()) return new List<List<List<IntPoint>>>();

            if (subject.Any())
                if (clip == null || !clip.Any())
                    return alwaysCloneSubject ? Clone(subject) : subject;


            var result = new List<List<IntPoint>>();
            var clipper = new Clipper();
            clipper.AddPaths(subject.Flatten(), PolyType.ptSubject, true);
            clipper.AddPaths(clip, PolyType.ptClip, true);
            clipper.Execute(ClipType.ctDifference, result);
            return result.CleanPolygons().ProcessIntoSeparateIsland();
        }




        public static List<List<List<IntPoint>>> UnionPoly(this List<List<List<IntPoint>>> one, List<IntPoint> other, bool alwaysClonePolys = true)
        {

            // Returns null, not an empty list, when both inputs are null.
            if (one == null && other == null) return null;

            if (one == null || !one.Any())
                if (other != null && other.Any())
                    return new List<List<List<IntPoint>>> { new List<List<IntPoint>> { alwaysClonePolys ? Clone(other) : other } };

            if (other == null || !other.Any())
                if (one != null && one.Any())
                    return new List<List<List<IntPoint>>>(alwaysClonePolys ? Clone(one) : one);

            var result = new List<List<List<IntPoint>>>();
            var aHugeMess = one.Flatten();
            // Wraps other as a one-path list so it can go to the path-list union, or uses an empty
            // list when other has no points.
            var thing2 = other == null || !other.Any() ? new List<List<IntPoint>>() : new List<List<IntPoint>> { other };
            foreach (var obj in aHugeMess.UnionPoly(thing2, alwaysClonePolys))
                result.AddRange(obj.ProcessIntoSeparateIsland());
            return result;
        }
    }
}
