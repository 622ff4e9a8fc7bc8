/*
 * List helpers for polygon work. One pair rotates a list so that a chosen element comes first. The
 * other pair compares two polygons as unordered collections of points, converting the segment form
 * to points first.
 */
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura.Engine.Util.PolygonOptimizer
{
    public static class PolygonOptimizerExtension
    {
        /// <summary>
        /// Maps each position i to (i - start + n) % n, so for n=4 and start=1 this gives
        /// [3,0,1,2]. Returns null when n is zero or negative.
        /// </summary>
        public static List<int> NewOrder(int lstCount, int newStartIndex)
        {
            if (lstCount <= 0) return null;
            var indexes = new List<int>(lstCount);
            var i = 0;
            int newIndex;

            do
            {
                newIndex = (i - newStartIndex + lstCount) % lstCount;
                indexes.Add(newIndex);
                i++;
            }
            while (i < lstCount);
            return indexes;
        }

        public static List<T> ReorderList<T>(this List<T> source, int newStartIndex)
        {
            // A null or empty list, or a start outside 0..Count-1, yields null rather than an
            // exception.
            if (source == null || !source.Any() || newStartIndex >= source.Count || newStartIndex < 0)
                return null;

            var indexes = NewOrder(source.Count, newStartIndex);
            var lst = new T[source.Count];
            var i = 0;
            int newIndex;

            do
            {
                newIndex = indexes[i];
                // Each element moves to its mapped slot, so [a,b,c,d] with start 1 becomes
                // [b,c,d,a].
                lst[newIndex] = source[i];
                i++;
            }
            while (i < source.Count);
            return lst.ToList();
        }

        public static bool IsTheSamePoly(this List<Segment> source, List<Segment> check)
        {
            if (source == null || !source.Any() || check == null || !check.Any()) return false;
            int sourceCount;
            int checkCount;
            sourceCount = source.Count;
            checkCount = check.Count;

            // Counts that differ by more than one are rejected before any point conversion is
            // done.
            if (sourceCount != checkCount && Math.Abs(sourceCount - checkCount) != 1)
                return false;

            var sp = source.SegmentsToPoints();
            var cp = check.SegmentsToPoints();
            return sp.IsTheSamePoly(cp);
        }

        public static bool IsTheSamePoly(this List<IntPoint> source, List<IntPoint> check)
        {
            if (source == null || !source.Any() || check == null || !check.Any()) return false;
            int sourceCount;
            int checkCount;
            sourceCount = source.Count;
            checkCount = check.Count;

            if (sourceCount != checkCount && Math.Abs(sourceCount - checkCount) != 1)
                return false;

            var clone = check.Clone();
            var isTheSamePoly = true;

            // Each source point, matched by ==, consumes one equal point from the clone.
            // Duplicates must therefore appear equally often in both lists, while order does not
            // matter.
            foreach (var mPoint in source)
            {
                var item = clone.FirstOrDefault(x => x == mPoint);
                if (!clone.Any(x => x == mPoint))
                {
                    isTheSamePoly = false;
                    break;
                }
                else
                    clone.Remove(item);
            }

            // True only if every source point found a match and no clone point is left over.
            return isTheSamePoly && clone.Count == 0;
        }
    }
}
