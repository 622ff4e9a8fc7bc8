/*
 * Computes a convex hull with a Graham scan. FindPivot picks the lowest point, and the caller's
 * list is sorted in place with a comparer built on that pivot. A stack then keeps only the points
 * that turn counter-clockwise, as judged by GetTurn's cross product.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics {
	[ExcludeFromCodeCoverage]
	public static partial class GrahamScan {
		private partial class PolarAngleComparer {
			private IntPoint pivot;
			public
			PolarAngleComparer(IntPoint origin) {
				pivot = origin;
			}
		}

		public enum Turn {
			Clockwise,
			CounterClockwise,
			Collinear
		}

		private static bool AreAllCollinear(IList< IntPoint > points) {
			if (points.Count < 2) {
				return true;
			}
			var first = points[0];
			var second = points[1];
			for (int index = 2; index < points.Count; index++) {
				if (GetTurn(first, second, points[index]) != Turn.Collinear) {
					return false;
				}
			}
			return true;
		}

		public static IList< IntPoint > GetConvexHull(List< IntPoint > points) {
			IList< IntPoint > sorted;
			var comparer = new PolarAngleComparer(FindPivot(points));
			points.Sort(comparer.Compare);
			sorted = points;
			if (sorted.Count < 3) {
				throw new ArgumentException(br.yq(24475));
			}
			if (AreAllCollinear(sorted)) {
				throw new ArgumentException(br.yq(23644));
			}
			var hull = new Stack< IntPoint >();
			hull.Push(sorted[0]);
			hull.Push(sorted[1]);
			for (int index = 2; index < sorted.Count; index++) {
				var point = sorted[index];
				// Pops the top and judges the turn from the point beneath it, through it, to the
				// new point.
				var top = hull.Pop();
				switch (GetTurn(hull.Peek(), top, point)) {
					case Turn.Clockwise:
						// Clockwise: the popped point is discarded and the same new point is
						// retried.
						index--;
						break;
					case Turn.CounterClockwise:
						hull.Push(top);
						hull.Push(point);
						break;
					case Turn.Collinear:
						// Collinear: the middle point is dropped in favour of the new one.
						hull.Push(point);
						break;
				}
			}
			// Stack enumeration runs top-first, so sorted[0] begins and ends the returned list.
			hull.Push(sorted[0]);
			return new List< IntPoint >(hull);
		}

		private static IntPoint FindPivot(IList< IntPoint > points) {
			var lowest = points[0];
			for (int index = 1; index < points.Count; index++) {
				var candidate = points[index];
				if (candidate.Y < lowest.Y || (candidate.Y == lowest.Y && candidate.X < lowest.X)) {
					lowest = candidate;
				}
			}
			return lowest;
		}

		private static Turn GetTurn(IntPoint a, IntPoint b, IntPoint c) {
			// For example, a=(0,0), b=(1,0), c=(0,1) gives cross = 1·1 − 0·0 = 1, which is
			// counter-clockwise.
			var cross = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
			if (cross > 0L) {
				return Turn.CounterClockwise;
			}
			if (cross < 0L) {
				return Turn.Clockwise;
			}
			return Turn.Collinear;
		}
	}
}
