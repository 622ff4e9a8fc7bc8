using System.Collections.Generic;
using System.Linq;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// A copy of the closed ring that starts at another vertex, the one after its first; the
        /// outline is unchanged. Rings of fewer than two points are copied as they are.
        /// </summary>
        private static List<IntPoint> GetAnotherVertex(List<IntPoint> ring)
        {
            if (ring == null || ring.Count < 2)
                return Clone(ring);
            return ring.Skip(1).Append(ring[0]).ToList();
        }
    }
}
