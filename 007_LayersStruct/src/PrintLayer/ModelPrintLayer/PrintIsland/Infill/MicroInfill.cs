/*
 * Holds the small infill polygons of one island at a fixed height and turns them into print moves
 * with the first inset's slot and profile settings. Prepare orders the polygons from the current
 * nozzle position through the optimizer, joins them into snakes, stamps the layer Z and returns a
 * time estimate. GenerateBlocksToCollection then emits those prepared polygons, so it must follow
 * Prepare or SetPrepared or it emits nothing. TakeMicroInfillByArea moves the polygons lying in a
 * given area into a new instance. The copy constructor duplicates the contents at a new height for
 * another layer.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using System.Linq;
using Aura.Engine.Util;
using LayersStruct.PPBlocksCollection;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public class MicroInfill : IMicroInfill, IGenerateBlocks
    {
        #region Fields

        SessionSet _sessionSet;
        private readonly PolygonOptimizer _polygonOptimizer;
        /// <summary>
        /// Output of Prepare or SetPrepared; it stays null until one of them runs and is not
        /// carried over by the copy constructor.
        /// </summary>
        private List<List<Segment>> _preparedPolygons;
        private readonly List<List<Segment>> _segmentPolygons;
        private readonly List<List<List<IntPoint>>> _areaOccupied;
        private readonly ISEMPPPlastic _slotP;
        private long _absoluteZUM;
        private int _layerIndex;
        #endregion Fields

        #region Properties

        public List<List<Segment>> SegmentPolygons => _segmentPolygons;
        public List<List<List<IntPoint>>> AreaOccupied => _areaOccupied;
        public ISEMPPPlastic SlotP => _slotP;

        [ExcludeFromCodeCoverage]
        public long AbsoluteZUM
        {
            get { return _absoluteZUM; }
            private set { _absoluteZUM = value; }
        }

        public int LayerIndex
        {
            get { return _layerIndex; }
            private set { _layerIndex = value; }
        }

        #endregion Properties

        #region Constructor

        public MicroInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            _sessionSet = sessionSet;
            _polygonOptimizer = polygonOptimizerWrapper;
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
            _slotP = _sessionSet.Inset0Slot;
            _segmentPolygons = new List<List<Segment>>();
            _areaOccupied = new List<List<List<IntPoint>>>();
        }

        [ExcludeFromCodeCoverage]
        public MicroInfill(MicroInfill other, long absoluteZUM, int layerIndex) : this(other._sessionSet, other._polygonOptimizer, absoluteZUM, layerIndex)
        {
            if (other.SegmentPolygons.TrueAny())
                _segmentPolygons = other.SegmentPolygons.Clone();

            if (other.AreaOccupied.TrueAny())
                _areaOccupied = other.AreaOccupied.Clone();
        }

        [ExcludeFromCodeCoverage]
        public IMicroInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
        {
            return new MicroInfill(this, absoluteZUM, layerIndex);
        }

        #endregion Constructor

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1, GenerationService generationData = null, CancellationToken token = default(CancellationToken))
        {
            // There is nothing to emit until Prepare or SetPrepared has stored polygons.
            if (!_preparedPolygons.TrueAny())
                return;

            double filamentMM;
            int speed;
            // Layer 0 takes the first-layer filament rate and speed; this check reads the
            // builder's current layer, whereas Prepare reads LayerIndex.
            if (collectionBuilder.CurrentLayer != 0)
            {
                filamentMM = _sessionSet.Profile.Inset0ExtrusionFilamentPerMM;
                speed = _sessionSet.Profile.Inset0Speed;
            }
            else
            {
                filamentMM = _sessionSet.Profile.Inset0ExtrusionFilamentPerMMFL;
                speed = _sessionSet.Profile.FLSpeed;
            }

            // Scales the speed by the time coefficient and truncates it, e.g. speed 45 with
            // coefficient 0.5 gives 22.
            speed = (int)(speed * timeCoefficient);
            collectionBuilder.AddMovePolygons(_slotP, _preparedPolygons, filamentMM, speed);
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!SegmentPolygons.TrueAny())
                return 0;

            int speed;
            long ewum;
            if (LayerIndex != 0)
            {
                speed = _sessionSet.Profile.Inset0Speed;
                ewum = _sessionSet.Profile.Inset0EWUM;
            }
            else
            {
                speed = _sessionSet.Profile.FLSpeed;
                ewum = _sessionSet.Profile.Inset0EWUMFL;
            }

            // The join distance is one and a half extrusion widths, e.g. ewum 400 gives 600;
            // lastPointRef is passed by reference, so any update the optimizer makes reaches the
            // caller.
            List<List<Segment>> optimize = _polygonOptimizer.Optimize(SegmentPolygons, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int)(ewum * 1.5));
            _preparedPolygons = _polygonOptimizer.TryGetSnakes(optimize, ewum);
            // Every prepared polygon is stamped with this layer's absolute Z before the time is
            // estimated.
            _preparedPolygons.ForEach(p => PolygonHelper.SetZ(p, AbsoluteZUM));
            // Time is estimated at the unscaled speed, because the time coefficient is applied
            // only when blocks are generated.
            return collectionBuilder.GetTimeForSegments(_preparedPolygons, speed);
        }

        public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default(CancellationToken))
        {
            // Reads the unprepared polygons, so it can be called before Prepare.
            return _polygonOptimizer.GetClosestPoint(SegmentPolygons, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
        }

        /// <summary>
        /// Replaces the prepared polygons directly, skipping the optimization and Z stamping that
        /// Prepare does.
        /// </summary>
        public void SetPrepared(List<List<Segment>> prepared)
        {
            _preparedPolygons = prepared;
        }

        public bool NeedOverrideFanSpeed()
        {
            return false;
        }

        public int GetFanSpeed()
        {
            return 0;
        }

        public IMicroInfill TakeMicroInfillByArea(List<List<IntPoint>> area)
        {
            // The new instance shares the session and optimizer and keeps this one's height and
            // layer index; its occupied-area list starts empty.
            var newInfill = new MicroInfill(_sessionSet, _polygonOptimizer, AbsoluteZUM, LayerIndex);
            if (SegmentPolygons.TrueAny())
            {
                // Walks backward so that RemoveAt does not shift indices still to be visited; the
                // moved polygons therefore end up in reverse order in the new instance.
                for (var i = SegmentPolygons.Count - 1; i >= 0; i--)
                {
                    Segment segment = SegmentPolygons[i].First();
                    // A polygon is assigned by the midpoint of its first segment only, e.g. a
                    // segment from (0,0) to (10,4) is tested at (5,2).
                    if (PolygonHelper.IsInside((segment.StartPoint + segment.EndPoint) / 2, area))
                    {
                        newInfill.SegmentPolygons.Add(SegmentPolygons[i]);
                        SegmentPolygons.RemoveAt(i);
                    }
                }
            }

            return newInfill;
        }
    }
}
