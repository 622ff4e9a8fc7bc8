using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics {
	public static partial class GrahamScan {
		private partial class PolarAngleComparer {
			/// <summary>
			/// Orders points by their angle about the pivot, counter-clockwise from the +X axis; the
			/// pivot itself comes first, and points at the same angle nearer ones first.
			/// </summary>
			public int Compare(IntPoint a, IntPoint b) {
				if (a == b) {
					return 0;
				}
				if (a == pivot) {
					return -1;
				}
				if (b == pivot) {
					return 1;
				}
				var cross = (a.X - pivot.X) * (b.Y - pivot.Y) - (a.Y - pivot.Y) * (b.X - pivot.X);
				if (cross > 0L) {
					return -1;
				}
				if (cross < 0L) {
					return 1;
				}
				var distanceA = (a.X - pivot.X) * (a.X - pivot.X) + (a.Y - pivot.Y) * (a.Y - pivot.Y);
				var distanceB = (b.X - pivot.X) * (b.X - pivot.X) + (b.Y - pivot.Y) * (b.Y - pivot.Y);
				return distanceA.CompareTo(distanceB);
			}
		}
	}
}
