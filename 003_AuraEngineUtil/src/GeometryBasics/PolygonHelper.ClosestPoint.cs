/*
 * Polygon helpers built on Clipper integer points and segment lists: cutting an open contour down
 * to island areas, finding the nearest point on rings, segment polygons and nested collections of
 * them, and extracting self-overlapping regions. The closest-point overloads nest, with each
 * collection level calling the level below and keeping the smallest distance. long.MaxValue acts
 * as the "nothing found" marker and becomes null on return. The segment overloads also report
 * which polygon and which segment held the winning point.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics {
  public static partial class PolygonHelper {
    #region Get

    /// <summary>
    ///   ПОЛИГОНОВОЕ ПЕРЕСЕЧЕНИЕ
    /// </summary>
    public static List<List<IntPoint>> IntersectForContour(this List<IntPoint> contour, List<List<List<IntPoint>>> areaIslands) {
      // A null or empty contour yields null, not an empty list.
      if (contour == null || !contour.Any()) return null;
      // When the first and last points differ, a copy of the first point is appended so the open
      // subject path also covers the closing edge.
      var contourClosed = contour.First().Equals(contour.Last()) ? contour : new List<IntPoint>(contour) { new IntPoint(contour.First()) };
      // With no islands, the contour is returned unchanged as the only piece.
      if (areaIslands == null || !areaIslands.Any()) return new List<List<IntPoint>> { contour };
      var cl = new Clipper();
      cl.AddPath(contourClosed, PolyType.ptSubject, false);
      // Each island's rings are added as closed clip paths.
      foreach (var areaIsland in areaIslands) cl.AddPaths(areaIsland, PolyType.ptClip, true);
      var solution = new PolyTree();
      // Even-odd fill on the clip side makes rings nested inside an outer ring count as holes.
      cl.Execute(ClipType.ctIntersection, solution, PolyFillType.pftPositive, PolyFillType.pftEvenOdd);
      // The subject is open, so the intersection result is held as open paths, the contour pieces
      // lying within the clip area.
      var result = Clipper.OpenPathsFromPolyTree(solution);
      for (int i = 0; i < result.Count; i++)
      {
        // Walks backward so RemoveAt does not shift points not yet checked; each point not inside
        // any island according to IsInside is dropped.
        for (int j = result[i].Count - 1; j >= 0; j--)
        {
          bool include = false;
          foreach (var areaIsland in areaIslands) if (IsInside(result[i][j], areaIsland)) { include = true; break; }
          if (!include) result[i].RemoveAt(j);
        }
      }
      return result;
    }

    /// <summary>
    /// Returns the index of the segment whose start equals startPoint, or else of the nearest
    /// start; an empty list gives -1.
    /// </summary>
    public static int GetSegmentIndexByStart(this List<Segment> polygon, IntPoint startPoint) {
      var minIndex = -1;
      var minLength = int.MaxValue;

      for (var i = 0; i < polygon.Count; i++) {
        var closestPoint = polygon[i].StartPoint;
        if (closestPoint.Equals(startPoint)) return i;
        var segmentFromStartToSegmentStart = new Segment(startPoint, polygon[i].StartPoint);
        // Using >= keeps the earlier index on ties.
        if (segmentFromStartToSegmentStart.LengthUM >= minLength) continue;
        minLength = segmentFromStartToSegmentStart.LengthUM;
        minIndex = i;
      }
      return minIndex;
    }

    [ExcludeFromCodeCoverage]
    public static void SetZ(this List<Segment> polygon, long zUM) {
      // Applies the same Z to every segment in place.
      foreach (var segment in polygon) segment.SetZFastWay(zUM);
    }

    /// <summary>
    ///   Время печати примитива
    /// </summary>
    /// <param name="speed">mm/min</param>
    [ExcludeFromCodeCoverage]
    public static double GetTime(this List<Segment> polygon, int speed) => polygon.Sum(el => el.Length / speed);

    #region GetClosestPoint

    public static (IntPoint, long)? GetClosestPoint(this List<List<List<IntPoint>>> polygons, IntPoint pointFrom) {
      if (polygons == null) return null;
      // long.MaxValue is the marker meaning no candidate yet.
      var closestResult = (new IntPoint(), long.MaxValue);
      foreach (var polygon in polygons) {
        var result = GetClosestPoint(polygon, pointFrom);
        if (result == null) continue;
        if (result.Value.Item2 < closestResult.Item2) closestResult = (result.Value.Item1, result.Value.Item2);
      }
      // Null when no inner ring produced a result, including for an empty list.
      return closestResult.Item2 == long.MaxValue ? null : closestResult;
    }

    public static (IntPoint, long)? GetClosestPoint(this List<List<IntPoint>> polygons, IntPoint pointFrom) {
      if (polygons == null) return null;
      var closestResult = (new IntPoint(), long.MaxValue);
      foreach (var polygon in polygons) {
        var result = GetClosestPoint(polygon, pointFrom);
        if (result == null) continue;
        if (result.Value.Item2 < closestResult.Item2) closestResult = (result.Value.Item1, result.Value.Item2);
      }
      return closestResult.Item2 == long.MaxValue ? null : closestResult;
    }

    /// <summary>
    /// idPoly is the index into the outer list; idLine is the segment index inside that polygon.
    /// </summary>
    public static (IntPoint closesetPoint, long distance, int idPoly, int idLine)? GetClosestPoint(this List<List<Segment>> one, IntPoint pointFrom) {
      if (one == null) return null;
      var closestResult = (new IntPoint(), long.MaxValue, -1, -1);
      for (var i = 0; i < one.Count; i++) {
        var result = GetClosestPoint(one[i], pointFrom);
        if (result == null) continue;
        var (point, distance, lineIndex) = result.Value;
        if (distance < closestResult.Item2) closestResult = (point, distance, i, lineIndex);
      }
      // Null when no polygon gave a result, for example when every inner list is empty.
      return closestResult.Item2 == long.MaxValue || closestResult.Item3 == -1 ? null : ((IntPoint, long, int, int)?)closestResult;
    }

    public static (IntPoint, long, int)? GetClosestPoint(this List<Segment> polygon, IntPoint pointFrom) {
      if (polygon == null) return null;
      var closestResult = (new IntPoint(), long.MaxValue, -1);
      for (var i = 0; i < polygon.Count; i++) {
        // Each segment supplies its own nearest point; strict < keeps the first segment on ties.
        var (point, distance) = polygon[i].GetClosestPoint(pointFrom);
        if (distance < closestResult.Item2) closestResult = (point, distance, i);
      }
      // Null when no segment beat the marker, as with an empty list.
      return closestResult.Item3 == -1 ? null : closestResult;
    }

    public static (IntPoint, long)? GetClosestPoint(this List<IntPoint> closedPolygon, IntPoint pointFrom) {
      if (closedPolygon == null) return null;
      var closestResult = (new IntPoint(), long.MaxValue);
      for (var i = 0; i < closedPolygon.Count; i++) {
        var a = closedPolygon[i];
        // Wraps the last point back to the first so the closing edge is tested; with 3 points, i =
        // 2 pairs index 2 with index 0.
        var b = closedPolygon[(i + 1) % closedPolygon.Count]; // 0 % 2 = 0; 1 % 2 = 1;  ---  0 % 1 = 0
        var (closestPoint, distanceUM) = IntPointHelper.GetClosestPointBounded(pointFrom, a, b);
        if (distanceUM < closestResult.Item2) closestResult = (closestPoint, distanceUM);
      }
      return closestResult.Item2 == long.MaxValue ? null : closestResult;
    }

    #endregion GetClosestPoint

    #endregion

    #region Misc
    [ExcludeFromCodeCoverage]
    public static List<List<List<IntPoint>>> GetSelfIntersection(this List<IntPoint> polygon) {
      if (polygon == null || !polygon.Any()) return new List<List<List<IntPoint>>>();
      var solutionClipper = new Clipper();
      solutionClipper.AddPath(polygon, PolyType.ptSubject, true);
      var solutionTree = new PolyTree();
      // XOR on the subject alone under even-odd gives the regions filled by even-odd rules.
      solutionClipper.Execute(ClipType.ctXor, solutionTree, PolyFillType.pftEvenOdd);
      var self = Clipper.ClosedPathsFromPolyTree(solutionTree);
      // Subtracting those from the positive-fill simplification leaves areas with an even winding
      // count of at least two, which are the self-overlaps.
      var selfSafe = Difference(Clipper.SimplifyPolygon(polygon, PolyFillType.pftPositive), self, 10, false, true);
      return selfSafe;
    }

    #endregion
  }
}
