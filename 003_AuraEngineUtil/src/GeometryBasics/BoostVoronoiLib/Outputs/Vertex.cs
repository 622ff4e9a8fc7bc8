/*
 * Wraps a vertex tuple as a point, ignoring Item1 and setting Z to zero.
 */
using MSClipperLib;
using System;

namespace Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs
{
    public class Vertex
    {
        public IntPoint Point { get; set; }

        public Vertex(Tuple<long, double, double> t)
        {
            Point = new IntPoint(t.Item2, t.Item3, 0);
        }
    }
}
