/*
 * Holds the regular solid infill paths of one layer and turns them into print blocks. Callers fill
 * SegmentPolygons, copy them to another layer with CloneWithAbsoluteZUM or split part off with
 * TakeSolidInfillByArea. Prepare then orders the chains from the last nozzle position, joins them
 * into snakes, stamps the layer height and returns the estimated time. GenerateBlocksToCollection
 * emits whatever Prepare or SetPrepared left in the prepared list. The first layer uses its own
 * speed, flow and line width.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public class SolidInfill : ISolidInfill, IGenerateBlocks
    {
        private readonly SessionSet _sessionSet;
        private readonly PolygonOptimizer _polygonOptimizerWrapper;
        /// <summary>
        /// Set by Prepare or SetPrepared and read only by GenerateBlocksToCollection; the copy
        /// constructor does not carry it over.
        /// </summary>
        private List<List<Segment>> _preparedSegmentedPolygons;
        public List<List<Segment>> SegmentPolygons { get; }

        public ISEMPPPlastic SlotP { get; }

        [ExcludeFromCodeCoverage]
        public long AbsoluteZUM { get; private set; }

        public int LayerIndex { get; private set; }

        [ExcludeFromCodeCoverage]
        public SolidInfill(SessionSet sessionSet, PolygonOptimizer wrapper, long absoluteZUM, int layerIndex)
        {
            _sessionSet = sessionSet;
            _polygonOptimizerWrapper = wrapper;
            LayerIndex = layerIndex;
            AbsoluteZUM = absoluteZUM;

            SegmentPolygons = new List<List<Segment>>();
            SlotP = _sessionSet.InfillSolidSlot;
        }

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1, GenerationService generationData = null, CancellationToken token = default)
        {
            if (!_preparedSegmentedPolygons.TrueAny())
            {
                return;
            }

            double filament;
            int feedrate;

            // The first-layer choice here follows the builder's current layer, whereas Prepare
            // decides by LayerIndex.
            if (collectionBuilder.CurrentLayer == 0)
            {
                feedrate = _sessionSet.Profile.FLSpeed;
                filament = _sessionSet.Profile.InfillPSolidExtrusionFilamentPerMMFL;
            }
            else
            {
                feedrate = _sessionSet.Profile.InfillPSolidSpeed;
                filament = _sessionSet.Profile.InfillPSolidExtrusionFilamentPerMM;
            }

            // Truncated to int after scaling, e.g. 50 × 0.9 = 45; Prepare's time estimate uses the
            // unscaled speed.
            feedrate = (int) (feedrate * timeCoefficient);

            collectionBuilder.AddMovePolygons(SlotP, _preparedSegmentedPolygons, filament, feedrate);
        }

        /// <summary>
        /// Returns 0 and leaves the prepared list unchanged when there are no chains. Otherwise it
        /// picks the first-layer or regular speed and line width by LayerIndex, then orders and
        /// snakes the chains. It sets Z on each snake and returns their print time.
        /// </summary>
        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef, CancellationToken cancellationToken = default)
        {
            if (!SegmentPolygons.TrueAny())
            {
                return 0;
            }

            int feedrate;
            long lineWidth;
            if (LayerIndex == 0)
            {
                feedrate = _sessionSet.Profile.FLSpeed;
                lineWidth = _sessionSet.Profile.InfillPSolidEWUMFL;
            }
            else
            {
                feedrate = _sessionSet.Profile.InfillPSolidSpeed;
                lineWidth = _sessionSet.Profile.InfillPSolidEWUM;
            }

            // Orders the chains by closest point starting from lastPointRef, which is passed by
            // reference. The distance argument is twice the truncated line width, e.g. 450 gives
            // 900.
            List<List<Segment>> segmentPolygonsClosestPoly = _polygonOptimizerWrapper.Optimize(SegmentPolygons, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int) (lineWidth) * 2);
            // Snaking runs on the ordered chains, so the optimizer's ordering carries into the
            // joined paths.
            _preparedSegmentedPolygons = _polygonOptimizerWrapper.TryGetSnakes(segmentPolygonsClosestPoly, lineWidth);
            _preparedSegmentedPolygons.ForEach(p => PolygonHelper.SetZ(p, AbsoluteZUM));

            return collectionBuilder.GetTimeForSegments(_preparedSegmentedPolygons, feedrate);
        }

        public MSClipperLib.IntPoint GetClosestStartPoint(MSClipperLib.IntPoint lastPoint, CancellationToken token = default)
        {
            // Searches the raw chains, so it does not depend on Prepare having run.
            return _polygonOptimizerWrapper.GetClosestPoint(SegmentPolygons, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
        }

        /// <summary>
        /// Stores the given list as the prepared paths without Prepare's Z stamping or time
        /// estimate.
        /// </summary>
        public void SetPrepared(List<List<Segment>> prepared)
        {
            _preparedSegmentedPolygons = prepared;
        }

        /// <summary>
        /// The chained constructor sets the slot and an empty list, which is replaced by a Clone of
        /// other's chains when it has any. Prepared paths are not copied, so the copy needs its own
        /// Prepare.
        /// </summary>
        public SolidInfill(SolidInfill other, long absoluteZUM, int layerIndex)
            : this(other._sessionSet, other._polygonOptimizerWrapper, absoluteZUM, layerIndex)
        {
            if (other.SegmentPolygons.TrueAny())
            {
                SegmentPolygons = other.SegmentPolygons.Clone();
            }
        }

        [ExcludeFromCodeCoverage]
        public ISolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            return new SolidInfill(this, absoluteZUM, layerIndex);
        }

        /// <summary>
        /// Regular solid infill never requests a fan override, and GetFanSpeed returns 0 to match.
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
        /// Moves, not copies, each chain whose first segment's midpoint lies inside area into a new
        /// instance with the same session, optimizer, height and layer.
        /// </summary>
        public ISolidInfill TakeSolidInfillByArea(List<List<IntPoint>> area)
        {
            var result = new SolidInfill(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
            if (SegmentPolygons.TrueAny())
            {
                // Walks backwards so RemoveAt does not shift chains not yet visited; moved chains
                // land in the result in reverse order.
                for (int i = SegmentPolygons.Count - 1; i >= 0; i--)
                {
                    // First throws on an empty chain, so every chain must hold at least one
                    // segment.
                    var firstSegment = SegmentPolygons[i].First();
                    // For example, a first segment from (2,0) to (8,6) is tested at its midpoint
                    // (5,3).
                    if (PolygonHelper.IsInside((firstSegment.StartPoint + firstSegment.EndPoint) / 2, area))
                    {
                        result.SegmentPolygons.Add(SegmentPolygons[i]);
                        SegmentPolygons.RemoveAt(i);
                    }
                }
            }

            return result;
        }
    }
}
