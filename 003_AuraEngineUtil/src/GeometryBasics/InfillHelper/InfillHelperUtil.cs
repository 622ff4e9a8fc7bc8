/*
 * Generates straight-line infill for polygon areas and then reshapes those lines against an
 * island's border segments. Outlines are rotated so the wanted direction runs vertically, evenly
 * spaced vertical lines are clipped against them with Clipper, and the clipped pieces are rotated
 * back into segments. Other helpers work on those segments: orienting them, grouping them into
 * rows by distance, and stretching their ends onto border segments. Further helpers split border
 * segments where infill meets them and walk a closed border to link two segments. ProlongSegments,
 * GetLstPolys and SplitIslandWithInnerInfills all find border hits through ProlongSegment, falling
 * back to the island's closest point; several methods change segments in place.
 */
using Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using MSClipperLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura.Engine.Util.GeometryBasics.InfillHelper
{
	public class InfillHelperUtil
	{
		public enum ProlongSegmentFlag
		{
			NONE,
			START,
			END
		}

		public InfillHelperUtil()
		{
		}

		/// <summary>
		/// Folds the angle into -360..360 by whole turns, e.g. 725 becomes 365 and then 5, and -400
		/// becomes -40; exactly 360 or -360 stays as it is.
		/// </summary>
		public static int RecalculateAngle(int inAngle)
		{
			while (inAngle > 360)
			{
				inAngle -= 360;
			}
			while (inAngle < -360)
			{
				inAngle += 360;
			}
			return inAngle;
		}

		public static double RecalculateAngle(double inAngle)
		{
			while (inAngle > 360.0)
			{
				inAngle -= 360.0;
			}
			while (inAngle < -360.0)
			{
				inAngle += 360.0;
			}
			return inAngle;
		}

		/// <summary>
		/// Widens the angle to double and forwards every argument to the double overload.
		/// </summary>
		public virtual List<Segment> GetInfillPaths(List<List<IntPoint>> areaOutlines, long lineSpacing, int angle, long infillExtendIntoPerimeters, long ewum, int offset = 0, long shift = 0)
		{
			double angleDouble = angle;

			return GetInfillPaths(areaOutlines, lineSpacing, angleDouble, infillExtendIntoPerimeters, ewum, offset: offset, shift: shift);
		}

		/// <summary>
		/// The outlines are first cloned, or offset with rounded joins by
		/// infillExtendIntoPerimeters, so the rotations below never touch the caller's polygons.
		/// </summary>
		public virtual List<Segment> GetInfillPaths(List<List<IntPoint>> areaOutlines, long lineSpacing, double angle, long infillExtendIntoPerimeters, long ewum, int offset = 0, long shift = 0)
		{
			var newAreaOutlines = (infillExtendIntoPerimeters == 0) ? PolygonHelper.Clone(areaOutlines) : PolygonHelper.OffsetRound(areaOutlines, infillExtendIntoPerimeters, 10, false);

			// rotate coordinate system so that we are generating infill in desired direction
			var matrix = new PointMatrix(-(angle + 90));
			PolygonHelper.ApplyMatrix(newAreaOutlines, matrix);

			// get line segments at the right distance apart
			var infillPoints = GetInfillPathsPoints(newAreaOutlines, lineSpacing, offset, ewum, shift);
			// rotate back
			var matrix2 = new PointMatrix(angle + 90);
			PolygonHelper.ApplyMatrix(infillPoints, matrix2);

			// Each clipped piece comes from one straight line, so a path with more than two points
			// throws; paths with fewer than two points are dropped below.
			if (infillPoints.Where(a => a.Count > 2).ToList().Any())
			{
				throw new Exception("No point in points list");
			}

			return infillPoints.Where(a => a.Count > 1).Select(a => new Segment(a[0], a[1])).ToList();
		}

		/// <summary>
		/// Works in the already rotated frame, producing vertical lines a fixed lineSpacing apart
		/// and returning the parts that fall inside the outlines.
		/// </summary>
		public List<List<IntPoint>> GetInfillPathsPoints(List<List<IntPoint>> newAreaOutlines, long lineSpacing, int offset, long ewum, long shift = 0)
		{
			if (newAreaOutlines.TrueAny() == false)
				return new List<List<IntPoint>>();
			long minx = newAreaOutlines.Min(a => a.Min(p => p.X));
			long maxx = newAreaOutlines.Max(a => a.Max(p => p.X));
			long miny = newAreaOutlines.Min(a => a.Min(p => p.Y));
			long maxy = newAreaOutlines.Max(a => a.Max(p => p.Y));

			// move to start at a round start location
			minx = (minx / lineSpacing - 1) * lineSpacing;
			long count = ((maxx / lineSpacing + 1) * lineSpacing - minx) / lineSpacing;
			// generate line segments
			var lstPolyToClip = new List<List<IntPoint>>();
			for (long n = 0; n < count; n++)
			{
				long x = minx + (n * lineSpacing);
				// Each line spans the full bounding-box height, and offset plus shift move the
				// whole grid sideways by the same amount.
				lstPolyToClip.Add(new List<IntPoint> { new IntPoint(x + offset + shift, miny), new IntPoint(x + offset + shift, maxy) });
			}

			// Intersect generated lines versus infill area
			var solutionTree = new PolyTree();
			Clipper clPolyClipper = new Clipper();
			clPolyClipper.AddPaths(lstPolyToClip, PolyType.ptSubject, false);
			clPolyClipper.AddPaths(newAreaOutlines, PolyType.ptClip, true);
			// The lines are open subject paths and the outlines closed clip paths; even-odd
			// filling of the clip means nested outlines act as holes, so lines are cut out of
			// them.
			clPolyClipper.Execute(ClipType.ctIntersection, solutionTree, PolyFillType.pftPositive, PolyFillType.pftEvenOdd);
			// Only open paths are taken from the tree, then cleaned with a tolerance of three
			// quarters of ewum and the given perimeter and area thresholds.
			return PolygonHelper.CleanPolygons(Clipper.OpenPathsFromPolyTree(solutionTree), (int)(ewum * 0.75), doNotDeleteSmallArea: false, thresholdPerimeter: 8 * 1000, thresholdArea: 150 * 1000);
		}

		public List<List<Segment>> GetLineInfill(List<List<IntPoint>> areaOutlines, long ewum, int infillPercent = 100,
			double angle = 0, long infillExtendIntoPerimeters = 0)
		{
            // Spacing grows as the percentage falls, e.g. ewum 400 at 50 percent gives 800; a
            // percentage of 0 throws a division error.
            var lineSpacing = (int)(ewum * 100L / infillPercent);
			// generate lines
			var lines = GetInfillPaths(areaOutlines, lineSpacing, angle, infillExtendIntoPerimeters, ewum);
			// Each segment is wrapped in its own one-item list.
			return lines.Select(a => new List<Segment> { a }).ToList();
		}

		/// <summary>
		/// Runs the single-area overload for each island with the same settings and joins the
		/// results; null or empty islands, and islands that yield no lines, are skipped.
		/// </summary>
		public List<List<Segment>> GetLineInfill(List<List<List<IntPoint>>> areaIslands, long ewum, int infillPercent,
			double angle, long infillExtendIntoPerimeters)
		{
			var ret = new List<List<Segment>>();
			foreach (var areaIsland in areaIslands)
			{
				if (areaIsland is null || areaIsland.Any() == false) continue;
				var tempIsland = GetLineInfill(areaIsland, ewum, infillPercent, angle, infillExtendIntoPerimeters);
				if (tempIsland is null || tempIsland.Any() == false) continue;
				ret.AddRange(tempIsland);
			}
			return ret;
		}

		/// <summary>
		/// Replaces entries in the list with flipped copies where needed. The Y test runs first,
		/// but the X test can flip back, so X decides: (0,0)-&gt;(5,5) is flipped for Y, then
		/// flipped again for X and ends as (0,0)-&gt;(5,5).
		/// </summary>
		public void OrientLines(List<Segment> segments)
		{
			for (int i = 0; i < segments.Count; ++i)
			{
				IntPoint end = segments[i].EndPoint;
				IntPoint start = segments[i].StartPoint;
				if (end.Y > start.Y)
				{
					segments[i] = segments[i].Flip();
					start = segments[i].StartPoint;
					end = segments[i].EndPoint;
				}
				if (end.X < start.X)
				{
					segments[i] = segments[i].Flip();
				}
			}
		}

		/// <summary>
		/// Groups segments into rows keyed by the distance GetDistance reports from the first
		/// segment's start, rounded to the nearest multiple of lineDistance, and returns the rows
		/// in rising key order.
		/// </summary>
		public List<List<Segment>> SortLines(List<Segment> segments, long lineDistance)
		{
			var sortedLines = new List<List<Segment>>();

			// prepare for sorting
			var linesDict = new Dictionary<long, List<Segment>>();
			if (segments is null || segments.Any() == false) return sortedLines;
			var first = segments.First().StartPoint;
			foreach (var s in segments)
			{
				// E.g. lineDistance 800 and a distance of 1750 give 2.1875, rounded to 2, so the
				// key is 1600; segments with the same key keep their input order.
				long distkey = (int)(Math.Round((double)s.GetDistance(first) / lineDistance) * lineDistance);
				if (linesDict.ContainsKey(distkey))
				{
					linesDict[distkey].Add(s);
				}
				else
				{
					linesDict.Add(distkey, new List<Segment> { s });
				}
			}

			foreach (var kvp in linesDict.OrderBy(a => a.Key))
			{
				sortedLines.Add(new List<Segment>(kvp.Value));
			}
			return sortedLines;
		}


		/// <summary>
		/// For each line, every border segment of the island proposes a new start and a new end;
		/// the nearest proposal wins and is written straight into the line's StartPoint and
		/// EndPoint.
		/// </summary>
		public void ProlongSegments(ref List<Segment> lines, List<List<Segment>> island)
		{
			foreach (var line in lines)
			{
				var polys = new List<(Segment seg, long distancePow2, int idPoly, int idLine)>();
				var polys2 = new List<(Segment seg, long distancePow2, int idPoly, int idLine)>();
				for (int i = 0; i < island.Count; i++)
				{
					for (int k = 0; k < island[i].Count; k++)
					{
						var (seg1, distancePow1, seg2, distancePow2) = ProlongSegment(line, island[i][k]);
						if (!(seg1 is null))
						{
							polys.Add((seg1, distancePow1, i, k));
						}
						if (!(seg2 is null))
						{
							polys2.Add((seg2, distancePow2, i, k));
						}
					}
				}
				IntPoint? sps = null;
				IntPoint? sps2 = null;
				// With no border hit near the start, the island's closest point to the start is
				// used, and its distance is squared so it compares on the same scale as
				// ProlongSegment's squared distances.
				if (polys.Any() == false)
				{
					var border = island.GetClosestPoint(line.StartPoint);
					if (!(border is null))
					{
						var seg = new Segment(border.Value.closesetPoint, line.EndPoint);
						long distance1 = border.Value.distance * border.Value.distance;
						polys.Add((seg, distance1, border.Value.idPoly, border.Value.idLine));
					}
				}
				if (polys2.Any() == false)
				{
					var border = island.GetClosestPoint(line.EndPoint);
					if (!(border is null))
					{
						var seg = new Segment(line.StartPoint, border.Value.closesetPoint);
						long distance1 = border.Value.distance * border.Value.distance;
						polys2.Add((seg, distance1, border.Value.idPoly, border.Value.idLine));
					}
				}
				if (polys.Count > 0)
				{
					long minswitch = polys.Min(a => a.distancePow2);
					// Among equal minima the first candidate found wins; only the new start is
					// taken from a start candidate, and only the new end from an end candidate
					// below.
					sps = polys.FirstOrDefault(a => a.distancePow2 <= minswitch).seg.StartPoint;
				}
				if (polys2.Count > 0)
				{
					long minswitch = polys2.Min(a => a.distancePow2);
					sps2 = polys2.FirstOrDefault(a => a.distancePow2 <= minswitch).seg.EndPoint;
				}
				if (!(sps is null))
				{
					line.StartPoint = sps.Value;
				}
				if (!(sps2 is null))
				{
					line.EndPoint = sps2.Value;
				}
			}
		}

		//returns linesector, distance
		public (Segment, long, Segment, long) ProlongSegment(Segment segmentToProlong, Segment segmentAsBorderline)
		{
			// Finds where the infinite line through segmentToProlong crosses segmentAsBorderline
			// and offers that point as a new start, a new end, or both; each is offered only if it
			// lies within 2000 units of the end it replaces. Distances are returned squared, and
			// -1 goes with every null segment.
			if (segmentToProlong.HasIntersectAsLine(segmentAsBorderline, out IntPoint? endPoint) == false || endPoint is null)
			{//no intersect, or over-long parts
				return (null, -1, null, -1);
			}

			// A crossing on the line's extension but off the border segment itself is rejected.
			if (segmentAsBorderline.IsPointOnSegment(endPoint.Value) == false)
			{//intersect to continue of segment defined by borderline point
				return (null, -1, null, -1);
			}

			long distance = IntPointHelper.LengthSquared(segmentToProlong.StartPoint - endPoint.Value);
			Segment seg1, seg2;
			long distance1, distance2;
			seg1 = null;
			// 4,000,000 is 2000 squared, so e.g. a start 1500 away (2,250,000) is replaced while
			// one 2500 away is not.
			if (distance < 4 * 1000 * 1000)
			{
				seg1 = new Segment(endPoint.Value, new IntPoint(segmentToProlong.EndPoint));
				distance1 = distance;
			}
			else
			{
				distance1 = -1;
			}
			seg2 = null;
			distance2 = -1;
			distance = IntPointHelper.LengthSquared(segmentToProlong.EndPoint - endPoint.Value);
			if (distance < 4 * 1000 * 1000)
			{
				seg2 = new Segment(new IntPoint(segmentToProlong.StartPoint), endPoint.Value);
				distance2 = distance;
			}
			if (seg1 is null && seg2 is null)
			{
				return (null, -1, null, -1);
			}
			return (seg1, distance1, seg2, distance2);
		}


		/// <summary>
		/// Builds the same start and end candidate lists as ProlongSegments, including the
		/// closest-point fallback, but returns them without choosing.
		/// </summary>
		public (List<(Segment seg, long distancePow2, int idPoly, int idLine)> polys1, List<(Segment seg, long distancePow2, int idPoly, int idLine)> polys2) GetLstPolys(List<List<Segment>> island, Segment line)
		{
			var polys1 = new List<(Segment seg, long distancePow2, int idPoly, int idLine)>();
			var polys2 = new List<(Segment seg, long distancePow2, int idPoly, int idLine)>();
			for (int i = 0; i < island.Count; i++)
			{
				for (int k = 0; k < island[i].Count; k++)
				{
					var (seg1, distancePow1, seg2, distancePow2) = ProlongSegment(line, island[i][k]);
					if (!(seg1 is null))
					{
						polys1.Add((seg1, distancePow1, i, k));
					}
					if (!(seg2 is null))
					{
						polys2.Add((seg2, distancePow2, i, k));
					}
				}
			}

			if (polys1.Any() == false)
			{
				var border = island.GetClosestPoint(line.StartPoint);
				if (!(border is null))
				{
					var seg = new Segment(border.Value.closesetPoint, line.EndPoint);
					long distance1 = border.Value.distance * border.Value.distance;
					polys1.Add((seg, distance1, border.Value.idPoly, border.Value.idLine));
				}
			}
			if (polys2.Any() == false)
			{
				var border = island.GetClosestPoint(line.EndPoint);
				if (!(border is null))
				{
					var seg = new Segment(line.StartPoint, border.Value.closesetPoint);
					long distance1 = border.Value.distance * border.Value.distance;
					polys2.Add((seg, distance1, border.Value.idPoly, border.Value.idLine));
				}
			}
			return (polys1, polys2);
		}


		/// <summary>
		/// Works on cloned islands and lines: each line segment is snapped to its nearest start and
		/// end border hits, and the border segments hit are split at those points.
		/// </summary>
		public (List<List<Segment>> islands, List<List<Segment>> lines) SplitIslandWithInnerInfills(List<List<Segment>> island, List<List<Segment>> lines)
		{
			var islands = island.Clone();
			var newIsland = lines.Clone();
			foreach (var line in newIsland)
			{
				for (int i = 0; i < line.Count; i++)
				{
					var (polys1, polys2) = GetLstPolys(islands, line[i]);
					// Min throws when a candidate list is empty, which happens when neither
					// ProlongSegment nor GetClosestPoint gives a point.
					long maxss1 = polys1.Min(a => a.distancePow2);
					long maxss2 = polys2.Min(a => a.distancePow2);
					IntPoint start;
					var ss1 = polys1.FirstOrDefault(a => a.distancePow2 == maxss1);
					IntPoint end;
					var ss2 = polys2.FirstOrDefault(a => a.distancePow2 == maxss2);
					Segment sp1, sp2;
					start = ss1.seg.StartPoint;
					end = ss2.seg.EndPoint;
					// When both hits lie on the same border polygon and the start's index is not
					// below the end's, the start's segment is split first, otherwise the end's.
					// This splits the larger index first, so the smaller index keeps pointing at
					// its segment if Replace inserts two pieces.
					if (ss1.idLine >= ss2.idLine && ss2.idPoly == ss1.idPoly)
					{
						var newLines = new List<Segment>();
						(sp1, sp2) = islands[ss1.idPoly][ss1.idLine].Split(start);
						if (!(sp1 is null))
						{
							if (sp1.LengthUM > 0)
							{
								newLines.Add(sp1);
							}
						}
						if (!(sp2 is null))
						{
							if (sp2.LengthUM > 0)
							{
								newLines.Add(sp2);
							}
						}
						islands[ss1.idPoly].Replace(ss1.idLine, newLines);

						(sp1, sp2) = islands[ss2.idPoly][ss2.idLine].Split(end);
						newLines = new List<Segment>();
						if (!(sp1 is null))
						{
							if (sp1.LengthUM > 0)
							{
								newLines.Add(sp1);
							}
						}
						if (!(sp2 is null))
						{
							if (sp2.LengthUM > 0)
							{
								newLines.Add(sp2);
							}
						}
						islands[ss2.idPoly].Replace(ss2.idLine, newLines);
					}
					else
					{
						(sp1, sp2) = islands[ss2.idPoly][ss2.idLine].Split(end);
						var newLines = new List<Segment>();
						if (!(sp1 is null))
						{
							if (sp1.LengthUM > 0)
							{
								newLines.Add(sp1);
							}
						}
						if (!(sp2 is null))
						{
							if (sp2.LengthUM > 0)
							{
								newLines.Add(sp2);
							}
						}
						islands[ss2.idPoly].Replace(ss2.idLine, newLines);

						(sp1, sp2) = islands[ss1.idPoly][ss1.idLine].Split(start);
						newLines = new List<Segment>();
						if (!(sp1 is null))
						{
							if (sp1.LengthUM > 0)
							{
								newLines.Add(sp1);
							}
						}
						if (!(sp2 is null))
						{
							if (sp2.LengthUM > 0)
							{
								newLines.Add(sp2);
							}
						}
						islands[ss1.idPoly].Replace(ss1.idLine, newLines);
					}
					// The line segment itself is replaced by a new segment between the chosen
					// border points.
					line[i] = new Segment(start, end);
				}
			}
			return (islands, newIsland);
		}

		/// <summary>
		/// Looks for a path along a closed border polygon from one's start to two's start, and from
		/// one's end to two's end, each capped at maxTransitionLength. For each, it walks forward
		/// first and then backward; reaching the other end of one stops a walk unmatched.
		/// </summary>
		public (bool areMatched, List<Segment> transitionInfile, bool areMatchedReverse, List<Segment> transitionInfileReverse) GetTransitionBetweenSegments(Segment one, Segment two, List<List<Segment>> island, int maxTransitionLength)
		{
			//check forward directed transition
			int startIndexFound = -1;
			IntPoint stPoint;
			(bool matchedForward, int length, List<Segment> outList) directedTransition = (false, 0, new List<Segment>()),
				directedTransitionReverse = (false, 0, new List<Segment>()),
				reverceTransition = (false, 0, new List<Segment>()),
				reverceTransitionReverse = (false, 0, new List<Segment>());

			List<Segment> island1 = null;
			foreach (var p in island)
			{
				bool found = false;
				for (int i = 0; i < p.Count; i++)
				{
					stPoint = one.StartPoint;
					if (stPoint.Equals(p[i].StartPoint))
					{
						startIndexFound = i;
						island1 = p;
						found = true;
						break;
					}
				}
				if (found)
				{
					break;
				}
			}
			// If no border segment starts at one's start, both results are false with null lists.
			if (island1 is null) return (false, null, false, null); //no transition

			//move forward
			int j;
			// Walks forward from the segment starting at one's start, wrapping round. The segment
			// that passes the length cap is still added before the walk stops.
			for (int o = 0; o < island1.Count; o++)
			{
				j = GetDirectIndex(island1.Count, startIndexFound, o);
				directedTransition.length += island1[j].LengthUM;
				directedTransition.outList.Add(island1[j]);
				if (directedTransition.length > maxTransitionLength) break;
				stPoint = island1[j].EndPoint;
				if (stPoint.Equals(one.EndPoint))
				{
					break;
				}
				stPoint = island1[j].EndPoint;
				if (stPoint.Equals(two.StartPoint))
				{
					directedTransition.matchedForward = true;
					break;
				}
			}
			//move backward
			if (directedTransition.matchedForward == false)
			{
				// The backward walk begins with the segment before the start index, because of o +
				// 1, and stores flipped copies so the list still runs away from one's start.
				for (int o = 0; o < island1.Count; o++)
				{
					j = GetReverseIndex(island1.Count, startIndexFound, o + 1);
					directedTransitionReverse.length += island1[j].LengthUM;
					directedTransitionReverse.outList.Add(island1[j].Flip());
					if (directedTransitionReverse.length > maxTransitionLength) break;
					stPoint = island1[j].StartPoint;
					if (stPoint.Equals(one.EndPoint)) break;
					stPoint = island1[j].StartPoint;
					if (stPoint.Equals(two.StartPoint))
					{
						directedTransitionReverse.matchedForward = true;
						break;
					}
				}
			}

			//check reverce directed transition
			startIndexFound = -1;
			// The second pair of walks repeats the first from one's end toward two's end.
			foreach (var p in island)
			{
				var island2 = p;
				bool found = false;
				for (int i = 0; i < island2.Count; i++)
				{
					stPoint = one.EndPoint;
					if (stPoint.Equals(island2[i].StartPoint))
					{
						startIndexFound = i;
						island1 = island2;
						found = true;
						break;
					}
				}
				if (found)
					break;
			}
			// A missing match on one's end also discards any path already found from one's start.
			if (startIndexFound == -1) return (false, null, false, null);//no transition

			//move forward
			for (int o = 0; o < island1.Count; o++)
			{
				j = GetDirectIndex(island1.Count, startIndexFound, o);
				reverceTransition.length += island1[j].LengthUM;
				reverceTransition.outList.Add(island1[j]);
				if (reverceTransition.length > maxTransitionLength) break;
				stPoint = island1[j].EndPoint;
				if (stPoint.Equals(one.StartPoint)) break;
				stPoint = island1[j].EndPoint;
				if (stPoint.Equals(two.EndPoint))
				{
					reverceTransition.matchedForward = true;
					break;
				}
			}
			//move backward
			if (reverceTransition.matchedForward == false)
			{
				for (int o = 0; o < island1.Count; o++)
				{
					j = GetReverseIndex(island1.Count, startIndexFound, o + 1);
					reverceTransitionReverse.length += island1[j].LengthUM;
					reverceTransitionReverse.outList.Add(island1[j].Flip());
					if (reverceTransitionReverse.length > maxTransitionLength) break;
					stPoint = island1[j].StartPoint;
					if (stPoint.Equals(one.StartPoint)) break;
					stPoint = island1[j].StartPoint;
					if (stPoint.Equals(two.EndPoint))
					{
						reverceTransitionReverse.matchedForward = true;
						break;
					}
				}
			}

			// The forward walk's list is preferred to the backward one for each pair; a pair with
			// no match returns false and null.
			bool forwardMatched = false;
			List<Segment> forwardTr = null;
			bool reverceMatched = false;
			List<Segment> reverceTr = null;
			if (directedTransition.matchedForward)
			{
				forwardMatched = true;
				forwardTr = directedTransition.outList;
			}
			else if (directedTransitionReverse.matchedForward)
			{
				forwardMatched = true;
				forwardTr = directedTransitionReverse.outList;
			}
			if (reverceTransition.matchedForward)
			{
				reverceMatched = true;
				reverceTr = reverceTransition.outList;
			}
			else if (reverceTransitionReverse.matchedForward)
			{
				reverceMatched = true;
				reverceTr = reverceTransitionReverse.outList;
			}

			return (forwardMatched, forwardTr, reverceMatched, reverceTr);
		}

		/// <summary>
		/// Steps forward with wrap-around, e.g. count 5, start 3 and offset 4 give index 2.
		/// </summary>
		public static int GetDirectIndex(int count, int start, int offset)
		{
			return (start + offset) % count;
		}

		/// <summary>
		/// Steps backward with one wrap, e.g. count 5, start 1 and offset 3 give -2 and then 3.
		/// This stays in range for offsets up to count, the most the walks above pass.
		/// </summary>
		public static int GetReverseIndex(int count, int start, int offset)
		{
			int idx = start - offset;
			if (idx < 0)
			{
				return count + idx;
			}
			return idx;
		}
	}
}
