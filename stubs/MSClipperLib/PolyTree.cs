// Stand-in for MSClipperLib's PolyTree and PolyNode, the nested result of a Clipper 6-style
// clipping (outer contours hold their holes, holes hold the islands inside them), which no
// registry serves. Clipper.Execute fills it from a Clipper2 PolyTree64. Clipper2 keeps open
// paths out of its tree, so the PolyTree here keeps them beside the nodes, for
// Clipper.OpenPathsFromPolyTree; Childs holds closed contours only.
using System.Collections.Generic;

namespace MSClipperLib
{
    public class PolyNode
    {
        public List<IntPoint> Contour { get; } = new List<IntPoint>();

        public List<PolyNode> Childs { get; } = new List<PolyNode>();

        public int ChildCount => Childs.Count;
    }

    public class PolyTree : PolyNode
    {
        internal List<List<IntPoint>> OpenPaths { get; } = new List<List<IntPoint>>();

        internal void Clear()
        {
            Childs.Clear();
            OpenPaths.Clear();
        }
    }
}
