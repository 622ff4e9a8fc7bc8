/*
 * Holds the outermost plastic perimeter of one layer island as groups of outer and inner polygons,
 * each polygon a list of segments, and turns them into print moves. Prepare runs the inner groups
 * and then the outer groups through the polygon optimizer, trims each polygon and sets its height,
 * stores the result in _prepared and returns its print time. GenerateBlocksToCollection emits only
 * that stored list, so Prepare or SetPrepared must run first. TakeInset0ByArea moves polygons that
 * lie inside an area into a new instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
    public class Inset0Plastic : IInset0Plastic, IGenerateBlocks
    {
        private readonly SessionSet _sessionSet;
        private readonly ISEMPPPlastic _sempPlasticProperties;
        private readonly PolygonOptimizer _polygonOptimizerWrapper;
        private readonly bool _hasSTopOrBottomLayer;

        public long AbsoluteZUM { get; private set; } //В микронах
        public int LayerIndex { get; private set; }
        public List<List<List<Segment>>> Outers { get; }
        public List<List<List<Segment>>> Inners { get; }
        public Inset0Plastic(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            _sessionSet = sessionSet;
            _sempPlasticProperties = _sessionSet.Inset0Slot;
            LayerIndex = layerIndex;
            Outers = new List<List<List<Segment>>>();
            Inners = new List<List<List<Segment>>>();
            _polygonOptimizerWrapper = polygonOptimizerWrapper;
            AbsoluteZUM = absoluteZUM;
            // Bitwise OR of the two counts: with non-negative counts it is above zero when either
            // is nonzero, for example 0 | 2 = 2. It selects which first-layer extrusion rate is
            // used.
            _hasSTopOrBottomLayer =
                (sessionSet.Profile.InfillSTopLayerCount | sessionSet.Profile.InfillSBottomLayerCount) > 0;
        }


        /// <summary>
        /// Result of Prepare or SetPrepared; GenerateBlocksToCollection reads it and emits nothing
        /// while it has no polygons.
        /// </summary>
        private List<List<Segment>> _prepared;

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1,
            GenerationService generationData = null,
            CancellationToken token = default)
        {
            if (!_prepared.TrueAny()) return;

            double extrusionPerMm;
            int speed;
            // The first-layer choice here comes from the builder's current layer, while Prepare
            // uses LayerIndex for the same choice.
            if (collectionBuilder.CurrentLayer == 0)
            {
                speed = _sessionSet.Profile.FLSpeed;
                extrusionPerMm = _hasSTopOrBottomLayer
                    ? _sessionSet.Profile.Inset0ExtrusionFilamentPerMMFL
                    : _sessionSet.Profile.Inset0ExtrusionFilamentNoSolidPerMMFL;
            }
            else
            {
                extrusionPerMm = _sessionSet.Profile.Inset0ExtrusionFilamentPerMM;
                speed = _sessionSet.Profile.Inset0Speed;
            }

            // The int cast truncates the scaled speed, for example 25 * 0.5 = 12.5 becomes 12.
            speed = (int) (speed * timeCoefficient);

            collectionBuilder.AddMovePolygons(_sempPlasticProperties, _prepared, extrusionPerMm, speed);
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef,
            CancellationToken cancellationToken = default)
        {
            // Returns zero time and leaves _prepared as it was when there is nothing to print.
            if (!Outers.TrueAny() && !Inners.TrueAny()) return 0;

            int speed;
            int ewub;
            if (LayerIndex == 0)
            {
                speed = _sessionSet.Profile.FLSpeed;
                ewub = _sessionSet.Profile.Inset0EWUMFL;
            }
            else
            {
                speed = _sessionSet.Profile.Inset0Speed;
                ewub = _sessionSet.Profile.Inset0EWUM;
            }

            _prepared = new List<List<Segment>>();

            // Inner groups come first, and lastPointRef carries the end point of their path into
            // the outer pass so the outer perimeter starts near it. The nesting distance is 1.5
            // times the extrusion width, for example 400 becomes 600.
            List<List<Segment>> nowPrepared = _polygonOptimizerWrapper.OptimizeWithNesting(Inners.GetReverse(), ref lastPointRef,
                (int) (ewub * 1.5));
            if (nowPrepared.TrueAny()) _prepared.AddRange(nowPrepared);

            nowPrepared = _polygonOptimizerWrapper.OptimizeWithNesting(Outers.GetReverse(), ref lastPointRef,
                (int) (ewub * 1.5));
            if (nowPrepared.TrueAny()) _prepared.AddRange(nowPrepared);

            for (int i = 0; i < _prepared.Count; i++)
            {
                List<Segment> polygon = _prepared[i];
                // The polygon is passed by ref and may be replaced, so it is written back before
                // its Z is set.
                _polygonOptimizerWrapper.TrimPolygon(ref polygon, ewub, _sessionSet.Profile.TrimGapRatio);
                _prepared[i] = polygon;
                PolygonHelper.SetZ(polygon, AbsoluteZUM);
            }
            
            // The time uses the same first-layer or regular speed that was chosen above, without
            // the time coefficient.
            return collectionBuilder.GetTimeForSegments(_prepared, speed);
        }

        public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default)
        {
            // Looks for a seam-hiding start point only in the last inner group, then in the last
            // outer group. When both are empty it returns the caller's point unchanged.
            if (Inners.TrueAny())
                return _polygonOptimizerWrapper.GetClosestPoint(Inners.Last(), PolygonOptimizer.GetPointBySeamHiding,
                    lastPoint);

            if (Outers.TrueAny())
                return _polygonOptimizerWrapper.GetClosestPoint(Outers.Last(),
                    PolygonOptimizer.GetPointBySeamHiding, lastPoint);

            return lastPoint;
        }

        public void SetPrepared(List<List<Segment>> prepared)
        {
            _prepared = prepared;
        }

        public bool NeedOverrideFanSpeed()
        {
            return false;
        }

        public int GetFanSpeed()
        {
            return 0;
        }


        /// <summary>
        /// The new instance gets the same settings, height and layer but no prepared list. Matching
        /// polygons are removed from this instance, so the same polygon never ends up in both.
        /// </summary>
        public IInset0Plastic TakeInset0ByArea(List<List<IntPoint>> area)
        {
            Inset0Plastic inset = new Inset0Plastic(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
            if (Outers.TrueAny())
            {
                // Both loops walk backwards so that RemoveAt never shifts an index that is still
                // to be visited. A polygon belongs to the area when the start of its first segment
                // is inside it.
                for (int i = Outers.Count - 1; i >= 0; i--)
                {
                    var ownerInset = new List<List<Segment>>();
                    for (int pNum = Outers[i].Count - 1; pNum >= 0; pNum--)
                    {
                        if (!PolygonHelper.IsInside(Outers[i][pNum].First().StartPoint, area)) continue;
                        ownerInset.Add(Outers[i][pNum]);
                        Outers[i].RemoveAt(pNum);
                    }
                    // The reverses restore the original order. Example: Outers [[A,B],[C]] with A
                    // and C inside gives [[C],[A]], which becomes [[A],[C]], and this instance
                    // keeps [[B]].
                    ownerInset.Reverse();
                    if(ownerInset.TrueAny())
                        inset.Outers.Add(ownerInset);

                    // Groups left empty are dropped, so no empty groups remain in this instance.
                    if (Outers[i].Count == 0)
                        Outers.RemoveAt(i);
                }
                inset.Outers.Reverse();
            }
            
            if (Inners.TrueAny())
            {
                for (int i = Inners.Count - 1; i >= 0; i--)
                {
                    var ownerInset = new List<List<Segment>>();
                    for (int pNum = Inners[i].Count - 1; pNum >= 0; pNum--)
                    {
                        if (!PolygonHelper.IsInside(Inners[i][pNum].First().StartPoint, area)) continue;
                        ownerInset.Add(Inners[i][pNum]);
                        Inners[i].RemoveAt(pNum);
                    }
                    ownerInset.Reverse();
                    if(ownerInset.TrueAny())
                        inset.Inners.Add(ownerInset);
                
                    if (Inners[i].Count == 0)
                        Inners.RemoveAt(i);
                }

                inset.Inners.Reverse();
            }

            return inset;
        }
    }
}
