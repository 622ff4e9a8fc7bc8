/*
 * Declares a tree node that links to its parent and children, carries an InsetFArea, a PolygonPath
 * and a depth, and looks up a node by a list of segments.
 */
using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;

namespace Aura.Engine.Util.TreeBuilder
{
    public interface ITreeNode
    {
        ITreeNode Parent { get; set; }
        List<ITreeNode> Children { get; set; }
        InsetFArea Data { get; set; }
        PolygonPath Path { get; set; }
        int Depth { get; set; }
        ITreeNode GetTreeNodeByData(List<Segment> data);
    }
}
