/*
 * Turns the brim loops held in BrimLoops into an ordered set of first-layer paths. Prepare
 * flattens the nested loops and lets the builder's optimizer order them starting near the caller's
 * position. It then trims each loop, pins it to the layer's absolute Z and caches the result.
 * GenerateBlocksToCollection later emits that cache through the brim slot with the brim extrusion
 * rate. Prepare must therefore run before GenerateBlocksToCollection, and changes to BrimLoops
 * after Prepare are not seen until Prepare runs again.
 */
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
    public sealed class ModelBrim : IModelBrim, IGenerateBlocks
    {
        /// <summary>
        /// Ordered and trimmed loops produced by Prepare; null until Prepare has run.
        /// </summary>
        private List<List<Segment>> _builtLoops;
        private List<List<List<Segment>>> _brimLoops;
        public List<List<List<Segment>>> BrimLoops { get => _brimLoops; set => _brimLoops = value; }

        private readonly SessionSet _session;
        private readonly ISEMPPPlastic _brimSlot;
        private readonly long _absoluteZUM;

        public ModelBrim(SessionSet sessionSet, long absoluteZUM)
        {
            _session = sessionSet;

            BrimLoops = new List<List<List<Segment>>>();
            _brimSlot = sessionSet.BrimSlot;
            _absoluteZUM = absoluteZUM;
        }

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1d, GenerationService generationData = null, CancellationToken token = default)
        {
            // The cast truncates: a coefficient of 0.5 with an FLSpeed of 45 gives 22, not 22.5.
            var speed = (int)(timeCoefficient * _session.Profile.FLSpeed);
            collectionBuilder.AddMovePolygons(_brimSlot, _builtLoops, _session.Profile.BrimExtrusionFilamentPerMM, speed);
        }

        public double Prepare(
            IPPBlocksCollectionBuilder collectionBuilder,
            ref IntPoint lastPointRef,
            CancellationToken cancellationToken = default)
        {
            var merged = PolygonHelper.Flatten(BrimLoops);

            // lastPointRef is passed through by reference, so any position the optimizer sets
            // reaches the caller. 1.5 times BrimEWUM is given as the optimizer's distance
            // argument.
            _builtLoops = collectionBuilder.PolygonOptimizer.Optimize(merged, PolygonOptimizer.GetPointByClosestPoint,
                ref lastPointRef, (int)(_session.Profile.BrimEWUM * 1.5));

            for (int i = 0; i < _builtLoops.Count; i++)
            {
                var list = _builtLoops[i];

                // TrimPolygon takes the list by ref and may replace it, so the result is written
                // back into _builtLoops.
                collectionBuilder.PolygonOptimizer.TrimPolygon(ref list, _session.Profile.BrimEWUM, _session.Profile.TrimGapRatio);
                PolygonHelper.SetZ(list, _absoluteZUM);
                _builtLoops[i] = list;
            }

            // The time uses the unscaled FLSpeed; timeCoefficient only affects the speed emitted
            // later.
            return collectionBuilder.GetTimeForSegments(_builtLoops, _session.Profile.FLSpeed);
        }

        public bool NeedOverrideFanSpeed() => false;
        public int GetFanSpeed() => 0;

        public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default)
        {
            // Prepare orders the loops by closest point, so the start is the closest point of any
            // loop. With no loops the current position is returned unchanged.
            if (!BrimLoops.TrueAny())
                return lastPoint;

            return new PolygonOptimizer().GetClosestPoint(PolygonHelper.Flatten(BrimLoops),
                PolygonOptimizer.GetPointByClosestPoint, lastPoint);
        }
    }
}
