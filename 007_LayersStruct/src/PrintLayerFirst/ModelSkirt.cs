/*
 * Turns the skirt loops held in SkirtLoops into ordered first-layer paths at the layer's absolute
 * Z. Prepare flattens the nested loops and orders them with the builder's optimizer, starting from
 * a copy of the builder's last point. It trims each loop, caches the result and returns its print
 * time at FLSpeed. GenerateBlocksToCollection emits that cache through the skirt slot with the
 * skirt extrusion rate. Prepare must run first, since the cache is null until then, and later
 * edits to SkirtLoops are ignored until Prepare runs again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayerFirst
{
    public sealed class ModelSkirt : IModelSkirt, IGenerateBlocks
    {
        /// <summary>
        /// Cached output of Prepare; null before Prepare has run.
        /// </summary>
        private List<List<Segment>> _builtLoops;
        private List<List<List<Segment>>> _skirtLoops;
        public List<List<List<Segment>>> SkirtLoops { get => _skirtLoops; set => _skirtLoops = value; }

        private readonly SessionSet _session;
        private readonly ISEMPPPlastic _skirtSlot;
        private readonly long _absoluteZUM;

        public ModelSkirt(SessionSet sessionSet, long absoluteZUM)
        {
            _session = sessionSet;

            SkirtLoops = new List<List<List<Segment>>>();
            _skirtSlot = sessionSet.SkirtSlot;
            _absoluteZUM = absoluteZUM;
        }

        public void GenerateBlocksToCollection(
            ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1d,
            GenerationService generationData = null,
            CancellationToken token = default)
        {
            // Convert.ToInt32 rounds to the nearest integer with ties to even: 0.5 × 45 = 22.5
            // gives 22, while 0.5 × 47 = 23.5 gives 24.
            var speed = Convert.ToInt32(timeCoefficient * _session.Profile.FLSpeed);
            collectionBuilder.AddMovePolygons(_skirtSlot, _builtLoops, _session.Profile.SkirtExtrusionFilamentPerMM, speed);
        }

        public double Prepare(
            IPPBlocksCollectionBuilder collectionBuilder,
            ref IntPoint lastPointRef,
            CancellationToken cancellationToken = default)
        {
            // Ordering starts from a copy of the builder's last point rather than from
            // lastPointRef. The optimizer's changes therefore stay local, and the caller's
            // position is left as it was.
            var lastPointTest = new IntPoint(collectionBuilder.LastPoint);
            var merged = PolygonHelper.Flatten(SkirtLoops);

            // 1.5 times SkirtEWUM is given as the optimizer's distance argument.
            _builtLoops = collectionBuilder.PolygonOptimizer.Optimize(merged, PolygonOptimizer.GetPointByClosestPoint,
                ref lastPointTest, (int)(_session.Profile.SkirtEWUM * 1.5));

            for (int i = 0; i < _builtLoops.Count; i++)
            {
                var list = _builtLoops[i];

                // TrimPolygon may replace the list through ref, hence the write-back into
                // _builtLoops.
                collectionBuilder.PolygonOptimizer.TrimPolygon(ref list, _session.Profile.SkirtEWUM, _session.Profile.TrimGapRatio);
                PolygonHelper.SetZ(list, _absoluteZUM);
                _builtLoops[i] = list;
            }

            // The time uses the unscaled FLSpeed; timeCoefficient only changes the speed emitted
            // later.
            return collectionBuilder.GetTimeForSegments(_builtLoops, _session.Profile.FLSpeed);
        }

        public bool NeedOverrideFanSpeed() => false;
        public int GetFanSpeed() => 0;

        public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default)
        {
            // Prepare orders the loops by closest point, so the start is the closest point of any
            // loop. With no loops the current position is returned unchanged.
            if (!SkirtLoops.TrueAny())
                return lastPoint;

            return new PolygonOptimizer().GetClosestPoint(PolygonHelper.Flatten(SkirtLoops),
                PolygonOptimizer.GetPointByClosestPoint, lastPoint);
        }
    }
}
