/*
 * Groups inset-area nodes by depth, with a single root at depth 0, and chains them into
 * PolygonPath objects. GetBestPaths walks depths from the highest key down. At each node it drops
 * the node if its contour is too short, starts a new path, or joins the node to its children's
 * longest path.
 */
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.GeometryBasics;

namespace Aura.Engine.Util.TreeBuilder
{
    public class Tree
    {
        /// <summary>
        /// GetBestPaths reads keys 0 to Count-1, so a gap in the depths throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, List<ITreeNode>> _depthNodes;

        public Tree(InsetFArea rootData)
        {
            var root = new TreeNode(rootData)
            {
                Depth = 0
            };
            _depthNodes = new Dictionary<int, List<ITreeNode>>() { { 0, new List<ITreeNode>() { root } } };
        }

        public Dictionary<int, List<ITreeNode>> DepthNodes => _depthNodes;

        /// <summary>
        /// The input level the root ring came from; depths in DepthNodes count from it.
        /// </summary>
        public int RootLevel { get; init; }

        public void AddNodeToDepth(TreeNode node, int depth)
        {
            if (!DepthNodes.ContainsKey(depth))
                DepthNodes.Add(depth, new List<ITreeNode>());
            DepthNodes[depth].Add(node);
        }

        /// <summary>
        /// Используется для применение данного массива путей для построения ...(допол кривизны)
        /// параметр минимальная длинна, для того что бы выделить только те пути, которые содержат достаточную длину кривой для построения
        /// (петель)
        /// </summary>
        public (List<PolygonPath>, List<ITreeNode>) GetBestPaths(int lengthOfCut, int lengthOfCutExtended)
        {
            var polygonPaths = new List<PolygonPath>();
            var leftNodes = new List<ITreeNode>();
            for (int i = DepthNodes.Count - 1; i >= 0; i--)
            {
                foreach (var node in DepthNodes[i])
                {
                    var data = node.Data;
                    // Nodes up to lengthOfCut get no Path here, so their parents treat them as
                    // pathless.
                    if (PolygonHelper.GetLength(data.Middle) <= lengthOfCut)
                    {
                        leftNodes.Add(node);
                        continue;
                    }

                    if (node.Children.Count == 0)
                    {
                        // Because AddNode appends, each path lists its nodes from the deepest
                        // upward.
                        var newPath = new PolygonPath();
                        newPath.AddNode(node);
                        node.Path = newPath;
                        polygonPaths.Add(newPath);
                        continue;
                    }

                    if (node.Children.All(e => e.Path == null))
                    {
                        var newPath = new PolygonPath();
                        newPath.AddNode(node);
                        node.Path = newPath;
                        polygonPaths.Add(newPath);
                        continue;
                    }

                    // Example: child paths of length 800 and 1200 make the node join the 1200
                    // path. The 800 path stays its own entry in the result. On equal lengths the
                    // earlier child wins, because OrderByDescending is stable.
                    var maxLongestChild = node.Children.Where(e => e.Path != null)
                        .OrderByDescending(e => e.Path.Length).FirstOrDefault();
                    if (maxLongestChild == null)
                    {
                        maxLongestChild = node.Children.Where(e => e.Path != null)
                            .OrderByDescending(e => e.Path.Length).First();
                    }
                    

                    var longestChild = maxLongestChild;
                    longestChild.Path.AddNode(node);
                    node.Path = longestChild.Path;
                }
            }

            return (polygonPaths, leftNodes);
        }

        
    }
}
