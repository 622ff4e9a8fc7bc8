using System.Collections.Generic;

namespace Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// A fiber path: the polygon to lay, and the tail that follows it after the cut.
    /// </summary>
    public class PolygonFiber
    {
        public PolygonFiber(List<Segment> polygon, List<Segment> tail)
        {
            Polygon = polygon;
            Tail = tail;
        }

        public List<Segment> Polygon { get; set; }

        public List<Segment> Tail { get; set; }
    }
}
