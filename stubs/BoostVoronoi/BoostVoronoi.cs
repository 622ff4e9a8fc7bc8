// Stand-in for the BoostVoronoi library (a .NET wrapper around Boost.Polygon's segment Voronoi
// diagram). A real segment Voronoi diagram would outgrow all its callers, so this stand-in keeps
// the input sites and builds no diagram: GetEdges yields no edges. Its only user, the thin-line
// search of PolygonHelper (FindThinLines / BuildThinLines, and through them the gap fill and the
// merging of close insets), therefore finds no thin lines: thin-line gap fill is absent.
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;

namespace Aura.Engine.Util.GeometryBasics.BoostVoronoiLib
{
    public class BoostVoronoi
    {
        private readonly List<Segment> _segments = new List<Segment>();
        private readonly List<Edge> _edges = new List<Edge>();

        /// <summary>
        /// Input segments added so far.
        /// </summary>
        public IReadOnlyList<Segment> Segments => _segments;

        public void AddSegment(Segment segment)
        {
            _segments.Add(segment);
        }

        /// <summary>
        /// Builds no diagram (see the note at the top of this file).
        /// </summary>
        public void Construct()
        {
            _edges.Clear();
        }

        public IReadOnlyList<Edge> GetEdges()
        {
            return _edges;
        }
    }
}
