/*
 * Holds the plastic-only inset paths of one island as Outers and Inners and turns them into
 * extrusion moves. Each list holds groups, and each group holds segment paths. Prepare has to run
 * before GenerateBlocksToCollection, unless SetPrepared supplies the paths. It orders Inners first
 * and then Outers through the optimizer, carrying lastPointRef from one call to the next. It also
 * trims each path, stamps it with AbsoluteZUM and returns the estimated print time.
 * TakeInsetXPByArea moves the paths that start inside an area into a new instance, and the copy
 * constructor deep-clones the groups for another height.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using Aura.Engine.Util.Services;
using Aura.Engine.Util;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
    public sealed class InsetXPlastic : IInsetXPlastic, IGenerateBlocks
    {
        /// <summary>
        /// Taken from the session's InsetPlasticSlot; every move this class emits goes through this
        /// slot.
        /// </summary>
        private readonly ISEMPPPlastic _slotP;
        private readonly SessionSet _sessionSet;
        private readonly PolygonOptimizer _polygonOptimizer;
        /// <summary>
        /// Stays null until Prepare or SetPrepared fills it. A clone does not copy it, so a clone
        /// must be prepared again.
        /// </summary>
        private List<List<Segment>> _preparedPolygon;

        /// <summary>
        /// Groups are passed to the optimizer in reverse list order, and GetClosestStartPoint looks
        /// at the last group for the same reason.
        /// </summary>
        public List<List<List<Segment>>> Outers { get; }
        public List<List<List<Segment>>> Inners { get; }
        public long AbsoluteZUM { get; private set; }
        public int LayerIndex { get; private set; }

        public InsetXPlastic(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            _sessionSet = sessionSet;
            Outers = new List<List<List<Segment>>>();
            _polygonOptimizer = polygonOptimizerWrapper;
            AbsoluteZUM = absoluteZUM;
            _slotP = _sessionSet.InsetPlasticSlot;
            Inners = new List<List<List<Segment>>>();
            LayerIndex = layerIndex;
        }

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1, GenerationService generationData = null, System.Threading.CancellationToken token = new CancellationToken())
        {
            if (!_preparedPolygon.TrueAny()) return;

            double filamentPerMM;
            int speed;
            // The first-layer choice here reads the builder's CurrentLayer, while Prepare checks
            // LayerIndex.
            if (collectionBuilder.CurrentLayer == 0)
            {
                // For non-negative counts, the bitwise OR is above zero when either the top or the
                // bottom solid count is (for example 0 | 3 = 3), and then the solid FL rate is
                // used. If both counts are 0, the no-solid FL rate is used.
                filamentPerMM = ((_sessionSet.Profile.InfillSTopLayerCount | _sessionSet.Profile.InfillSBottomLayerCount) > 0 ? _sessionSet.Profile.InsetXPExtrusionFilamentPerMMFL : _sessionSet.Profile.InsetXPExtrusionFilamentNoSolidPerMMFL);
                speed = _sessionSet.Profile.FLSpeed;
            }
            else
            {
                filamentPerMM = _sessionSet.Profile.InsetXPExtrusionFilamentPerMM;
                speed = _sessionSet.Profile.InsetXPSpeed;
            }

            // Scales the speed and truncates it: 3000 × 0.5 gives 1500, and 1001 × 0.5 gives 500.
            speed = (int)(speed * timeCoefficient);

            collectionBuilder.AddMovePolygons(_slotP, _preparedPolygon, filamentPerMM, speed);
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef, CancellationToken cancellationToken = new CancellationToken())
        {
            // Returns 0 without preparing anything only when both Outers and Inners are empty.
            if (!Outers.TrueAny())
                if (!Inners.TrueAny())
                    return 0;

            int speed;
            List<int> ewumList;
            // The list holds a single width, which is used both for nesting optimization and for
            // trimming.
            if (LayerIndex == 0)
            {
                speed = _sessionSet.Profile.FLSpeed;
                ewumList = new List<int> { _sessionSet.Profile.InsetXPEWUMFL };
            }
            else
            {
                speed = _sessionSet.Profile.InsetXPSpeed;
                ewumList = new List<int> { _sessionSet.Profile.InsetXPEWUM };
            }

            // Inners are optimized first. Since lastPointRef is passed by ref, the Outers ordering
            // starts from wherever the inner paths ended.
            _preparedPolygon = new List<List<Segment>>();
            List<List<Segment>> tempPath = _polygonOptimizer.OptimizeWithNesting(Inners.GetReverse(), ref lastPointRef, ewumList);
            if (tempPath.TrueAny()) _preparedPolygon.AddRange(tempPath);
            tempPath = _polygonOptimizer.OptimizeWithNesting(Outers.GetReverse(), ref lastPointRef,  ewumList);
            if (tempPath.TrueAny()) _preparedPolygon.AddRange(tempPath);

            // Each path is trimmed by TrimGapRatio and given the layer Z. The result is written
            // back because TrimPolygon takes the path by ref and may replace it.
            for (int i = 0; i < _preparedPolygon.Count; i++)
            {
                List<Segment> polygon = _preparedPolygon[i];
                _polygonOptimizer.TrimPolygon(ref polygon, ewumList, _sessionSet.Profile.TrimGapRatio);
                PolygonHelper.SetZ(polygon, AbsoluteZUM);
                _preparedPolygon[i] = polygon;
            }

            // The time is estimated at the unscaled speed, because timeCoefficient is only applied
            // in GenerateBlocksToCollection.
            return collectionBuilder.GetTimeForSegments(_preparedPolygon, speed);
        }

        public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = new CancellationToken())
        {
            // This follows Prepare's order. Inners are reversed before optimizing, so their last
            // group is printed first. When both lists are empty, the input point is returned
            // unchanged.
            if (Inners.TrueAny())
                return _polygonOptimizer.GetClosestPoint(Inners.Last(), PolygonOptimizer.GetPointBySeamHiding, lastPoint);

            if (Outers.TrueAny())
                return _polygonOptimizer.GetClosestPoint(Outers.Last(), PolygonOptimizer.GetPointBySeamHiding, lastPoint);

            return lastPoint;
        }

        /// <summary>
        /// Skips Prepare entirely, so the caller must supply paths that are already trimmed and at
        /// the right Z.
        /// </summary>
        public void SetPrepared(List<List<Segment>> prepared)
        {
            _preparedPolygon = prepared;
        }

        public IInsetXPlastic CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            return new InsetXPlastic(this, absoluteZUM, layerIndex);
        }

        /// <summary>
        /// Deep-clones each group at a new height. Lists that are empty in the source keep the
        /// fresh empty lists created by the chained constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InsetXPlastic(InsetXPlastic insetXPlastic, long absoluteZUM, int layerIndex) :
        this(insetXPlastic._sessionSet, insetXPlastic._polygonOptimizer, absoluteZUM, layerIndex)
        {
            if (insetXPlastic.Outers.TrueAny())
                Outers = new List<List<List<Segment>>>(insetXPlastic.Outers.Select(p => PolygonHelper.Clone(p)));

            if (insetXPlastic.Inners.TrueAny())
                Inners = new List<List<List<Segment>>>(insetXPlastic.Inners.Select(p => PolygonHelper.Clone(p)));
        }

        /// <summary>
        /// This inset never asks for a fan speed override, so the 0 returned by GetFanSpeed is not
        /// meant to be used.
        /// </summary>
        public bool NeedOverrideFanSpeed()
        {
            return false;
        }

        public int GetFanSpeed()
        {
            return 0;
        }

        /// <summary>
        /// Both loops walk backward so that RemoveAt never shifts indices that are still to be
        /// visited. A path is taken when the start point of its first segment lies inside the area,
        /// and groups left empty are removed from this instance. Since groups are collected last to
        /// first, the final Reverse restores their order: a match in groups A and B gives [B', A'],
        /// which becomes [A', B'].
        /// </summary>
        public IInsetXPlastic TakeInsetXPByArea(List<List<IntPoint>> area)
        {
            var newInsetXP = new InsetXPlastic(_sessionSet, _polygonOptimizer, AbsoluteZUM, LayerIndex);
            if (Outers.TrueAny())
                for (int layerIndex = Outers.Count - 1; layerIndex >= 0; layerIndex--)
                {
                    var newLayerPath = new List<List<Segment>>();
                    for (int holeIndex = Outers[layerIndex].Count - 1; holeIndex >= 0; holeIndex--)
                        if (PolygonHelper.IsInside(Outers[layerIndex][holeIndex].First().StartPoint, area))
                        {
                            newLayerPath.Add(Outers[layerIndex][holeIndex]);
                            Outers[layerIndex].RemoveAt(holeIndex);
                        }

                    // The paths were collected in reverse, so this restores their original order
                    // within the group.
                    newLayerPath.Reverse();
                    if (newLayerPath.TrueAny())
                        newInsetXP.Outers.Add(newLayerPath);
                    if (Outers[layerIndex].Count == 0)
                        Outers.RemoveAt(layerIndex);
                }

            newInsetXP.Outers.Reverse();

            if (Inners.TrueAny())
                for (int layerIndex = Inners.Count - 1; layerIndex >= 0; layerIndex--)
                {
                    var newLayerPath = new List<List<Segment>>();
                    for (int holeIndex = Inners[layerIndex].Count - 1; holeIndex >= 0; holeIndex--)
                        if (PolygonHelper.IsInside(Inners[layerIndex][holeIndex].First().StartPoint, area))
                        {
                            newLayerPath.Add(Inners[layerIndex][holeIndex]);
                            Inners[layerIndex].RemoveAt(holeIndex);
                        }

                    newLayerPath.Reverse();
                    if (newLayerPath.TrueAny())
                        newInsetXP.Inners.Add(newLayerPath);
                    if (Inners[layerIndex].Count == 0)
                        Inners.RemoveAt(layerIndex);
                }

            newInsetXP.Inners.Reverse();

            return newInsetXP;
        }
    }
}
