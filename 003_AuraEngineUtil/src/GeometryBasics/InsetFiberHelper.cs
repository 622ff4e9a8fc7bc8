/*
 * Builds ring-shaped inset areas (InsetFArea) from layer islands, each given as an outer contour
 * followed by its hole contours, and turns the rings into PolygonFiber paths. The outer-side pass
 * offsets each island inward by the line width, and the hole-side pass grows holes outward. Both
 * passes then trim overlapping rings against each other and subtract the accepted rings from the
 * island, so each round feeds its remaining area to the next. CalcInsetOuters and CalcInsetInners
 * repeat these passes a given number of times and collect the rings of each round into a
 * TreeCollection. GeneratePolygonByTree walks each tree into fibers through the shared
 * PolygonOptimizer and unions the areas the fibers cover.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura.Engine.Util.TreeBuilder;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
	/// <summary>
	/// Provide methods to build, calculate, optimize, etc. contours on <see cref="PolygonFiber"/>.
	/// </summary>
	public class InsetFiberHelper
	{
		/// <summary>
		/// Injected optimizer used only by GeneratePolygonByTree, both to post-process the chosen
		/// paths and to join each path into a PolygonFiber.
		/// </summary>
		private readonly PolygonOptimizer.PolygonOptimizer polygonOptimizer;

		#region Ctors
		public InsetFiberHelper(PolygonOptimizer.PolygonOptimizer polygonOptimizer)
		{
			this.polygonOptimizer = polygonOptimizer;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Compute insets for inner contours.
		/// </summary>
		/// <param name="areaOutline">Closed contour.</param>
		/// <param name="ewum">Width of extruded line.</param>
		/// <param name="border">Outline without infill.</param>
		/// <param name="newAreaIslands">Islands for outline, if exist.</param>
		/// <returns>A list of <see cref="InsetFArea"/> objects, which contain all data about calculations.</returns>
		public List<InsetFArea>? GetInsetFInners(List<List<IntPoint>>? areaOutline, int ewum,
			List<List<IntPoint>> border, out List<List<List<IntPoint>>>? newAreaIslands)
		{
			// The out value is set to the unchanged input before the early return, so a caller
			// gets the island back as its own rest when no hole insets are built.
			newAreaIslands = new List<List<List<IntPoint>>>() { areaOutline };
			// Index 0 is the outer contour and every further entry is a hole, so a single contour
			// means there are no holes to inset.
			if (areaOutline == null || !areaOutline.Any() || areaOutline.Count == 1)
				return null;
			List<IntPoint> outerModel = areaOutline.First();
			// insetModels is assigned on a later line; borderModels holds only the holes of this
			// island.
			List<List<IntPoint>> insetModels, borderModels = areaOutline.Skip(1).ToList();
			// With ewum 400, delta is 200 (half a line, used for Middle) and outerOffset is 420
			// (1.05 lines, the far side of the ring).
			long delta = (long)Math.Round(0.5 * ewum);
			long outerOffset = (long)Math.Round(1.05 * ewum);
			insetModels = CreateOffsetInners(ewum, border, borderModels, outerModel);
			// Each tuple holds the ring's contour list, its far-offset contour, a discarded flag
			// and the winding of the source contour. The discarded flag is set later by
			// ClearIntersectionsInnerWithOuter_ForInners.
			List<(List<List<IntPoint>>, List<IntPoint>, bool, PolygonHelper.ClockWise)> newInners = new();
			for (int i = 0; i < insetModels.Count; i++)
			{
				PolygonHelper.ClockWise orientation = PolygonHelper.Orientation(insetModels[i]);
				// The offset sign follows the winding, so CCW contours get -outerOffset and the
				// others +outerOffset; the Middle offset below uses the same pairing.
				List<List<IntPoint>> offsetInners = orientation == PolygonHelper.ClockWise.CCW ?
					PolygonHelper.OffsetRound(insetModels[i], -outerOffset, 5, false) : PolygonHelper.OffsetRound(insetModels[i], outerOffset, 5, false);
				List<IntPoint> offsetOuter = insetModels[i];
				List<IntPoint> offsetInner;
				// When the offset splits into several pieces, the piece with the largest perimeter
				// is taken as the far contour. Offsetting that piece back by the opposite distance
				// rebuilds a matching near contour, and the ring is skipped when that rebuild
				// yields nothing.
				if (offsetInners.Count > 1)
				{
					List<List<IntPoint>> withIntersectOffsetInners = offsetInners;
					(List<IntPoint> intersection, List<IntPoint> distorted) =
						GetNewInnerFromMultipleOutersForInners(withIntersectOffsetInners, orientation == PolygonHelper.ClockWise.CCW ?
						outerOffset : -outerOffset);
					if (!intersection.TrueAny())
						continue;
					offsetInner = distorted;
					offsetOuter = intersection;
				}
				else
				{
					// A single piece, or none at all, is used as is; an empty offset means the
					// ring collapsed, so the hole gets no inset.
					offsetInner = offsetInners.FirstOrDefault();
					if (!offsetInner.TrueAny())
						continue;
				}
				newInners.Add((new List<List<IntPoint>>() { offsetOuter }, offsetInner, false, orientation));
			}
			// Must run before the areas are built, because it can shrink or discard rings whose
			// far contours share points.
			ClearIntersectionsInnerWithOuter_ForInners(newInners, outerOffset);
			List<InsetFArea> insetFAreas = new();
			// Discarded or empty rings are skipped. Outer takes the far contour and Inners takes
			// the near contour list, and Middle is the first near contour offset by delta toward
			// the far side, split into segments.
			for (int i = 0; i < newInners.Count; i++)
				if (!newInners[i].Item3)
					if (newInners[i].Item1 != null && newInners[i].Item1.Any())
					{
						InsetFArea insetArea = new();
						insetArea.Outer = newInners[i].Item2;
						insetArea.Inners = newInners[i].Item1;
						insetArea.Orientation = newInners[i].Item4;
						if (insetArea.Orientation == PolygonHelper.ClockWise.CCW)
							insetArea.Middle = PolygonHelper.PointsToSegments(PolygonHelper.OffsetRound(insetArea.Inners.First(), -delta, 5, false).First(), true, 1);
						if (insetArea.Orientation == PolygonHelper.ClockWise.CW)
							insetArea.Middle = PolygonHelper.PointsToSegments(PolygonHelper.OffsetRound(insetArea.Inners.First(), delta, 5, false).First(), true, 1);
						insetFAreas.Add(insetArea);
					}
			List<List<IntPoint>> difference = areaOutline;
			List<List<IntPoint>> districts = new List<List<IntPoint>>();
			foreach (InsetFArea insetFArea in insetFAreas)
			{
				districts.Add(insetFArea.Outer);
				districts.AddRange(insetFArea.Inners);
			}
			// The remaining island area is the input outline minus all accepted ring contours; it
			// becomes the rest that the callers pass to the next round.
			newAreaIslands = PolygonHelper.Difference(difference, districts, 10, false, true);

			return insetFAreas;
		}
		
		/// <summary>
		/// Compute new bounds for inners with non-exist or multiple outers.
		/// </summary>
		public static (List<IntPoint>, List<IntPoint>) GetNewInnerFromMultipleOutersForInners(List<List<IntPoint>> outers, long offsetDistance)
		{
			(List<IntPoint>, List<IntPoint>) result = new();
			// Only the perimeters are compared; the first figure reaching the largest value wins
			// ties because the test skips equal lengths.
			long lengthOfPerimeter;
			long largestPerimeter = long.MinValue;
			List<IntPoint> largestFigure = null;
			foreach (var figure in outers)
			{
				lengthOfPerimeter = PolygonHelper.GetLength(figure, true);
				if (lengthOfPerimeter <= largestPerimeter)
					continue;
				largestPerimeter = lengthOfPerimeter;
				largestFigure = figure;
			}
			// An empty input leaves both tuple items null, which callers detect through TrueAny on
			// the first item.
			if (largestFigure == null)
				return new();
			result.Item2 = largestFigure;
			// Item1 is the largest figure offset by offsetDistance; it is null when the offset
			// produces no contour.
			result.Item1 = PolygonHelper.OffsetRound(result.Item2, offsetDistance, 5, false).FirstOrDefault();
			return result;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Bundles the per-call settings that GeneratePolygonByTree reads: the trees to walk, the
		/// cut length, the minimum perimeter, the layer index and the line width.
		/// </summary>
		public struct GeneratePolygonByTreeContainer
		{
			#region Fields
			public TreeCollection TreeCollection { readonly get; set; }
			public int LengthOfCutExtended { readonly get; set; }
			public int MinPerimeterLength { readonly get; set; }
			public int LayerIndex { readonly get; set; }
			public int EWUM { readonly get; set; }
			#endregion
		}
		#endregion

		#region Methods too big
		/// <summary>
		/// Compares every unordered pair of hole rings once and trims the pairs whose far contours
		/// share points. Neither ring in a trimmed pair may lie inside the other. A trimmed ring
		/// has its shared points subtracted from its first contour, and its far contour is rebuilt
		/// by offsetting the result by w110 with the winding-dependent sign. A ring whose
		/// subtraction leaves nothing is flagged as discarded, and flagged rings take part in no
		/// further comparisons.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static void ClearIntersectionsInnerWithOuter_ForInners(
			List<(List<List<IntPoint>>, List<IntPoint>, bool, PolygonHelper.ClockWise)> innersToOuters, long w110)
		{
			for (int i = 0; i < innersToOuters.Count; i++)
			{
				for (int j = i + 1; j < innersToOuters.Count; j++)
				{
					if (!innersToOuters[i].Item3)
						if (!innersToOuters[j].Item3)
						{
							// Shared points come from LINQ Intersect on the two far-contour point
							// lists, so only points present in both lists count as a shared point.
							var intersects = innersToOuters[i].Item2.Intersect(innersToOuters[j].Item2).ToList();
							if (intersects.Any())
							{
								// Rings nested one inside the other are left untouched, and only
								// partially overlapping rings are trimmed.
								if (!PolygonHelper.IsInside(innersToOuters[i].Item2, innersToOuters[j].Item2))
								{
									if (!PolygonHelper.IsInside(innersToOuters[j].Item2, innersToOuters[i].Item2))
									{
										var fixed_IOuter = PolygonHelper.Difference(innersToOuters[i].Item1.First(), intersects, true).FirstOrDefault();
										// The original contours are kept in the tuple even when
										// the ring is flagged, so the data stays intact but the
										// ring is ignored downstream.
										if (fixed_IOuter == null || !fixed_IOuter.Any())
											innersToOuters[i] = (innersToOuters[i].Item1, innersToOuters[i].Item2, true, innersToOuters[i].Item4);
										else
										{
											List<IntPoint> innerScale = innersToOuters[i].Item4 == PolygonHelper.ClockWise.CCW ?
												PolygonHelper.OffsetRound(fixed_IOuter, -w110, 5, false).FirstOrDefault() : PolygonHelper.OffsetRound(fixed_IOuter, w110, 5, false).FirstOrDefault();
											innersToOuters[i] = (fixed_IOuter, innerScale, false, innersToOuters[i].Item4);
										}
										var fixed_JOuter = PolygonHelper.Difference(innersToOuters[j].Item1.First(), intersects, true).FirstOrDefault();
										if (fixed_JOuter == null || !fixed_JOuter.Any())
											innersToOuters[j] = (innersToOuters[j].Item1, innersToOuters[j].Item2, true, innersToOuters[j].Item4);
										else
										{
											List<IntPoint> innerScale = innersToOuters[j].Item4 == PolygonHelper.ClockWise.CCW ?
												PolygonHelper.OffsetRound(fixed_JOuter, -w110, 5, false).FirstOrDefault() : PolygonHelper.OffsetRound(fixed_JOuter, w110, 5, false).FirstOrDefault();
											innersToOuters[j] = (fixed_JOuter, innerScale, false, innersToOuters[j].Item4);
										}
									}
								}
							}
						}
				}
			}
		}
		/// <summary>
		/// Grows each hole by ewum and filters the grown contours, walking backwards so that
		/// removals do not shift entries still to be visited. A contour is dropped if it crosses
		/// the outer contour or if subtracting it from the outer leaves nothing. A CCW contour
		/// survives only if some border hole passes the IsInside test with it. Other contours are
		/// grown further by thisCutGap and survive only if an original hole touching that larger
		/// contour passes IsInside with a border hole.
		/// </summary>
		public static List<List<IntPoint>> CreateOffsetInners(int ewum, List<List<IntPoint>> border, List<List<IntPoint>> inners, List<IntPoint> outer)
		{
			List<List<IntPoint>> filtered;
			// With ewum 400 this gap is 440.
			long thisCutGap = (long)Math.Round(1.1 * ewum);
			bool preFlag;
			filtered = PolygonHelper.OffsetRound(inners, ewum, 5, false);
			for (int j = filtered.Count - 1; j >= 0; j--)
			{
				if (PolygonHelper.HasIntersect(filtered[j], outer))
				{
					filtered.Remove(filtered[j]);
				}
				else
				{
					var diffHole = PolygonHelper.Difference(outer, filtered[j], false);
					if (diffHole == null || !diffHole.Any())
					{
						filtered.Remove(filtered[j]);
					}
					else if (PolygonHelper.Orientation(filtered[j]) == PolygonHelper.ClockWise.CCW)
					{
						preFlag = false;
						// border.Skip(1) excludes the border's outer contour, so only its holes
						// count.
						foreach (var cont in border.Skip(1))
						{
							if (PolygonHelper.IsInside(cont, filtered[j]))
							{
								preFlag = true;
								break;
							}
						}
						if (!preFlag)
						{
							filtered.Remove(filtered[j]);
						}
					}
					else
					{
						var scaleInner = PolygonHelper.OffsetRound(filtered[j], thisCutGap, 5, false).First();
						preFlag = false;
						// The inner loop stops at the first border hole that matches; the outer
						// loop stops once preFlag is set.
						foreach (var inner in inners)
						{
							if (PolygonHelper.HasIntersect(inner, scaleInner))
							{
								foreach (var cont in border.Skip(1))
								{
									if (PolygonHelper.IsInside(cont, inner))
									{
										preFlag = true;
										break;
									}
								}
								if (preFlag)
								{
									break;
								}
							}
						}
						if (!preFlag)
						{
							filtered.Remove(filtered[j]);
						}
					}
				}
			}
			// Contours with fewer than three points cannot enclose an area and are dropped from
			// the result.
			return filtered.Where(a => a.Count > 2).ToList();
		}
		/// <inheritdoc cref="GetInsetFInners(List{List{IntPoint}}, int, List{List{IntPoint}}, out List{List{List{IntPoint}}})"/>
		[ExcludeFromCodeCoverage]
		public List<InsetFArea>? GetInsetFInners(ref List<List<List<IntPoint>>>? areaIslands,
			List<List<IntPoint>> border, int ewum)
		{
			// Runs the single-island hole pass over each island and concatenates the results. An
			// island without holes comes back unchanged as its own rest, so it is not lost.
			List<InsetFArea> insetFAreas = new();
			List<List<List<IntPoint>>> fixedIslands = new();
			foreach (List<List<IntPoint>> island in areaIslands)
			{
				List<InsetFArea> insetFInners = GetInsetFInners(island, ewum, border, out var restIslands);
				if (insetFInners != null && insetFInners.Any())
					insetFAreas.AddRange(insetFInners);
				if (restIslands != null && restIslands.Any())
					fixedIslands.AddRange(restIslands);
			}
			// The caller's island list is replaced by the rests, which feeds the next inset round.
			areaIslands = fixedIslands;
			return insetFAreas;
		}
		/// <summary>
		/// Compute insets for outer contours
		/// </summary>
		/// <param name="areaOutlines">Closed contour.</param>
		/// <param name="ewum">Width of extruded line.</param>
		/// <param name="newAreaIslands">Islands for outline, if exist.</param>
		/// <returns>A list of <see cref="InsetFArea"/> objects, which contain all data about calculations.</returns>
		public List<InsetFArea>? GetInsetFOuters(List<List<IntPoint>>? areaOutlines, int ewum,
			out List<List<List<IntPoint>>>? newAreaIslands)
		{
			// As in the hole pass, the out value defaults to the input so that an early return
			// keeps the island.
			newAreaIslands = new List<List<List<IntPoint>>>() { areaOutlines };
			if (areaOutlines == null || !areaOutlines.Any())
				return null;
			List<IntPoint> outerModel = areaOutlines.First();

			// This is a separate copy of the holes, because the loop below removes the holes it
			// has already absorbed.
			List<List<IntPoint>> borderModels = areaOutlines.Skip(1).ToList();
			long delta = (long)Math.Round(0.5 * ewum);
			// rests starts as the outer contour alone and has holes subtracted from it only when
			// they come close to the outer contour.
			List<List<List<IntPoint>>> rests = new() { new List<List<IntPoint>>() { outerModel } };
			long thisCutGap = (long)Math.Round(1.1 * ewum);
			// With ewum 400, thisCutGap is 440 and gap is 420.
			long gap = (long)Math.Round(1.05 * ewum);
			var scaledBorder = PolygonHelper.ProcessIntoSeparateIsland(PolygonHelper.OffsetRound(borderModels, gap, 10, false));
			foreach (var prepareb in scaledBorder)
			{
				List<IntPoint> bb = prepareb.First();
				// A hole grown by gap that crosses the outer contour, or no longer lies inside it,
				// is near the boundary. Every original hole inside that grown hole is cut out of
				// rests and removed from borderModels.
				if (PolygonHelper.HasIntersect(bb, outerModel) || !PolygonHelper.IsInside(bb, outerModel))
				{
					// The loop counts down because RemoveAt shifts the indices that follow.
					for (int x = borderModels.Count - 1; x >= 0; x--)
					{
						if (PolygonHelper.IsInside(borderModels[x], bb))
						{
							rests = PolygonHelper.Difference(rests, borderModels[x], false);
							borderModels.RemoveAt(x);
						}
					}
				}
			}
			var fixedInsets = new List<InsetFArea>();
			var newInners = new List<List<List<IntPoint>>>();
			foreach (List<List<IntPoint>> eachRest in rests)
			{
				// Each rest is offset by -ewum and split into separate islands, and each island
				// becomes the near contours of one ring.
				var k = PolygonHelper.ProcessIntoSeparateIsland(
					PolygonHelper.OffsetRound(eachRest, -ewum, 10, false));
				if (k == null || !k.Any())
					continue;
				newInners.AddRange(k);
			}
			List<(List<List<IntPoint>>, List<List<IntPoint>>, bool)> processed = new();
			// Each ring's far contour is the first contour of its near contours offset by
			// thisCutGap.
			foreach (List<List<IntPoint>> distr in newInners)
			{
				List<List<IntPoint>> scale = new() { PolygonHelper.OffsetRound(distr, thisCutGap, 10, false).First() };
				processed.Add((distr, scale, false));
			}

			// Overlapping far contours are resolved here before any InsetFArea is created.
			ClearIntersectionsInnerWithOuter_ForOuters(processed, thisCutGap);

			for (int i = 0; i < processed.Count; i++)
			{
				if (!processed[i].Item3)
					if (processed[i].Item1 != null && processed[i].Item1.Any())
					{
						var insetForOuter = new InsetFArea();
						insetForOuter.Outer = processed[i].Item2.First();
						insetForOuter.Inners = processed[i].Item1;
						// Middle lies delta from the near contours toward the far contour: with
						// ewum 400, that is offsets of -400, then +200 for Middle and +440 for
						// Outer.
						insetForOuter.Middle = PolygonHelper.PointsToSegments(PolygonHelper.OffsetRound(insetForOuter.Inners, delta, 10, false).First(), true, 1);
						fixedInsets.Add(insetForOuter);
					}
			}
			List<List<IntPoint>> aligned_outerModels = areaOutlines;
			List<List<IntPoint>> distrs = new List<List<IntPoint>>();
			foreach (InsetFArea fix_inset in fixedInsets)
			{
				distrs.Add(fix_inset.Outer);
				distrs.AddRange(fix_inset.Inners);
			}
			// The rest is the input outline minus every accepted ring contour.
			newAreaIslands = PolygonHelper.Difference(aligned_outerModels, distrs, 10, false, true);

			return fixedInsets;
		}
		/// <summary>
		/// Trims overlapping outer-side rings pairwise by subtracting the polygon intersection of
		/// their far contours from each ring's near contours. The far contour is then rebuilt by
		/// offsetting the trimmed result by w110. Unlike the hole variant, overlapping rings are
		/// trimmed even when one lies inside the other. A ring that subtraction leaves empty is
		/// flagged and then skipped.
		/// </summary>
		public static void ClearIntersectionsInnerWithOuter_ForOuters(
			List<(List<List<IntPoint>>, List<List<IntPoint>>, bool)> innersToOuters, long w110)
		{
			for (int i = 0; i < innersToOuters.Count; i++)
			{
				for (int j = i + 1; j < innersToOuters.Count; j++)
				{
					if (!innersToOuters[i].Item3)
						if (!innersToOuters[j].Item3)
						{
							var intersects = PolygonHelper.Intersect(innersToOuters[i].Item2, innersToOuters[j].Item2);
							if (intersects != null && intersects.Any())
							{
								// Only the first resulting group of contours is kept, so any
								// further pieces left after the subtraction are not carried on.
								var fixed_IOuter = PolygonHelper.Difference(innersToOuters[i].Item1, intersects, 10, false, true).FirstOrDefault();
								if (fixed_IOuter == null || !fixed_IOuter.Any())
									innersToOuters[i] = (innersToOuters[i].Item1, innersToOuters[i].Item2, true);
								else
								{
									List<List<IntPoint>> innerScale = new() { PolygonHelper.OffsetRound(fixed_IOuter, w110, 10, false).First() };
									innersToOuters[i] = (fixed_IOuter, innerScale, false);
								}
								var fixed_JOuter = PolygonHelper.Difference(innersToOuters[j].Item1, intersects, 10, false, true).FirstOrDefault();
								if (fixed_JOuter == null || !fixed_JOuter.Any())
									innersToOuters[j] = (innersToOuters[j].Item1, innersToOuters[j].Item2, true);
								else
								{
									List<List<IntPoint>> innerScale = new() { PolygonHelper.OffsetRound(fixed_JOuter, w110, 10, false).First() };
									innersToOuters[j] = (fixed_JOuter, innerScale, false);
								}
							}
						}
				}
			}
		}
		/// <inheritdoc cref="GetInsetFOuters(List{List{IntPoint}}, int, out List{List{List{IntPoint}}})"/>
		public List<InsetFArea>? GetInsetFOuters(ref List<List<List<IntPoint>>>? areaIslands, int ewum)
		{
			// Applies the single-island outer pass to each island, collecting rings and replacing
			// the caller's list with the concatenated rests.
			List<InsetFArea> insetFAreas = new();
			List<List<List<IntPoint>>> fixedIslands = new();
			foreach (List<List<IntPoint>> island in areaIslands)
			{
				List<InsetFArea> insetFOuters = GetInsetFOuters(island, ewum, out var restIslands);
				if (insetFOuters != null && insetFOuters.Any())
					insetFAreas.AddRange(insetFOuters);
				if (restIslands != null && restIslands.Any())
					fixedIslands.AddRange(restIslands);
			}
			areaIslands = fixedIslands;
			return insetFAreas;
		}

		/// <summary>
		/// Returns the first ring whose Middle points pass IsInside against the given contour. When
		/// none matches it returns a default instance, which callers recognise by a null or empty
		/// Middle.
		/// </summary>
		public InsetFArea GetAppropriate(IEnumerable<InsetFArea> insetFAreas, List<IntPoint> outer)
		{
			foreach (var inset in insetFAreas)
				if (PolygonHelper.IsInside(outer, PolygonHelper.SegmentsToPoints(inset.Middle)))
					return inset;
			return new ();
		}
		/// <summary>
		/// Compute <see cref="PolygonFiber"/> bounds.
		/// </summary>
		/// <param name="container">Input data.</param>
		/// <param name="needReverse">Whether it should be reversed during calculations.</param>
		/// <param name="minStraightSegmentLengthUM">Minimum bound length.</param>
		/// <param name="minTrueCurveLengthUM">Minimum radius.</param>
		/// <returns>A list of <see cref="PolygonFiber"/> objects, which contain all data about calculations.</returns>
		public (List<PolygonFiber>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)
			GeneratePolygonByTree(GeneratePolygonByTreeContainer container, ref List<List<List<IntPoint>>> outAreaIslandRest,
			bool needReverse, int minStraightSegmentLengthUM, int minTrueCurveLengthUM)
		{
			// paths collects the fibers, unionAreaFibers the areas those fibers cover, and
			// unionShortAreaFibers the areas of the short tree nodes.
			List<PolygonFiber> paths = new();
			List<List<List<IntPoint>>> unionAreaFibers = new();
			List<List<List<IntPoint>>> unionShortAreaFibers = new();

			foreach (var tree in container.TreeCollection.Trees)
			{
				(List<PolygonPath> bestPaths, List<ITreeNode> shortNodes) = tree.GetBestPaths(container.MinPerimeterLength,
					container.LengthOfCutExtended);


				// The optimizer may replace the list through the ref parameter, and the later
				// steps all use the processed list.
				polygonOptimizer.ProcessPaths(ref bestPaths, container.LayerIndex, container.EWUM, container.LengthOfCutExtended);

				// A path becomes a fiber only if it has more than two points and a closed length
				// above LengthOfCutExtended. With a cut length of 2000, a path of length 2000 is
				// not drawn and goes to the rest area instead.
				List<PolygonPath> bestPaths2 = bestPaths.Where(a => a.Polygon.Count > 2 && (long)PolygonHelper.GetLength(a.Polygon, true) > container.LengthOfCutExtended).ToList();


				List<List<List<IntPoint>>> areaFibers = new();
				if (bestPaths2.Any())
				{
					foreach (PolygonPath path in bestPaths2)
					{
						// The container's MinPerimeterLength is also passed as the second argument
						// to StraightCurvesAfterCut.
						PolygonFiber polygonFiber = path.JoinToPolygon(container.EWUM, needReverse, polygonOptimizer);
						polygonFiber.Polygon = PolygonPath.StraightCurvesAfterCut(polygonFiber.Polygon, container.MinPerimeterLength, minStraightSegmentLengthUM, minTrueCurveLengthUM);
						paths.Add(polygonFiber);
						List<List<List<IntPoint>>> areaFiber = new List<List<List<IntPoint>>> { path.GetArea() };
						// Areas are unioned one path at a time within a tree, and each tree's
						// union is then merged into the running total.
						areaFibers = PolygonHelper.UnionPoly(areaFibers, areaFiber, false);
					}

					unionAreaFibers = PolygonHelper.UnionPoly(unionAreaFibers, areaFibers, false);
				}
				// Paths that are too short are not lost: their areas are unioned into the caller's
				// rest area through the ref parameter.
				ProcessNotLongEnoughPaths(container.LengthOfCutExtended, ref outAreaIslandRest, (bestPaths, shortNodes));

				List<List<List<IntPoint>>> areaIslandsS = ProcessShortNodes(bestPaths, shortNodes);
				if (areaIslandsS != null)
					unionShortAreaFibers.AddRange(areaIslandsS);
			}

			return (paths, unionAreaFibers, unionShortAreaFibers);
		}
		/// <summary>
		/// Compute areas from <see cref="ITreeNode"/> objects.
		/// </summary>
		/// <param name="shortNodes"><see cref="ITreeNode"/>s to process.</param>
		/// <returns>A list of <see cref="PolygonFiber"/> objects, which contain all data about calculations.</returns>
		public List<List<List<IntPoint>>> ProcessShortNodes(List<PolygonPath> bestPaths, List<ITreeNode> shortNodes)
		{
			// Returns null rather than an empty list when TrueAny is false, and the caller checks
			// for null before adding.
			if (!shortNodes.TrueAny())
				return null;
			List<List<List<IntPoint>>> areaIslands = new();
			foreach (ITreeNode n in shortNodes)
			{
				areaIslands = PolygonHelper.UnionPoly(areaIslands, n.Data.GetArea(), false);
			}
			return areaIslands;
		}
		/// <summary>
		/// Restrict bounds with smaller than permited length.
		/// </summary>
		/// <param name="lengthOfCutExtended">Checking length.</param>
		/// <param name="outAreaIslandRest">The remaing area after process outer bounds.</param>
		/// <param name="paths">Source <see cref="PolygonFiber"/> objects.</param>
		public void ProcessNotLongEnoughPaths(int lengthOfCutExtended, ref List<List<List<IntPoint>>> outAreaIslandRest,
			(List<PolygonPath>, List<ITreeNode>) paths)
		{
			// Picks paths with at least two points whose closed length is at most the cut length,
			// which is the complement of the fiber filter in GeneratePolygonByTree for such paths.
			List<PolygonPath> notLong = paths.Item1.Where(a => a.Polygon.Count > 1 && (long)PolygonHelper.GetLength(a.Polygon, true) <= lengthOfCutExtended).ToList();
			if (!notLong.Any())
			{
				return;
			}
			List<List<List<IntPoint>>> map = new();
			foreach (PolygonPath notLongPath in notLong)
			{
				map = PolygonHelper.UnionPoly(map, new List<List<List<IntPoint>>> { notLongPath.GetArea() }, false);
			}
			// The merged areas are unioned into the existing rest, replacing the caller's list.
			outAreaIslandRest = PolygonHelper.UnionPoly(outAreaIslandRest, map, false);
		}
		/// <summary>
		/// Compute all areas for <see cref="PolygonFiber"/>s.
		/// </summary>
		/// <inheritdoc cref="CalcInsetInners(List{List{List{IntPoint}}}, int, int, List{List{IntPoint}}, int, int, int, int)"/>
		/// <param name="outersCount">Outline count.</param>
		public (List<PolygonFiber>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)
			CalcInsetOuters(List<List<List<IntPoint>>> outAreaIslandRest, int ewUM, int outersCount,
			int minPerimeterLengthUM, int cutDistanceUMExtended, int macroLayerIndex, int minStraightSegmentLengthUM)
		{
			// Each entry is one round of rings, and the list order sets the tree levels built
			// below.
			List<List<InsetFArea>> insetFAreasList = new();
			for (int i = 0; i < outersCount; i++)
			{
				List<InsetFArea> insetsOfContours = new();
				List<List<List<IntPoint>>> newAreaIslands = new();
				foreach (List<List<IntPoint>> eachArea in outAreaIslandRest)
				{
					List<List<List<IntPoint>>> newRestedArea = new List<List<List<IntPoint>>>() { eachArea };
					List<InsetFArea> insetFAreas;
					// Each island is wrapped in its own list so that its rest can be collected
					// separately.
					insetFAreas = GetInsetFOuters(ref newRestedArea, ewUM);
					if (insetFAreas != null && insetFAreas.Any())
					{
						// Rings from an island count only when some of that island remains after
						// them.
						if (newRestedArea != null && newRestedArea.Any())
							insetsOfContours.AddRange(insetFAreas);
					}
					if (newRestedArea != null && newRestedArea.Any())
						newAreaIslands.AddRange(newRestedArea);
				}
				if (insetsOfContours.Any())
					insetFAreasList.Add(insetsOfContours);
				// The remaining area of this round becomes the input of the next, so each round
				// moves one line width further inward.
				outAreaIslandRest = newAreaIslands;
			}

			TreeCollection structure = new TreeCollection(insetFAreasList);
			// minTrueCurveLength is passed as ewUM times pi, so 400 gives 1256; outer fibers are
			// generated with needReverse true.
			var container = new GeneratePolygonByTreeContainer
			{
				EWUM = ewUM,
				LengthOfCutExtended = cutDistanceUMExtended,
				LayerIndex = macroLayerIndex,
				MinPerimeterLength = minPerimeterLengthUM,
				TreeCollection = structure
			};
			(List<PolygonFiber> paths, List<List<List<IntPoint>>> areaFibers, List<List<List<IntPoint>>> unionAreaIslandsS) =
				GeneratePolygonByTree(container, ref outAreaIslandRest, true, minStraightSegmentLengthUM, (int)(ewUM * Math.PI));

			return (paths, areaFibers, unionAreaIslandsS, outAreaIslandRest);
		}
		/// <summary>
		/// Compute all areas for <see cref="PolygonFiber"/>s.
		/// </summary>
		/// <inheritdoc cref="GeneratePolygonByTree(GeneratePolygonByTreeContainer, ref List{List{List{IntPoint}}}, bool, int, int)"/>
		/// <param name="ewUM">Extruded line width.</param>
		/// <param name="innerCount">Inner contour count.</param>
		/// <param name="border">Models outline.</param>
		/// <param name="minPerimeterLengthUM"><inheritdoc cref="GetBestPaths(Tree, int, int)"/></param>
		/// <param name="cutDistanceExtendedUM"><inheritdoc cref="GetBestPaths(Tree, int, int)"/></param>
		/// <param name="macroLayerIndex"><inheritdoc cref="PolygonPath.JoinToPolygon(int, bool, PolygonOptimizer)"/></param>
		/// <param name="minStraightSegmentLengthUM"><inheritdoc cref="PolygonPath.StraightCurvesAfterCut(Stack{Segment}, int, int, int)"/></param>
		/// <returns>3 areas corresponding paths, inner fibers area, outer fibers area and rest of input.</returns>
		public (List<PolygonFiber>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>, List<List<List<IntPoint>>>)
			CalcInsetInners(List<List<List<IntPoint>>> outAreaIslandRest, int ewUM, int innerCount,
			List<List<IntPoint>> border, int minPerimeterLengthUM, int cutDistanceExtendedUM, int macroLayerIndex, int minStraightSegmentLengthUM)
		{
			// allInsets gathers the CCW rings grown around holes; allInnerInsets gathers rings
			// marked CW, whether they come from the outer-side pass or from the hole pass.
			List<List<InsetFArea>> allInsets = new();
			List<List<InsetFArea>> allInnerInsets = new();
			for (int i = 0; i < innerCount; i++)
			{
				List<InsetFArea> insetsOfContours = new();
				List<InsetFArea> innerInsetsOfContours = new();
				List<List<List<IntPoint>>> newAreaIslands = new();
				// This uses the most recent non-empty round of CW rings, which may be older than i
				// - 1 because empty rounds are never appended.
				List<InsetFArea> outerInsets = i > 0 && allInnerInsets.Any() ? allInnerInsets.Last() : new List<InsetFArea>();
				foreach (List<List<IntPoint>> eachArea in outAreaIslandRest)
				{
					List<List<List<IntPoint>>> newRestedArea = new List<List<List<IntPoint>>>() { eachArea };
					List<InsetFArea> insetFAreas = new();
					if (i > 0)
					{
						if (outerInsets != null && outerInsets.Any())
						{
							// From the second round on, an area gets an outer-side pass only if a
							// ring from the earlier round has its Middle inside the area's outer
							// contour.
							InsetFArea closest = GetAppropriate(outerInsets, eachArea.First());
							if (closest.Middle != null && closest.Middle.Any())
							{
								// newRestedArea is replaced here, so the hole pass below works on
								// what is left after these rings.
								var fixNr = GetInsetFOuters(ref newRestedArea, ewUM);
								if (newRestedArea != null && newRestedArea.Any())
								{
									if (fixNr != null && fixNr.Any())
									{
										// These rings are forced to CW so they join the reversed
										// inner tree together with the CW hole rings.
										fixNr.ForEach(a => a.Orientation = PolygonHelper.ClockWise.CW);
										insetFAreas.AddRange(fixNr);
									}
								}
							}
						}
					}
					// Only areas that have at least one hole get the hole pass.
					if (eachArea.Count > 1)
					{
						List<InsetFArea> poly = GetInsetFInners(ref newRestedArea, border, ewUM);
						if (newRestedArea != null && newRestedArea.Any())
						{
							if (poly != null && poly.Any())
							{
								// The rings are split by winding: CCW rings go to allInsets, and
								// CW rings go with the outer-side rings into allInnerInsets.
								var clockInsets = poly.Where(a => a.Orientation == PolygonHelper.ClockWise.CCW).ToList();
								if (clockInsets.Any())
									insetsOfContours.AddRange(clockInsets);
								var postProcess = poly.Where(a => a.Orientation == PolygonHelper.ClockWise.CW).ToList();
								if (postProcess.Any())
									insetFAreas.AddRange(postProcess);
							}
						}
					}
					// Rings are recorded independently of the rest, but the hole rings above are
					// kept only when a rest remains.
					if (newRestedArea != null && newRestedArea.Any())
						newAreaIslands.AddRange(newRestedArea);
					if (insetFAreas.Any())
						innerInsetsOfContours.AddRange(insetFAreas);
				}
				if (insetsOfContours.Any())
					allInsets.Add(insetsOfContours);
				if (innerInsetsOfContours.Any())
					allInnerInsets.Add(innerInsetsOfContours);
				// As in CalcInsetOuters, the rest of this round is the input of the next.
				outAreaIslandRest = newAreaIslands;
			}
			List<PolygonFiber> paths = new();
			List<List<List<IntPoint>>> areaFibers = new();
			List<List<List<IntPoint>>> unionAreaIslandsS = new();
			if (allInsets.Any())
			{
				// The order of rounds is reversed in place before the tree is built, so the last
				// round comes first; these fibers use needReverse false.
				allInsets.Reverse();
				var structure = new TreeCollection(allInsets);
				var container = new GeneratePolygonByTreeContainer
				{
					EWUM = ewUM,
					LengthOfCutExtended = cutDistanceExtendedUM,
					LayerIndex = macroLayerIndex,
					MinPerimeterLength = minPerimeterLengthUM,
					TreeCollection = structure
				};
				(paths, areaFibers, unionAreaIslandsS) = GeneratePolygonByTree(container, ref outAreaIslandRest, false, minStraightSegmentLengthUM, (int)(ewUM * Math.PI));
			}
			if (allInnerInsets.Any())
			{
				// The CW rings form a second tree in their original round order, and their fibers
				// use needReverse true.
				var innerStructure = new TreeCollection(allInnerInsets);
				var innerContainer = new GeneratePolygonByTreeContainer
				{
					EWUM = ewUM,
					LengthOfCutExtended = cutDistanceExtendedUM,
					LayerIndex = macroLayerIndex,
					MinPerimeterLength = minPerimeterLengthUM,
					TreeCollection = innerStructure
				};
				(List<PolygonFiber> paths2, List<List<List<IntPoint>>> areaFibers2, List<List<List<IntPoint>>> unionAreaIslandsS2) =
					GeneratePolygonByTree(innerContainer, ref outAreaIslandRest, true, minStraightSegmentLengthUM, (int)(ewUM * Math.PI));
				paths.AddRange(paths2);
				// Paths are concatenated, and the two area sets are merged by polygon union; the
				// rest already holds the short paths of both trees.
				areaFibers = PolygonHelper.UnionPoly(areaFibers, areaFibers2, false);
				unionAreaIslandsS = PolygonHelper.UnionPoly(unionAreaIslandsS, unionAreaIslandsS2, false);
			}

			return (paths, areaFibers, unionAreaIslandsS, outAreaIslandRest);
		}
		#endregion
	}
}
