/*
 * Chains tree nodes into one ordered path and keeps a running length of their middle contours.
 * Only AddNode raises Length, so nodes added straight to Nodes are not counted. JoinToPolygon
 * stitches the node contours into one segment sequence for a PolygonFiber. StraightCurvesAfterCut
 * is a standalone helper that smooths short zig-zags near the end of a segment list. GetArea
 * unions all node areas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.TreeBuilder;
using Aura.Engine.Util.GeometryBasics;

namespace Aura.Engine.Util.TreeBuilder
{
    public class PolygonPath
    {
        #region fields

        private readonly List<ITreeNode> _nodes;

        /// <summary>
        /// Sum of PolygonHelper.GetLength over the middle contours of nodes added through AddNode.
        /// </summary>
        private long _length;
        #endregion
        public PolygonPath()
        {
            _nodes = new List<ITreeNode>();
            Length = 0;
        }

        #region properties
        public List<ITreeNode> Nodes => _nodes;

        public virtual long Length
        {
            get { return _length; }
            protected set { _length = value; }
        }

        /// <summary>
        /// The points of the node contours in path order, as one polygon.
        /// </summary>
        public List<MSClipperLib.IntPoint> Polygon =>
            Nodes.Where(n => n.Data.Middle.TrueAny()).SelectMany(n => n.Data.Middle.SegmentsToPoints()).ToList();
        #endregion

        /// <summary>
        /// Null nodes are ignored, leaving Nodes and Length unchanged.
        /// </summary>
        public void AddNode(ITreeNode node)
        {
            if (node == null)
                return;
            Nodes.Add(node);
            Length += PolygonHelper.GetLength(node.Data.Middle);
        }

        /// <summary>
        /// Needs at least one node, since the end contour is read from Nodes[0] or Nodes.Last().
        /// With needReverse the whole joined list is flipped, so the first node's contour, flipped
        /// too, becomes the end contour.
        /// </summary>
        public PolygonFiber JoinToPolygon(int ewum, bool needReverse,
            PolygonOptimizer.PolygonOptimizer polygonOptimizer)
        {
            var polygonStartSegment = new List<Segment>();

            for (var i = 0; i < Nodes.Count; i++)
            {
                var finalInsetData = Nodes[i].Data;
                var polygon = PolygonHelper.Clone(finalInsetData.Middle);
                if (i > 0)
                {
                    // The bridge runs from the end of everything joined so far to this contour's
                    // start as it was before trimming.
                    var bridgeSegment = new Segment(polygonStartSegment.Last().EndPoint, polygon.First().StartPoint);
                    polygonStartSegment.Add(bridgeSegment);
                }

                polygonOptimizer.TrimPolygon(ref polygon, ewum, 1);
                polygonStartSegment.AddRange(polygon);
            }

            if (needReverse)
            {
                var polygonStartSegmentFlip = PolygonHelper.GetFlipped(polygonStartSegment);
                var finalInsetData = Nodes[0].Data;
                var endPoly = PolygonHelper.GetFlipped(PolygonHelper.Clone(finalInsetData.Middle));
                return new PolygonFiber(polygonStartSegmentFlip, endPoly);
            }
            else
            {
                var finalInsetData = Nodes.Last().Data;
                var endPoly = PolygonHelper.Clone(finalInsetData.Middle);
                return new PolygonFiber(polygonStartSegment, endPoly);
            }
        }

        /// <summary>
        /// Returns the untouched prefix followed by a cleaned copy of the tail. The tail is the run
        /// of segments at the end whose summed LengthUM first passes lengthOfCutUM. Example: for
        /// lengths 100, 200, 300, 400 and a cut of 500, walking back adds 400 and then 300 for a
        /// total of 700. The prefix is then the first two segments. If the total never passes the
        /// cut, the whole list is tail.
        /// </summary>
        public static List<Segment> StraightCurvesAfterCut(List<Segment> polygon, int lengthOfCutUM,
                                                      int minSegmentLengthUM = 50, int minCurveLengthUM = 300)
        {
            var lenIterator = 0;
            var polygonBlock = new List<Segment>();
            List<Segment> leftOverPolygon = new List<Segment>();
            // The limit is tested before adding, so the segment that pushes the total past the cut
            // still joins the tail.
            for (int i = polygon.Count - 1; i >= 0; i--)
            {
                if (lenIterator > lengthOfCutUM)
                {
                    // GetRange holds the same segment instances as the input, while the tail holds
                    // clones.
                    leftOverPolygon = polygon.GetRange(0, i + 1);
                    break;
                }
                lenIterator += polygon[i].LengthUM;
                polygonBlock.Add(polygon[i].Clone() as Segment);
            }

            polygonBlock.Reverse();

            int len = 0;
            Segment prevSegment = null;
            var smallSegments = new List<Segment>();
            // A run of segments of at most minSegmentLengthUM that sits between two longer
            // segments is rewritten when its total is below minCurveLengthUM. Runs with no long
            // segment before them or after them are kept.
            for (int i = 0; i < polygonBlock.Count; i++)
            {
                if (polygonBlock[i].LengthUM <= minSegmentLengthUM)
                {
                    len += polygonBlock[i].LengthUM;
                    smallSegments.Add(polygonBlock[i]);
                    continue;
                }

                if (smallSegments.Any() && prevSegment != null && len < minCurveLengthUM)
                {
                    var iLastRePlace = polygonBlock.IndexOf(prevSegment);
                    var intersectAsLine = prevSegment.HasIntersectAsLine(polygonBlock[i], out var iMid);
                    if (intersectAsLine && iMid != null)
                    {
                        var minPrev = Math.Min((prevSegment.EndPoint - iMid.Value).Length(),
                            (prevSegment.StartPoint - iMid.Value).Length());
                        var minCur = Math.Min((polygonBlock[i].EndPoint - iMid.Value).Length(),
                            (polygonBlock[i].StartPoint - iMid.Value).Length());
                        // A meeting point farther from both segments' nearest ends than the short
                        // run's total length is dropped, so the run is bridged rather than
                        // extended to a distant corner.
                        if (minPrev > len && minCur > len)
                        {
                            intersectAsLine = false;
                            iMid = null;
                        }
                    }

                    // если точки не пересекаются, заменить соединительным сегментом
                    if (!intersectAsLine || iMid == null)
                    {
                        var connectSegment = new Segment(prevSegment.EndPoint, polygonBlock[i].StartPoint);
                        polygonBlock.RemoveRange(iLastRePlace + 1, i - iLastRePlace - 1);
                        polygonBlock.Insert(iLastRePlace + 1, connectSegment);
                        // The loop increment then lands on the current long segment, which becomes
                        // the next prevSegment.
                        i = iLastRePlace + 1;
                    }
                    //если пересекаются
                    //первый вариант
                    //если отрезок который надо достроить меньше чем тот,
                    //на пересечение которого надо достраиваться
                    else if ((prevSegment.EndPoint - iMid.Value).Length() <
                             (prevSegment.StartPoint - iMid.Value).Length())
                    {
                        // Extends the previous segment to the meeting point and starts the current
                        // one there, turning the short run into a sharp corner.
                        var prevSeg = new Segment(prevSegment.StartPoint, iMid.Value);
                        var seg = new Segment(iMid.Value, polygonBlock[i].EndPoint);
                        polygonBlock[iLastRePlace] = prevSeg;
                        polygonBlock[i] = seg;
                        polygonBlock.RemoveRange(iLastRePlace + 1, i - iLastRePlace - 1);
                        i = iLastRePlace;
                    }
                    else
                    {
                        // Replaces the short run with one chord from its first start point to its
                        // last end point, keeping both long segments unchanged.
                        var connectSegment = new Segment(smallSegments.First().StartPoint, smallSegments.Last().EndPoint);
                        polygonBlock.RemoveRange(iLastRePlace + 1, i - iLastRePlace - 1);
                        polygonBlock.Insert(iLastRePlace + 1, connectSegment);
                        i = iLastRePlace + 1;
                    }

                    prevSegment = null;
                }
                else
                {
                    prevSegment = polygonBlock[i];
                }

                len = 0;
                smallSegments.Clear();
            }

            if (polygonBlock.Any())
            {
                leftOverPolygon.AddRange(polygonBlock);
            }

            return leftOverPolygon;
        }

        /// <summary>
        /// Empty Nodes gives an empty list; otherwise each node's area is unioned into the result
        /// and flattened after every step.
        /// </summary>
        public virtual List<List<MSClipperLib.IntPoint>> GetArea()
        {
            var result = new List<List<MSClipperLib.IntPoint>>();
            foreach (var node in Nodes)
            {
                var gg = node.Data.GetArea();
                result = PolygonHelper.Flatten(PolygonHelper.UnionPoly(result, gg, false));
            }

            return result;
        }
    }
}
