/*
 * Holds an inset region as an outer polygon, inner holes, middle segments and an orientation.
 * GetArea normalises the winding of the rings and merges them into one island. Equality and
 * hashing use only Middle and Orientation.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics {
	public
	struct InsetFArea {
		private List< IntPoint > outer;
		private List< Segment > middle;
		private List< List< IntPoint > > inners;
		private PolygonHelper.ClockWise orientation;

		public List< IntPoint > Outer {
			readonly get {
				return outer;
			}
			set {
				outer = value;
			}
		}

		public List< Segment > Middle {
			readonly get {
				return middle;
			}
			set {
				middle = value;
			}
		}

		public List< List< IntPoint > > Inners {
			readonly get {
				return inners;
			}
			set {
				inners = value;
			}
		}

		public PolygonHelper.ClockWise Orientation {
			readonly get {
				return orientation;
			}
			set {
				orientation = value;
			}
		}

		/// <summary>
		/// Rings are reversed in place, so the stored Outer and Inners keep the new winding after
		/// the call.
		/// </summary>
		public List< List< IntPoint > > GetArea() {
			var area = new List< List< IntPoint > >
			{
				Outer
			};
			// Outer is given the winding opposite to the holes, which are forced to clockwise
			// below.
			if (PolygonHelper.Orientation(Outer) == PolygonHelper.ClockWise.CW) {
				Outer.Reverse();
			}
			if (Inners != null) {
				foreach (var inner in Inners) {
					if (PolygonHelper.Orientation(inner) != PolygonHelper.ClockWise.CW) {
						inner.Reverse();
					}
				}
				area.AddRange(Inners);
			}
			// Only the first island returned is kept.
			return PolygonHelper.ProcessIntoSeparateIsland(area).First();
		}

		private bool IsEqual(InsetFArea other) {
			// Equals(object, object) on lists compares references, so two areas match only when
			// they share the same Middle list.
			return Equals(Middle, other.Middle) && Orientation == other.Orientation;
		}

		[ExcludeFromCodeCoverage]
		public override bool Equals(object obj) {
			if (obj == null) {
				return false;
			}
			if (!( obj is InsetFArea )) {
				return false;
			}
			return IsEqual((InsetFArea)obj);
		}

		[ExcludeFromCodeCoverage]
		public override int GetHashCode() {
			var segments = Middle;
			return (segments == null ? 0 : segments.GetHashCode()) * 397 ^ (int)Orientation;
		}
	}
}
