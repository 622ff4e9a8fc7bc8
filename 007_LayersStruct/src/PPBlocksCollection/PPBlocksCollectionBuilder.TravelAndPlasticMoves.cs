/*
 * Emits the travel and extrusion blocks that take the head to a polygon and along it. Every move
 * is chained through the shared LastPoint: each new block starts where the previous one ended, and
 * AddTravelBlock then advances LastPoint. AddTravel and AddTravelWithZHop split one move into a
 * lift, a horizontal pass and a descent. AddTravelAvoidCrossing replays a precomputed detour,
 * raised by the hop height. AddMovePolygon decides on retraction, hide-exit and hide-enter points,
 * wiping and detours, then travels, primes and extrudes the polygon's segments;
 * AddMovePolygonForWT runs a shorter retract, travel, prime and extrude sequence, and both record
 * the slot in lastSlot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util;
using LayersStruct.BlockFactory;
using MSClipperLib;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using Aura.Engine.PostProcessor;
using Aura.Engine.Util.GeometryBasics;
using Aura.Models.Enums;
using LayersStruct.PrintLayer;

namespace LayersStruct.PPBlocksCollection
{
    /// <summary>
    /// Factory class, that produce blocks post processor for one print Task.
    /// </summary>
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder
    {
        #region Block generation

        /// <summary>
        /// Do travel with WT.
        /// </summary>
        /// <param name="slot">The printer slot.</param>
        /// <param name="doZHop">Do we need to lift the model print head.</param>
        /// <param name="endPoint">End point for travel.</param>
        /// <param name="travelSpeedXY"> Travel speed in mm / min. </param>
        public void AddTravel(ISEMPP slot, IntPoint endPoint, bool doZHop = false, int? travelSpeedXY = null)
        {
            var saveLastPoint = new IntPoint();
            // The segment runs from the current LastPoint, so the result depends on every block
            // emitted before this call; a zero-length move has no direction and emits nothing.
            var currentSegment = new Segment { StartPoint = new IntPoint(LastPoint), EndPoint = new IntPoint(endPoint) };

            if (currentSegment.Direction == Directions.None)
                return;

            var travelSpeedXY0 = travelSpeedXY ?? session.Printer.TravelSpeedXY.Total;
            var zHopAdd = 0;

            if (doZHop)
            {
                // The hop height is taken only for plastic slots and only when the move has a
                // horizontal or downward part; a purely upward move is never raised further.
                if (slot is ISEMPPPlastic psEmppPlastic &&
                    (currentSegment.Direction.HasFlag(Directions.Horizontal) || currentSegment.Direction.HasFlag(Directions.Down)))
                {
                    zHopAdd = psEmppPlastic.Plastic.ZHopPUM;
                }
            }
            // The lift is the hop plus any rise in Z. Example: start Z 1000, end Z 1200, hop 300
            // gives a lift of 500, so the head first climbs to Z 1500.
            var LastPointZUpAdd = zHopAdd + ((currentSegment.EndPoint.Z - currentSegment.StartPoint.Z) > 0
                    ? (currentSegment.EndPoint.Z - currentSegment.StartPoint.Z)
                    : 0);
            //ZHop
            if (LastPointZUpAdd > 0)
            {
                // The lift is vertical, at the start X/Y, and runs at the Z travel speed;
                // AddTravelBlock moves LastPoint up, so the next step sees the raised Z.
                saveLastPoint = new IntPoint(currentSegment.StartPoint.X, currentSegment.StartPoint.Y,
                    (currentSegment.StartPoint.Z + LastPointZUpAdd));
                AddTravelBlock(saveLastPoint, session.Printer.TravelSpeedZ.Total);
            }

            if (currentSegment.Direction.HasFlag(Directions.Horizontal) || currentSegment.Direction.HasFlag(Directions.Down))
            {
                // The horizontal pass keeps the current (possibly raised) Z, so the head crosses
                // at the lifted height rather than descending diagonally.
                var endPoint1 = new IntPoint(currentSegment.EndPoint.X, currentSegment.EndPoint.Y, LastPoint.Z);
                AddTravelBlock(endPoint1, travelSpeedXY0);
            }

            // The descent happens only if the head now sits above the target. In the example above
            // it drops from Z 1500 to 1200; if the target is higher and no hop was added, the lift
            // already reached the target Z, so nothing is emitted here.
            if (LastPoint.Z > currentSegment.EndPoint.Z)
            {
                AddTravelBlock(currentSegment.EndPoint, session.Printer.TravelSpeedZ.Total);
            }
        }

        /// <summary>
        /// Do travel with WT.
        /// </summary>
        /// <param name="slot">The printer slot.</param>
        /// <param name="doZHop">Do we need to lift the model print head.</param>
        /// <param name="endPoint">End point for travel.</param>
        /// <param name="travelSpeedXY"> Travel speed in mm / min. </param>
        public void AddTravelWithZHop(ISEMPP slot, IntPoint endPoint, bool doZHop, int? travelSpeedXY = null)
        {
            ISEMPPPlastic psEmppPlastic = null;
            var saveLastPoint = new IntPoint();

            var currentSegment = new Segment { StartPoint = new IntPoint(LastPoint), EndPoint = new IntPoint(endPoint) };

            if (currentSegment.Direction == Directions.None)
                return;

            var travelSpeedXY0 = travelSpeedXY ?? session.Printer.TravelSpeedXY.Total;
            if (slot != null)
                psEmppPlastic = slot as ISEMPPPlastic;

            // Unlike AddTravel, a lift is always emitted here: a plastic slot uses its own hop
            // height, and a null or non-plastic slot adds a fixed 500 instead.
            var zHopAdd = (psEmppPlastic == null ? 500 : psEmppPlastic.Plastic.ZHopPUM);
            var LastPointZUpAdd = zHopAdd + ((currentSegment.EndPoint.Z - currentSegment.StartPoint.Z) > 0
                ? (currentSegment.EndPoint.Z - currentSegment.StartPoint.Z)
                : 0);
            //ZHop
            saveLastPoint = new IntPoint(currentSegment.StartPoint.X, currentSegment.StartPoint.Y,
                (currentSegment.StartPoint.Z + LastPointZUpAdd));
            // This block is added even when the computed lift is zero, because there is no check
            // on the lift here.
            AddTravelBlock(saveLastPoint, session.Printer.TravelSpeedZ.Total);

            if (currentSegment.Direction.HasFlag(Directions.Horizontal) || currentSegment.Direction.HasFlag(Directions.Down))
            {
                var endPoint1 = new IntPoint(currentSegment.EndPoint.X, currentSegment.EndPoint.Y, LastPoint.Z);
                AddTravelBlock(endPoint1, travelSpeedXY0);
            }

            if (LastPoint.Z > currentSegment.EndPoint.Z)
            {
                AddTravelBlock(currentSegment.EndPoint, session.Printer.TravelSpeedZ.Total);
            }
        }

        /// <summary>
        /// Do travel with WT.
        /// </summary>
        /// <param name="slotP">The printer / plastic slot.</param>
        /// <param name="path">Path for travel.</param>
        /// <param name="doZHop">Do we need to lift the model print head.</param>
        /// <param name="destinationZ">Destination Z.</param>
        public void AddTravelAvoidCrossing(ISEMPPPlastic slotP, List<Segment> path, bool doZHop, long destinationZ)
        {
            // An empty path emits nothing; otherwise the first segment's start Z is the reference
            // for both hop amounts.
            if (!path.TrueAny())
                return;

            var startPoint = path.First();

            // The rise covers the hop plus any climb to destinationZ, and the final drop covers
            // the hop plus any descent. Example: start Z 1000, destination 800, hop 300 gives a
            // rise of 300 and a drop of 500, so the detour runs at Z 1300 and ends at 800.
            var zHopAdd = (doZHop ? slotP.Plastic.ZHopPUM : 0) + ((destinationZ - startPoint.StartPoint.Z) > 0
                ? (destinationZ - startPoint.StartPoint.Z)
                : 0);
            var zHopEnd = ((doZHop ? slotP.Plastic.ZHopPUM : 0) +
                           ((destinationZ - startPoint.StartPoint.Z) < 0
                               ? Math.Abs(destinationZ - startPoint.StartPoint.Z)
                               : 0));

            if (zHopAdd > 0)
            {
                var segmentZHopStart = new Segment(new IntPoint(startPoint.StartPoint), new IntPoint(
                    startPoint.StartPoint.X,
                    startPoint.StartPoint.Y,
                    startPoint.StartPoint.Z + zHopAdd));
                // The caller's list and its segment points are changed in place, so the same path
                // must not be reused after this call.
                path.ForEach(b =>
                {
                    b.StartPoint.Z += zHopAdd;
                    b.EndPoint.Z += zHopAdd;
                });

                // The vertical lift is inserted before the raised path so that it starts at the
                // unraised point the head is actually at.
                path.Insert(0, segmentZHopStart);
            }

            var endPoint = path.Last();
            if (zHopEnd > 0)
            {
                // The descent starts from the end of the last segment, which is already raised,
                // and brings Z down to destinationZ.
                var segmentZHopEnd = new Segment(new IntPoint(endPoint.EndPoint), new IntPoint(
                    endPoint.EndPoint.X,
                    endPoint.EndPoint.Y,
                    endPoint.EndPoint.Z - zHopEnd));
                path.Add(segmentZHopEnd);
            }

            foreach (var segment in path)
            {
                // Segments with equal start and end Z (the detour) use the XY speed; the inserted
                // lift and the final drop use the Z speed. Only end points are emitted, because
                // each block starts at LastPoint.
                var speedTravel = segment.StartPoint.Z == segment.EndPoint.Z ? session.Printer.TravelSpeedXY.Total : session.Printer.TravelSpeedZ.Total;
                AddTravelBlock(segment.EndPoint, speedTravel);
            }
        }

        /// <summary>
        /// Adds a travel block to the end point and moves the last point there.
        /// </summary>
        /// <param name="endPoint">End point for travel.</param>
        /// <param name="speed">Travel speed in mm / min.</param>
        private void AddTravelBlock(IntPoint endPoint, int speed)
        {
            // The block is built from LastPoint before LastPoint is overwritten; swapping these
            // steps would produce zero-length travels.
            var travel = blockFactory.CreateTravel(LastPoint, endPoint, speed);
            AddBlock(travel);
            LastPoint = endPoint;
        }

        /// <summary>
        /// Получить номер контура, соответствующий слою для вывода
        /// </summary>
        /// <param name="p">Текущий номер слоя</param>
        /// <param name="z">Координата Z в микрометрах</param>
        /// <returns>Верный номер слоя</returns>
        private int FindLayerIndexByZ(int p, long z)
        {
            var l = p;
            // The search runs from the layer below the current one downward and stops at the
            // nearest exact Z match; if none matches, the passed index p is returned unchanged.
            for (int i = (CurrentLayer - 1); i >= 0; --i)
            {
                if (layerContours[i].AbsoluteZUM == z)
                {
                    l = i;
                    break;
                }
            }

            return l;
        }

        /// <summary>
        /// Moves the island.
        /// </summary>
        /// <param name="slotP">The printer slot.</param>
        /// <param name="polygon">The polygon.</param>
        /// <param name="filamentPerMM">The filament per mm.</param>
        /// <param name="moveSpeed"> Move speed in mm/min.</param>
        [ExcludeFromCodeCoverage]
        public void AddMovePolygon(ISEMPPPlastic slotP, List<Segment> polygon,
            double filamentPerMM, int moveSpeed)
        {
            double extrusion;

            if (!polygon.Any())
                return;

            Segment enter = null;
            List<Segment> skipBetweenIslandPath = null;

            // This is the approach move from the head's position to the polygon's first point; its
            // length and its crossings drive every retraction decision below.
            var currentSegment = new Segment(
                new IntPoint(LastPoint),
                polygon.First().StartPoint
            )
            {
                ExtrusionWidthCorrection = 1
            };

            // Crossing the real island borders always counts; when avoid-crossing is enabled,
            // crossing the shrunken borders also counts.
            var avoidIslands = builderHelper.HasIntersectWithBorders(currentSegment, layerContours[CurrentLayer].Islands);

            if (session.Profile.DoAvoidCrossingPerimeters && !avoidIslands)
                avoidIslands = builderHelper.HasIntersectWithBorders(currentSegment, layerContours[CurrentLayer].IslandsShrinked);

            // Since && binds tighter than ||, this requires a positive slot retraction value
            // together with any one of three conditions: climbing with layer-change retraction
            // enabled, exceeding the no-crossing minimum when retraction is not limited to
            // crossings, or exceeding the on-crossing minimum while crossing islands.
            var retractOnLayerChange = SlotRetractions[slotP.SlotIndex] > 0 &&
                                       (currentSegment.StartPoint.Z < currentSegment.EndPoint.Z && session.Profile.DoRetractOnLayerChange ||
                                        !session.Profile.DoRetractOnlyWhenCrossingPerimeters
                                        && currentSegment.Length > slotP.Plastic.RetractMinimumTravelNoCrossing.Total ||
                                        currentSegment.Length > slotP.Plastic.RetractMinimumTravelOnCrossing.Total && avoidIslands);

            var doAvoidCrossing = session.Profile.DoAvoidCrossingPerimeters &&
                                  currentSegment.Length > slotP.Plastic.RetractMinimumTravelOnCrossing.Total && avoidIslands;

            // A hide-exit point is used only when no wipe will happen.
            var hideExit = (!session.Profile.DoWipeNozzle || slotP.Plastic.WipeNozzleLengthUM <= 0) &&
                           retractOnLayerChange;
            if (hideExit)
            {
                var layerIndex = CurrentLayer;
                // When the move climbs, the exit is looked up on the layer at the start Z, the one
                // being left, rather than on the current layer.
                if (currentSegment.Direction.HasFlag(Directions.Up))
                    layerIndex = FindLayerIndexByZ(CurrentLayer, currentSegment.StartPoint.Z);

                var end = builderHelper.GetInset0HideExit(blocks,
                    slotP,
                    layerContours[layerIndex],
                    PrinterState.PreviousEntityType,
                    PrinterState.CurrentEntityType);
                if (end.HasValue)
                    AddTravel(slotP, end.Value, false);
            }

            // A hide-enter point is used only for the outermost inset; its end point is visited
            // after priming, just before extrusion starts.
            if (retractOnLayerChange && PrinterState.CurrentEntityType == EntityType.INSET0)
            {
                enter = builderHelper.GetInset0HideEnter(slotP, layerContours[CurrentLayer], polygon,
                    currentSegment);
            }

            if (doAvoidCrossing)
            {
                // The detour is computed after any hide-exit travel, so it starts from the updated
                // LastPoint.
                skipBetweenIslandPath =
                    builderHelper.GetAvoidTravelSegments(
                    LastPoint,
                    currentSegment.EndPoint, layerContours[CurrentLayer]);
            }
            var doRetract =
                builderHelper.GetDoRetract(slotP,
                    LastPoint,
                    polygon[0], avoidIslands, layerContours[CurrentLayer], skipBetweenIslandPath, BlockBuilderContext);

            // Coasting happens only when a retraction is also emitted, and always before it.
            if (doRetract && session.Profile.DoCoastAtEnd)
                builderHelper.DoCoastBeforeRetract(BlockBuilderContext, slotP);

            if (doRetract && slotP.Plastic.RetractionLengthOnTravel.Total > 0)
            {
                // The printer's additional retract is added on top of the plastic's own travel
                // retraction. Example: 2.0 plus 0.5 gives 2.5.
                AddRetract(slotP, slotP.Plastic.RetractionLengthOnTravel.Total + session.Printer.AdditionalRetract.Total, slotP.Plastic.RetractionSpeed.Total);
            }

            // Z-hop is requested only when a retraction happens.
            var zHop = session.Profile.DoZHop && doRetract;
            if (session.Profile.DoWipeNozzle && slotP.Plastic.WipeNozzleLengthUM > 0 && doRetract)
            {
                var wipePonts = builderHelper.GetWipePonts(blocks, slotP);
                if (wipePonts != null)
                {

                    if (wipePonts.Any())
                    {
                        var savePoint = new IntPoint(LastPoint);
                        foreach (var intPoint in wipePonts)
                        {
                            AddTravelBlock(intPoint, session.Printer.TravelSpeedXY.Total);
                        }

                        // With a detour, the head is brought back along the return points, because
                        // the detour path starts at the position saved before wiping.
                        if (skipBetweenIslandPath != null)
                        {
                            foreach (var point in builderHelper.GetWipeReturnPoints(savePoint, wipePonts))
                            {
                                AddTravelBlock(point, session.Printer.TravelSpeedXY.Total);
                            }
                        }
                    }
                }
            }

            if (!doAvoidCrossing)
            {
                AddTravel(slotP, currentSegment.EndPoint, zHop);
            }
            else
            {
                AddTravelAvoidCrossing(slotP, skipBetweenIslandPath, zHop, currentSegment.EndPoint.Z);
            }

            // A negative slot retraction value is restored by extruding its magnitude plus the
            // plastic's extra length, after the travel and before any extrusion.
            if (SlotRetractions[slotP.SlotIndex] < 0)
            {
                var retract = Math.Abs(SlotRetractions[slotP.SlotIndex]) + slotP.Plastic.ExtraLengthP.Total;
                AddExtrusionP(slotP, slotP.Plastic.ExtrusionSpeedP.Total, retract);
            }

            if (enter != null)
            {
                AddTravel(slotP, enter.EndPoint, false);
            }

            for (var i = 0; i < polygon.Count; i++)
            {
                var currSegm = polygon[i];

                // Extrusion is proportional to segment length. Example: 0.05 per mm times a 10 mm
                // segment times a correction of 1 gives 0.5.
                extrusion = filamentPerMM * currSegm.Length *
                            currSegm.ExtrusionWidthCorrection;

                // A speed set on the segment overrides moveSpeed for that segment only.
                AddMove(slotP, currSegm.EndPoint, extrusion, currSegm.Speed ?? moveSpeed);
            }

            lastSlot = slotP;
        }

        /// <summary>
        /// Moves the island.
        /// </summary>
        /// <param name="slotP">The printer slot.</param>
        /// <param name="polygon">The polygon.</param>
        /// <param name="filamentPerMM">The filament per mm.</param>
        /// <param name="moveSpeed"> Move speed in mm/min.</param>
        [ExcludeFromCodeCoverage]
        public void AddMovePolygonForWT(ISEMPPPlastic slotP, List<Segment> polygon,
            double filamentPerMM, int moveSpeed)
        {
            // No retraction logic applies here: a retract is emitted whenever the plastic's travel
            // retraction is positive, and the travel is always direct and without a hop.
            if (!polygon.Any())
                return;

            var currentSegment = new Segment(
                new IntPoint(LastPoint),
                polygon.First().StartPoint
            )
            { ExtrusionWidthCorrection = 1 };
            bool zHop = false;
            double sumAllExtrusionLength = 0;

            if(slotP.Plastic.RetractionLengthOnTravel.Total > 0)
            {
                AddRetract(slotP, slotP.Plastic.RetractionLengthOnTravel.Total + session.Printer.AdditionalRetract.Total, slotP.Plastic.RetractionSpeed.Total);
            }

            AddTravel(slotP, currentSegment.EndPoint, zHop);

            // Priming follows the same rule as in AddMovePolygon: a negative slot retraction value
            // plus the extra length is extruded before the first segment.
            if (SlotRetractions[slotP.SlotIndex] < 0)
            {
                sumAllExtrusionLength = Math.Abs(SlotRetractions[slotP.SlotIndex]) + slotP.Plastic.ExtraLengthP.Total;
                AddExtrusionP(slotP, slotP.Plastic.ExtrusionSpeedP.Total, sumAllExtrusionLength);
            }

            for (var i = 0; i < polygon.Count; i++)
            {
                var currSegm = polygon[i];

                var   extrusion = filamentPerMM * currSegm.Length *
                              currSegm.ExtrusionWidthCorrection;

                AddMove(slotP, currSegm.EndPoint, extrusion, currSegm.Speed ?? moveSpeed);
            }

            lastSlot = slotP;
        }

        #endregion
    }
}
