using System.Collections.Generic;
using MSClipperLib;

namespace Slicer
{
    /// <summary>
    /// The segments where the model's faces cross one layer's plane, and the closed outlines
    /// joined from them.
    /// </summary>
    public class MeshProcessingLayer
    {
        /// <summary>
        /// Segment ends closer than this, in micrometres, are taken as the same point.
        /// </summary>
        private const int JOIN_DISTANCE = 10;

        private readonly List<SlicePerimeterSegment> _segments = new List<SlicePerimeterSegment>();

        public MeshProcessingLayer(int z)
        {
            Z = z;
            PolygonList = new List<List<IntPoint>>();
        }

        /// <summary>
        /// Height of the layer's plane in micrometres.
        /// </summary>
        public int Z { get; }

        public List<List<IntPoint>> PolygonList { get; set; }

        public void AddSegment(SlicePerimeterSegment segment) => _segments.Add(segment);

        /// <summary>
        /// Joins the segments end to end into outlines, following each one until no segment
        /// touches where the last one ended. Triangles keep no winding (their vertices are sorted),
        /// so a segment may be joined by either of its ends.
        /// </summary>
        public void MakePolygons()
        {
            var ends = new Dictionary<(long, long), List<int>>();
            for (var i = 0; i < _segments.Count * 2; i++)
            {
                var key = Cell(EndOf(i));
                if (!ends.TryGetValue(key, out var list)) ends[key] = list = new List<int>();
                list.Add(i);
            }

            var used = new bool[_segments.Count];
            var polygons = new List<List<IntPoint>>();
            for (var first = 0; first < _segments.Count; first++)
            {
                if (used[first]) continue;
                used[first] = true;
                var polygon = new List<IntPoint> { _segments[first].Start };
                var last = _segments[first].End;
                while (true)
                {
                    var next = FindNext(last, ends, used);
                    if (next < 0) break;
                    used[next / 2] = true;
                    polygon.Add(EndOf(next));
                    last = EndOf(next ^ 1);
                }

                if (polygon.Count > 2) polygons.Add(polygon);
            }

            PolygonList = polygons;
        }

        /// <summary>
        /// End number n is the start (even n) or the end (odd n) of segment n / 2.
        /// </summary>
        private IntPoint EndOf(int n) => n % 2 == 0 ? _segments[n / 2].Start : _segments[n / 2].End;

        private int FindNext(IntPoint end, Dictionary<(long, long), List<int>> ends, bool[] used)
        {
            var (cx, cy) = Cell(end);
            var best = -1;
            var bestDistance = long.MaxValue;
            for (var dx = -1; dx <= 1; dx++)
            for (var dy = -1; dy <= 1; dy++)
            {
                if (!ends.TryGetValue((cx + dx, cy + dy), out var list)) continue;
                foreach (var n in list)
                {
                    if (used[n / 2]) continue;
                    var point = EndOf(n);
                    var distance = (point.X - end.X) * (point.X - end.X) + (point.Y - end.Y) * (point.Y - end.Y);
                    if (distance <= JOIN_DISTANCE * JOIN_DISTANCE && distance < bestDistance)
                    {
                        best = n;
                        bestDistance = distance;
                    }
                }
            }

            return best;
        }

        private static (long, long) Cell(IntPoint point) =>
            (FloorDiv(point.X, JOIN_DISTANCE), FloorDiv(point.Y, JOIN_DISTANCE));

        private static long FloorDiv(long value, long step) => value >= 0 ? value / step : (value - step + 1) / step;
    }

    /// <summary>
    /// Where one face crosses a layer's plane, from the edge it enters to the edge it leaves.
    /// </summary>
    public class SlicePerimeterSegment
    {
        public IntPoint Start;
        public IntPoint End;
    }
}
