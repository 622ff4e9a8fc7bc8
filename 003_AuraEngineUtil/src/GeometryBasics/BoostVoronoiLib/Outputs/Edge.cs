/*
 * Represents one diagram edge, built either from start and end widths alone or from an index
 * tuple. The tuple constructor fills only the indices and flags. StartVertex, EndVertex, Cell and
 * TwinEdge stay null until other code sets them.
 */
using MSClipperLib;
using System;

namespace Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs
{
    public class Edge
    {
        public int StartVertexIndex { get; private set; }
        public Vertex StartVertex { get; set; }
        public int EndVertexIndex { get; private set; }
        public Vertex EndVertex { get; set; }
        public bool IsPrimary { get; private set; }
        public bool IsLinear { get; private set; }
        public bool IsFinite { get; private set; }
        public int CellIndex { get; private set; }
        public Cell Cell { get; set; }
        public int TwinIndex { get; private set; }
        public Edge TwinEdge { get; set; }
        public double StartWidth { get; set; }
        public double EndWidth { get; set; }

        /// <summary>
        /// Leaves every index at zero, every flag false and every reference null.
        /// </summary>
        public Edge(double startWidth, double endWidth)
        {
            StartWidth = startWidth;
            EndWidth = endWidth;
        }

        /// <summary>
        /// Item1 is unused, and Item7 holds the twin index followed by the cell index.
        /// </summary>
        public Edge(Tuple<long, long, long, bool, bool, bool, Tuple<long, long>> t)
        {
            StartVertexIndex = (int)t.Item2;

            IsPrimary = t.Item4;
            TwinIndex= (int)t.Item7.Item1;
            IsLinear = t.Item5;
            EndVertexIndex = (int)t.Item3;
            CellIndex = (int)t.Item7.Item2;
            IsFinite = t.Item6;
        }
    }
}
