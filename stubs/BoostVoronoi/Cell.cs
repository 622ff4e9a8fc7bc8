// Stand-in for the Cell output type of the BoostVoronoi library (see BoostVoronoi.cs): a cell of the
// diagram around one input site, a segment or a point, with the edges that bound it in order.
// BoostVoronoi.Construct makes one for each cell of the diagram that Boost.Polygon builds.
using System.Collections.Generic;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs
{
    public class Cell
    {
        private readonly List<Edge> _edges;

        public Cell(Segment inputSegment, List<Edge> edges)
        {
            InputSegment = inputSegment;
            _edges = edges ?? new List<Edge>();
        }

        public Cell(IntPoint inputPoint, List<Edge> edges)
        {
            InputPoint = inputPoint;
            _edges = edges ?? new List<Edge>();
        }

        public bool ContainsSegment => InputSegment != null;

        public Segment InputSegment { get; }

        public IntPoint? InputPoint { get; }

        /// <summary>
        /// The edge after the given one going round the cell; null when the edge is not the cell's.
        /// </summary>
        public Edge GetNextEdge(Edge edge)
        {
            var index = _edges.IndexOf(edge);
            if (index < 0)
                return null;
            return _edges[(index + 1) % _edges.Count];
        }
    }
}
