// Stand-in for the BoostVoronoi library (a .NET wrapper around Boost.Polygon's segment Voronoi
// diagram). It hands the work on to Boost.Polygon itself (Debian's libboost-dev, header-only)
// through a small native part, native/voronoi.cpp, that g++ compiles during `dotnet build`
// (BoostVoronoi.targets) into libBoostVoronoi.so beside the programs. Construct builds the
// diagram of the segments added so far; GetEdges gives its edges linked to their start and end
// vertices (null at infinity), twins and cells, each cell with its source segment or point and
// its edges in order. Only the members that PolygonHelper's thin-line search calls are here.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;

namespace Aura.Engine.Util.GeometryBasics.BoostVoronoiLib
{
    public class BoostVoronoi
    {
        private readonly List<Segment> _segments = new List<Segment>();
        private readonly List<Edge> _edges = new List<Edge>();

        [DllImport("BoostVoronoi")]
        private static extern IntPtr voronoi_construct(long[] segments, int count, out int vertexCount, out int edgeCount, out int cellCount);

        [DllImport("BoostVoronoi")]
        private static extern void voronoi_read(IntPtr diagram, double[] vertices, long[] edges, long[] cells);

        [DllImport("BoostVoronoi")]
        private static extern void voronoi_free(IntPtr diagram);

        /// <summary>
        /// Input segments added so far.
        /// </summary>
        public IReadOnlyList<Segment> Segments => _segments;

        public void AddSegment(Segment segment)
        {
            _segments.Add(segment);
        }

        /// <summary>
        /// Builds the diagram of the segments added so far and links its edges.
        /// </summary>
        public void Construct()
        {
            _edges.Clear();
            var input = new long[_segments.Count * 4];
            for (var i = 0; i < _segments.Count; i++)
            {
                input[4 * i] = _segments[i].StartPoint.X;
                input[4 * i + 1] = _segments[i].StartPoint.Y;
                input[4 * i + 2] = _segments[i].EndPoint.X;
                input[4 * i + 3] = _segments[i].EndPoint.Y;
            }

            var diagram = voronoi_construct(input, _segments.Count, out var vertexCount, out var edgeCount, out var cellCount);
            var vertexData = new double[vertexCount * 2];
            var edgeData = new long[edgeCount * 8];
            var cellData = new long[cellCount * 3];
            voronoi_read(diagram, vertexData, edgeData, cellData);
            voronoi_free(diagram);

            var vertices = new Vertex[vertexCount];
            for (var i = 0; i < vertexCount; i++)
                vertices[i] = new Vertex(Tuple.Create((long)i, vertexData[2 * i], vertexData[2 * i + 1]));

            for (var i = 0; i < edgeCount; i++)
            {
                var e = 8 * i;
                _edges.Add(new Edge(new Tuple<long, long, long, bool, bool, bool, Tuple<long, long>>(
                    i, edgeData[e], edgeData[e + 1], edgeData[e + 2] != 0, edgeData[e + 3] != 0, edgeData[e + 4] != 0,
                    Tuple.Create(edgeData[e + 5], edgeData[e + 6]))));
            }

            var cells = new Cell[cellCount];
            for (var i = 0; i < cellCount; i++)
            {
                var c = 3 * i;
                var source = _segments[(int)cellData[c]];
                var cellEdges = new List<Edge>();
                // The cell's edges in order: from its incident edge, each edge's next one round the cell.
                var first = cellData[c + 2];
                var e = first;
                if (first >= 0)
                    do
                    {
                        cellEdges.Add(_edges[(int)e]);
                        e = edgeData[8 * e + 7];
                    } while (e != first);
                cells[i] = cellData[c + 1] == 0 ? new Cell(source, cellEdges)
                    : new Cell(cellData[c + 1] == 1 ? source.StartPoint : source.EndPoint, cellEdges);
            }

            foreach (var edge in _edges)
            {
                edge.StartVertex = edge.StartVertexIndex >= 0 ? vertices[edge.StartVertexIndex] : null;
                edge.EndVertex = edge.EndVertexIndex >= 0 ? vertices[edge.EndVertexIndex] : null;
                edge.TwinEdge = _edges[edge.TwinIndex];
                edge.Cell = cells[edge.CellIndex];
            }
        }

        public IReadOnlyList<Edge> GetEdges()
        {
            return _edges;
        }
    }
}
