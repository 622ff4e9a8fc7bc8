/*
 * Holds the result of a best-segment search: a segment, its index and a point. Each is a plain
 * read/write property with no checks.
 */
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;

namespace Aura.Engine.Util.PolygonOptimizer
{
    /// <summary>
    /// keeps track of best segment
    /// </summary>
    public sealed class BestSegment
    {
        private Segment _segment;
        private int _segmentIndex;
        /// <summary>
        /// This is set separately from the segment, and nothing here ties it to that segment.
        /// </summary>
        private IntPoint _bestPoint;

        public Segment Segment
        {
            get => _segment;
            set => _segment = value;
        }

        public int SegmentIndex
        {
            get => _segmentIndex;
            set => _segmentIndex = value;
        }

        public IntPoint BestPoint
        {
            get => _bestPoint;
            set => _bestPoint = value;
        }
    }
}
