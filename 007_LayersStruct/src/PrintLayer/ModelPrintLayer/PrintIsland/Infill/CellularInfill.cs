/*
 * Holds the cellular plastic infill segment chains for one layer and turns them into print moves
 * in two steps. Prepare reorders the chains starting near the previous tool position, joins them
 * into snakes, stamps them with the layer height and returns their print time.
 * GenerateBlocksToCollection then adds those prepared chains to the block builder. SetPrepared can
 * supply the prepared list instead of Prepare. TakeCellularInfillByArea and CloneWithAbsoluteZUM
 * move or copy the raw chains into new instances for other regions or heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.Services;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using PolygonOptimizerWrapper = Aura.Engine.Util.PolygonOptimizer.PolygonOptimizer;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public class CellularInfill : ICellularInfill, IGenerateBlocks
    {
        private readonly SessionSet _sessionSet;
        private readonly PolygonOptimizerWrapper _polygonOptimizerWrapper;

        /// <summary>
        /// Raw segment chains as collected; TakeCellularInfillByArea moves chains out of this list
        /// into another instance.
        /// </summary>
        private readonly List<List<Segment>> _segmentPolygons;
        /// <summary>
        /// Ordered, Z-stamped chains stored by Prepare or SetPrepared; GenerateBlocksToCollection
        /// emits only these, so it adds nothing until one of them has stored a non-empty list.
        /// </summary>
        private List<List<Segment>> _preparedPolygons;
        private readonly ISEMPPPlastic _slot;


        public long AbsoluteZUM { get; private set; }
        public int LayerIndex { get; private set; }

        public List<List<Segment>> SegmentPolygons => _segmentPolygons;

        public CellularInfill(SessionSet sessionSet, PolygonOptimizerWrapper polygonOptimizerWrapper,
            long absoluteZUM, int layerIndex)
        {
            _sessionSet = sessionSet;
            AbsoluteZUM = absoluteZUM;
            _polygonOptimizerWrapper = polygonOptimizerWrapper;
            LayerIndex = layerIndex;
            _segmentPolygons = new List<List<Segment>>();
            _slot = _sessionSet.InfillPlasticCellularSlot;
        }

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1, GenerationService generationData = null,
            CancellationToken token = new CancellationToken())
        {
            if (!_preparedPolygons.TrueAny()) return;

            double filamentPerMM;
            int speed;
            // Here the rates follow the builder's current layer, while Prepare picks its speed
            // from LayerIndex; on layer 0 the first-layer filament rate and FLSpeed are used.
            if (collectionBuilder.CurrentLayer != 0)
            {
                filamentPerMM = _sessionSet.Profile.InfillPCellularExtrusionFilamentPerMM;
                speed = _sessionSet.Profile.InfillPCellularSpeed;
            }
            else
            {
                filamentPerMM = _sessionSet.Profile.InfillPCellularExtrusionFilamentPerMMFL;
                speed = _sessionSet.Profile.FLSpeed;
            }

            // Scales the speed and rounds to a whole number, e.g. speed 40 with coefficient 0.75
            // gives 30.
            speed = Convert.ToInt32(speed*timeCoefficient);
            collectionBuilder.AddMovePolygons(Slot, _preparedPolygons, filamentPerMM, speed);
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef,
            CancellationToken cancellationToken = new CancellationToken())
        {
            if (!SegmentPolygons.TrueAny()) return 0;

            var speed = LayerIndex != 0
                ? _sessionSet.Profile.InfillPCellularSpeed
                : _sessionSet.Profile.FLSpeed;
            // The extrusion width is the join distance for snakes, and times 1.5 (truncated) it is
            // the optimizer's distance, e.g. 400 gives 600.
            var performUniformityDistance = _sessionSet.Profile.InfillPCellularEWUM;

            var sortedSnakes =
                _polygonOptimizerWrapper.Optimize(SegmentPolygons, PolygonOptimizerWrapper.GetPointByClosestPoint,
                    ref lastPointRef, (int) (performUniformityDistance*1.5));
            _preparedPolygons = _polygonOptimizerWrapper.TryGetSnakes(sortedSnakes, performUniformityDistance);
            // Every prepared chain gets this layer's AbsoluteZUM before time is measured and
            // blocks are built.
            _preparedPolygons.ForEach(SetZ);

            // Time is measured at the unscaled speed; timeCoefficient is applied only later in
            // GenerateBlocksToCollection.
            return collectionBuilder.GetTimeForSegments(_preparedPolygons, speed);
        }

        public IntPoint GetClosestStartPoint(IntPoint lastPoint,
            CancellationToken token = default(CancellationToken))
        {
            return _polygonOptimizerWrapper.GetClosestPoint(SegmentPolygons, PolygonOptimizerWrapper.GetPointByClosestPoint, lastPoint);
        }

        public void SetPrepared(List<List<Segment>> preparedPolygons)
        {
            _preparedPolygons = preparedPolygons;
        }

        public ISEMPPPlastic Slot => _slot;

        /// <summary>
        /// Copy for a new height: the main constructor creates an empty list, which is then
        /// replaced by a Clone of the source chains when there are any; prepared chains are not
        /// carried over.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public CellularInfill(CellularInfill other, long absoluteZUM, int layerIndex)
            : this(other._sessionSet, other._polygonOptimizerWrapper, absoluteZUM, layerIndex)
        {
            if (other.SegmentPolygons.TrueAny())
            {
                _segmentPolygons = other.SegmentPolygons.Clone();
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public ICellularInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            return new CellularInfill(this, absoluteZUM, layerIndex);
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
        /// Splits this infill by region: each chain whose first segment's midpoint lies inside area
        /// is moved, as the same list object, to a new infill at the same height and removed here.
        /// Only the first segment decides, so the rest of a chain may extend outside area.
        /// </summary>
        public ICellularInfill TakeCellularInfillByArea(List<List<IntPoint>> area)
        {
            var newInfill = new CellularInfill(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
            if (SegmentPolygons.TrueAny())
            {
                // Walking backwards keeps RemoveAt from shifting chains not yet tested; the new
                // infill receives the moved chains in reverse order.
                for (int i = SegmentPolygons.Count - 1; i >= 0; i--)
                {
                    var point = SegmentPolygons[i].First();
                    if (!(((point.StartPoint + point.EndPoint) / 2L).IsInside(area))) continue;
                    newInfill.SegmentPolygons.Add(SegmentPolygons[i]);
                    SegmentPolygons.RemoveAt(i);
                }
            }

            return newInfill;
        }

        private void SetZ(List<Segment> p) => p.SetZ(AbsoluteZUM);
    }
}
