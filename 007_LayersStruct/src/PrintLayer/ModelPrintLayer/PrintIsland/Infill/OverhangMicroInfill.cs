/*
 * Prints the infill polygons of an overhang region of one layer with the first inset's slot, using
 * the profile's overhang speed, extrusion multiplier and fan setting, plus an optional temperature
 * shift. Prepare orders the polygons from the current nozzle position, joins them into snakes,
 * stamps the layer Z and returns a time estimate. GenerateBlocksToCollection then emits them,
 * surrounded by two temperature changes when a shift is set. TakeOverhangMicroInfillByArea moves
 * the polygons lying in a given area into a new instance. Unlike the plain micro infill, no
 * setting here depends on whether this is the first layer.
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
    public class OverhangMicroInfill : IOverhangMicroInfill, IGenerateBlocks
    {
        #region Fields

        private readonly SessionSet _sessionSet;
        private readonly PolygonOptimizer _polygonOptimizer;
        /// <summary>
        /// Filled only by Prepare; GenerateBlocksToCollection does nothing while this is null or
        /// empty.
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

        public OverhangMicroInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            _sessionSet = sessionSet;
            _polygonOptimizer = polygonOptimizerWrapper;
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
            _slotP = _sessionSet.Inset0Slot;
            _segmentPolygons = new List<List<Segment>>();
            _areaOccupied = new List<List<List<IntPoint>>>();
        }

        #endregion Constructor

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1, GenerationService generationData = null, CancellationToken token = default(CancellationToken))
        {
            if (!_preparedPolygons.TrueAny())
                return;

            // Filament per mm is the first inset's rate times the overhang multiplier, e.g. 0.05 ×
            // 1.2 = 0.06.
            double filamentMM = _sessionSet.Profile.Inset0ExtrusionFilamentPerMM * _sessionSet.Profile.OverhangInfillPExtrusionMult;
            // The speed is scaled by the time coefficient and truncated to an int, e.g. 35 × 0.5 =
            // 17.5 becomes 17.
            int speed = (int)(_sessionSet.Profile.OverhangInfillPSpeed * timeCoefficient);
            // A zero shift skips both temperature changes, and with them their retract, park,
            // unpark and refeed steps.
            if (_sessionSet.Profile.OverhangInfillTemperatureShift != 0)
                RaiseTemperature(ref collectionBuilder, _sessionSet.Profile.OverhangInfillTemperatureShift);

            collectionBuilder.AddMovePolygons(_slotP, _preparedPolygons, filamentMM, speed);

            if (_sessionSet.Profile.OverhangInfillTemperatureShift != 0)
                RaiseTemperature(ref collectionBuilder, -_sessionSet.Profile.OverhangInfillTemperatureShift);
        }

        /// <summary>
        /// Retracts, then heats slowly to slot temperature plus raise, then parks and unparks, then
        /// feeds the same length back. A negative raise lowers the temperature.
        /// </summary>
        private void RaiseTemperature(ref IPPBlocksCollectionBuilder layer, int raise)
        {
            // Retract length is the travel retraction plus the printer's additional retract; the
            // last line pushes back exactly this length.
            layer.AddRetract(_slotP, _slotP.Plastic.RetractionLengthOnTravel.Total + _sessionSet.Printer.AdditionalRetract.Total, _slotP.Plastic.RetractionSpeed.Total);
            layer.AddExtruderHeatupSlow(_slotP, _slotP.Temperature + raise);
            layer.AddParking();
            layer.AddUnparking();
            layer.AddExtrusionP(_slotP, _slotP.Plastic.ExtrusionSpeedP.Total, _slotP.Plastic.RetractionLengthOnTravel.Total + _sessionSet.Printer.AdditionalRetract.Total);
        }

        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!SegmentPolygons.TrueAny())
                return 0;

            // Extrusion width is always the regular first-inset value, with no first-layer
            // variant.
            long ewum = _sessionSet.Profile.Inset0EWUM;
            // The time estimate uses the unscaled overhang speed, because the time coefficient
            // applies only at generation.
            int speed = _sessionSet.Profile.OverhangInfillPSpeed;

            // The join distance is one and a half extrusion widths, e.g. 400 gives 600;
            // lastPointRef is passed by reference, so any update the optimizer makes reaches the
            // caller.
            List<List<Segment>> optimize = _polygonOptimizer.Optimize(SegmentPolygons, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int)(ewum * 1.5));
            _preparedPolygons = _polygonOptimizer.TryGetSnakes(optimize, ewum);
            // Every prepared polygon is stamped with this layer's absolute Z before the time is
            // estimated.
            _preparedPolygons.ForEach(p => PolygonHelper.SetZ(p, AbsoluteZUM));
            return collectionBuilder.GetTimeForSegments(_preparedPolygons, speed);
        }

        public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default(CancellationToken))
        {
            // Reads the unprepared polygons, so it can be called before Prepare.
            return _polygonOptimizer.GetClosestPoint(SegmentPolygons, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
        }

        public bool NeedOverrideFanSpeed()
        {
            // Both fan answers come straight from the profile's overhang settings rather than
            // being fixed values.
            return _sessionSet.Profile.OverhangInfillPOverrideFanSpeed;
        }

        public int GetFanSpeed()
        {
            return _sessionSet.Profile.OverhangInfillPFanSpeed;
        }

        public IOverhangMicroInfill TakeOverhangMicroInfillByArea(List<List<IntPoint>> area)
        {
            // The new instance shares the session and optimizer and keeps this one's height and
            // layer index.
            var newInfill = new OverhangMicroInfill(_sessionSet, _polygonOptimizer, AbsoluteZUM, LayerIndex);
            if (SegmentPolygons.TrueAny())
            {
                // Walks backward so that RemoveAt does not shift indices still to be visited; the
                // moved polygons end up in reverse order.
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
