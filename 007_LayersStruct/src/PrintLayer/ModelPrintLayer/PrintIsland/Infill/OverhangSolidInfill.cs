/*
 * Holds the solid infill paths of an overhang region on one layer and turns them into print
 * blocks. Callers fill SegmentPolygons and may split off the part inside an area with
 * TakeOverhangSolidInfillByArea. Then Prepare joins the chains into snakes, stamps the layer
 * height and estimates print time. GenerateBlocksToCollection later emits those snakes, so it must
 * follow Prepare. The speed, flow multiplier, fan setting and temperature shift specific to
 * overhangs all come from the session profile.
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
using MSClipperLib;
using SettingsDB.Models;

namespace LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill
{
    public class OverhangSolidInfill : IOverhangSolidInfill, IGenerateBlocks
    {
        private readonly SessionSet _sessionSet;
        private readonly PolygonOptimizer _polygonOptimizerWrapper;
        /// <summary>
        /// Filled only by Prepare and read by GenerateBlocksToCollection, so no blocks are emitted
        /// unless Prepare has produced snakes first.
        /// </summary>
        private List<List<Segment>> _snakedSegmentedPolygons;
        /// <summary>
        /// Raw chains as added by callers; area splitting and the start-point lookup work on these,
        /// not on the snaked result.
        /// </summary>
        public List<List<Segment>> SegmentPolygons { get; }

        public SettingsDB.Settings.PrintSettings.ISEMPPPlastic SlotP { get; }

        [ExcludeFromCodeCoverage]
        public long AbsoluteZUM { get; private set; }

        public int LayerIndex { get; private set; }

        public OverhangSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
        {
            _sessionSet = sessionSet;
            AbsoluteZUM = absoluteZUM;
            _polygonOptimizerWrapper = polygonOptimizerWrapper;
            LayerIndex = layerIndex;
            SegmentPolygons = new List<List<Segment>>();
            // Overhang infill prints with the same extruder slot as regular solid infill.
            SlotP = _sessionSet.InfillSolidSlot;
        }

        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1, GenerationService generationData = null, CancellationToken token = default)
        {
            if (!_snakedSegmentedPolygons.TrueAny())
            {
                return;
            }

            // Flow per mm is the solid-infill value scaled by the overhang multiplier, e.g. 0.05 ×
            // 1.2 = 0.06.
            double filament = _sessionSet.Profile.InfillPSolidExtrusionFilamentPerMM * _sessionSet.Profile.OverhangInfillPExtrusionMult;
            var feedrate = _sessionSet.Profile.OverhangInfillPSpeed;

            // A zero shift skips the retract, park and reheat sequence on both sides of the moves.
            if (_sessionSet.Profile.OverhangInfillTemperatureShift != 0)
            {
                TemperatureControl(ref collectionBuilder, _sessionSet.Profile.OverhangInfillTemperatureShift);
            }

            // The feedrate is scaled by timeCoefficient and truncated to int, e.g. 40 × 0.75 = 30,
            // while Prepare's time estimate uses the unscaled speed.
            collectionBuilder.AddMovePolygons(SlotP, _snakedSegmentedPolygons, filament, (int) (feedrate * timeCoefficient));
            if (_sessionSet.Profile.OverhangInfillTemperatureShift != 0)
            {
                // Runs the same sequence after the moves with the shift negated, so the heat-up
                // target here is SlotP.Temperature minus the shift.
                TemperatureControl(ref collectionBuilder, -_sessionSet.Profile.OverhangInfillTemperatureShift);
            }
        }

        /// <summary>
        /// Changes temperature with the nozzle parked. It retracts by the travel retraction plus
        /// the printer's extra retract, then parks and heats to the slot temperature plus
        /// temperatureShift. It then unparks and extrudes back exactly the retracted length,
        /// undoing the retract.
        /// </summary>
        private void TemperatureControl(ref IPPBlocksCollectionBuilder p, int temperatureShift)
        {
            double retractLength = SlotP.Plastic.RetractionLengthOnTravel.Total + _sessionSet.Printer.AdditionalRetract.Total;
            p.AddRetract(SlotP, retractLength, SlotP.Plastic.RetractionSpeed.Total);
            p.AddParking();
            p.AddExtruderHeatupSlow(SlotP, SlotP.Temperature + temperatureShift);
            p.AddUnparking();
            p.AddExtrusionP(SlotP, SlotP.Plastic.ExtrusionSpeedP.Total, retractLength);
        }

        /// <summary>
        /// Returns 0 and leaves the snaked list unchanged when there are no chains. Otherwise it
        /// snakes the chains using the solid line width as sample distance, sets Z on every snake
        /// and returns the time to print them at the overhang speed.
        /// </summary>
        public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref IntPoint lastPointRef, CancellationToken cancellationToken = default)
        {
            if (!SegmentPolygons.TrueAny())
            {
                return 0;
            }

            var feedrate = _sessionSet.Profile.OverhangInfillPSpeed;
            long sampleDistance = _sessionSet.Profile.InfillPSolidEWUM;

            _snakedSegmentedPolygons = _polygonOptimizerWrapper.TryGetSnakes(SegmentPolygons, sampleDistance);
            
            List<List<Segment>> segmentPolygonsClosestPoly=_polygonOptimizerWrapper.Optimize(SegmentPolygons, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int)((sampleDistance) * 1.5));
            // Z is set after snaking so every segment that will be emitted carries this layer's
            // absolute height.
            _snakedSegmentedPolygons.ForEach(p=>
                PolygonHelper.SetZ(p,AbsoluteZUM));
            
            return collectionBuilder.GetTimeForSegments(_snakedSegmentedPolygons, feedrate);
        }

        public IntPoint GetClosestStartPoint(IntPoint lastPoint, CancellationToken token = default)
        {
            // Searches the raw chains rather than the snakes, so it does not depend on Prepare
            // having run.
            return _polygonOptimizerWrapper.GetClosestPoint(SegmentPolygons, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
        }
        
        public bool NeedOverrideFanSpeed()
        {
            return _sessionSet.Profile.OverhangInfillPOverrideFanSpeed;
        }

        public int GetFanSpeed()
        {
            return _sessionSet.Profile.OverhangInfillPFanSpeed;
        }
        
        /// <summary>
        /// Moves, not copies, each chain whose first segment's midpoint lies inside area into a new
        /// instance with the same session, optimizer, height and layer; the other chains stay here.
        /// </summary>
        public IOverhangSolidInfill TakeOverhangSolidInfillByArea(List<List<IntPoint>> area)
        {
            var result = new OverhangSolidInfill(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
            if (SegmentPolygons.TrueAny())
            {
                // Walks backwards so RemoveAt does not shift chains not yet visited; the moved
                // chains therefore land in the result in reverse order.
                for (int i = SegmentPolygons.Count - 1; i >= 0; i--)
                {
                    // First throws on an empty chain, so every chain must hold at least one
                    // segment.
                    var firstSegment = SegmentPolygons[i].First();
                    // For example, a first segment from (0,0) to (10,4) is tested at its midpoint
                    // (5,2).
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
