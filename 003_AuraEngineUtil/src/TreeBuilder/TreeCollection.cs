/*
 * Builds a forest of trees from nested inset areas, where the outer list index is the nesting
 * level. Each area on level 0 becomes the root of its own tree. Each later level, taken in order,
 * is placed under a node one level up whose Middle contains the new area's Middle. An area with no
 * such container starts a new tree rooted at its own level. TreeNode holds the parent, children
 * and depth links, and can search its subtree for a node with a given Middle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.GeometryBasics;

namespace Aura.Engine.Util.TreeBuilder
{
    public class TreeCollection
    {
        List<Tree> _trees;
        public List<Tree> Trees
        {
            get => _trees;
            private set => _trees = value;
        }

        public TreeCollection(List<List<InsetFArea>> polygons)
        {
            Trees = new List<Tree>();

            // A null or empty input leaves Trees empty and skips the mapping step.
            if (polygons == null || !polygons.Any()) return;
            var insets = polygons.First(); 

            foreach (var inset in insets)
            {
                var tree = new Tree(inset);
                Trees.Add(tree);
            }

            MapPolygons(polygons);
        }

        void MapPolygons(List<List<InsetFArea>> polygonInsets)
        {
            // Depth starts at 1 because the level-0 areas are already roots.
            int depth = 1;
            // Each pass drops the level just placed, so level k (counting from zero) is attached
            // at depth k of a tree rooted at level 0. Three levels give depths 1 and 2.
            while (polygonInsets.Count != 1)
            {
                // Skip and ToList build a new list, so the caller's list of levels is never
                // shortened.
                var subGrid = polygonInsets.Skip(1).ToList();
                foreach (var firstInset in subGrid.First())
                {
                    // The tree list is passed by ref because AddToBestNode may append a new tree
                    // to it.
                    TreeCollectionHelper.AddToBestNode(firstInset, depth, ref _trees);
                }
                depth++;
                polygonInsets = subGrid;               
            }
        }
    }
    public static class TreeCollectionHelper
    {
        public static void AddToBestNode(InsetFArea inset, int depth, ref List<Tree> trees)
        {
            // Holds at most one candidate node per tree. The break below keeps only the first
            // containing node found in each tree, so Add never sees the same tree twice.
            var potential = new Dictionary<Tree, ITreeNode>();

            foreach (var tree in trees)
            {
                // A tree with no node at the level above this ring cannot contain it and is
                // skipped; a tree counts its depths from the level of its root.
                if (!tree.DepthNodes.ContainsKey(depth - tree.RootLevel - 1)) continue;
                foreach (var node in tree.DepthNodes[depth - tree.RootLevel - 1])
                {
                    if (PolygonHelper.IsInside(inset.Middle, node.Data.Middle))
                    {
                        potential.Add(tree, node);
                        break;
                    }
                }
            }
            if (potential.Count == 0)
            {
                // RootLevel records the level where this tree begins. For example, an orphan at
                // level 2 gets RootLevel 2, and a level-3 ring then looks up key 3 - 2 - 1 = 0 in
                // this tree.
                var tree = new Tree(inset) { RootLevel = depth };
                trees.Add(tree);
                return;
            }
            if (potential.Count == 1)
            {
                var node = new TreeNode(inset);
                var selectedPair = potential.First();
                node.Parent = selectedPair.Value;
                // TreeNode's constructor leaves Depth at 0, so the depth is set here to one below
                // the parent.
                node.Depth = selectedPair.Value.Depth + 1; 

                selectedPair.Value.Children.Add(node);
                selectedPair.Key.AddNodeToDepth(node, node.Depth);
                return;
            }
            // When several trees hold a container, the innermost one is chosen. The pick moves to
            // any later candidate whose Middle lies inside the current pick's Middle.
            var parent = potential.First();
            foreach (var pair in potential.Skip(1))
            {
                if (PolygonHelper.IsInside(pair.Value.Data.Middle, parent.Value.Data.Middle)) parent = pair;
            }
            var newNode = new TreeNode(inset)
            {
                Parent = parent.Value,
                Depth = parent.Value.Depth + 1
            };
            parent.Value.Children.Add(newNode);
            parent.Key.AddNodeToDepth(newNode, newNode.Depth);
        }
    }

    public sealed class TreeNode : ITreeNode
    {
        ITreeNode _parent;
        List<ITreeNode> _children;
        InsetFArea _data;
        PolygonPath _path;
        int _depth;

        public ITreeNode Parent
        {
            get => _parent;
            set => _parent = value;
        }
        public List<ITreeNode> Children
        {
            get => _children;
            set => _children = value;
        }
        public InsetFArea Data
        {
            get => _data;
            set => _data = value;
        }
        public PolygonPath Path
        {
            get => _path;
            set => _path = value;
        }
        public int Depth
        {
            get => _depth;
            set => _depth = value;
        }

        /// <summary>
        /// Parent and Path stay null and Depth stays 0 until a caller sets them.
        /// </summary>
        public TreeNode(InsetFArea data)
        {
            Data = data;
            Children = new List<ITreeNode>();
        }

        public ITreeNode GetTreeNodeByData(List<Segment> data)
        {
            // A reference match is tried first, then an element-by-element comparison of the
            // segments.
            if (Data.Middle == data || Data.Middle.SequenceEqual(data)) return this;

            ITreeNode result = null;
            // Children are searched in order, depth first. The first match is returned, or null
            // when no node in the subtree matches.
            foreach (var node in Children)
            {
                InsetFArea testData = node.Data;
                if (testData.Middle == data) 
                {
                    result = node;
                    break;
                }
                else if (testData.Middle.SequenceEqual(data))
                {
                    result = node;
                    break;
                }
                else
                {
                    var testNode = node.GetTreeNodeByData(data);
                    if (testNode != null)
                    {
                        result = testNode;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
