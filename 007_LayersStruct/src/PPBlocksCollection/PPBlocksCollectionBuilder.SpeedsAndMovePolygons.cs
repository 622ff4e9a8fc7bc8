/*
 * Assigns feedrates to fiber moves and builds move blocks from polygons in the builder's shared
 * block list. ApplyFiberSpeeds walks the list from a given index. For each move it picks a speed
 * phase: start, normal, or finish once a Cut has been seen. It caps the speed by turn curvature
 * through InterpolateSpeed, holds slowdowns over a set distance, and splits moves in place. The
 * AddMovePolygons overloads pass each non-empty polygon to AddMovePolygon, and the two Create
 * helpers turn point pairs into travel or move blocks. BuilderAccessor and its interface give
 * outside helpers the builder's block list, factory, session and retraction map.
 */
using System;
using System.Collections.Generic;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using LayersStruct.BlockFactory;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using MSClipperLib;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using LayersStruct.Util;
using Constants = LayersStruct.Util.Constants;


namespace LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder
    {
        /// <summary>
        /// Walks blocks from index limit to the end and rewrites each Move's required speed; only
        /// Move, Cut and Retract blocks may appear there. Moves can be split during the loop, so
        /// blocks grows while it runs and i is adjusted to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void ApplyFiberSpeeds(int limit, double extrusionCoefficient)
        {
            // Max and min speeds are scaled by extrusionCoefficient, while the MinLimit floors are
            // used unscaled.
            var fiberStartMaxSpeed = session.Profile.FiberStartMaxSpeed * extrusionCoefficient;
            var fiberStartMinSpeed = session.Profile.FiberStartMinSpeed * extrusionCoefficient;
            var fiberStartMinLimitSpeed = session.Profile.FiberStartMinLimitSpeed;
            var fiberNormalMaxSpeed = session.Profile.FiberNormalMaxSpeed * extrusionCoefficient;
            var fiberNormalMinSpeed = session.Profile.FiberNormalMinSpeed * extrusionCoefficient;
            var fiberNormalMinLimitSpeed = session.Profile.FiberNormalMinLimitSpeed;
            var fiberFinishMaxSpeed = session.Profile.FiberFinishMaxSpeed * extrusionCoefficient;
            var fiberFinishMinSpeed = session.Profile.FiberFinishMinSpeed * extrusionCoefficient;
            var fiberFinishMinLimitSpeed = session.Profile.FiberFinishMinLimitSpeed;
            // Lengths are multiplied by 1000 so they compare with Segment.LengthUM; the tension
            // and slow lengths are also truncated to int.
            var fiberStartLength = session.Profile.FiberStartLength * 1000;
            var fiberTensionLength = (int) (session.Profile.FiberTensionLength * 1000);
            var fiberSlowLength = (int) (session.Profile.FiberSlowLength * 1000);
            var fiberMinRadius = session.Profile.FiberMinRadius;
            // One degree in radians; turns below this count as straight and get the phase's full
            // max speed.
            var fiberMinAngle = Math.PI / 180;
            var fiberMaxArcSegmentLength = session.Profile.FiberMaxArcSegmentLength * 1000;
            var fiberMaxArcSegmentLengthD = session.Profile.FiberMaxArcSegmentLength;
            double minSpeed = Double.MaxValue;
            Move predMove = null;
            // Starts one above the start length so the first moves stay in the start phase. Once
            // the summed move lengths exceed fiberStartLength, pathLength goes negative and the
            // normal phase applies.
            var pathLength = fiberStartLength + 1;
            var cutFlag = false;
            // Remaining distance, in LengthUM units, over which the current low speed is held
            // after a sharp turn or a Cut.
            var slowLength = 0;
            for (var i = limit; i < blocks.Count; i++)
            {
                var block = blocks[i];
                if (block is Move blockMove)
                {
                    var blockMoveLenth = blockMove.Segment.LengthUM;
                    pathLength -= blockMoveLenth;
                    if (predMove != null)
                    {
                        // Unsigned turn from the previous move's start point through this move's
                        // start and end points.
                        var turnAmount = Math.Abs(predMove.Segment.StartPoint.GetTurnAmount(blockMove.Segment.StartPoint,
                            blockMove.Segment.EndPoint));
                        double maxSpeed = Double.MinValue;
                        // Curvature is the turn divided by this length in mm. Segments at or over
                        // the max arc length use that cap instead, so a long segment cannot shrink
                        // the curvature further.
                        double radiusLength = (blockMoveLenth < fiberMaxArcSegmentLength) ? blockMove.Segment.Length : fiberMaxArcSegmentLengthD;
                        // maxSpeed2 is the speed applied while a slowdown is active; it keeps the
                        // held minSpeed unless this move is slower still.
                        double maxSpeed2 = minSpeed;

                        if (cutFlag)
                        {
                            maxSpeed = (turnAmount < fiberMinAngle)
                                ? fiberFinishMaxSpeed
                                : InterpolateSpeed(turnAmount / radiusLength, fiberFinishMaxSpeed, fiberFinishMinSpeed,
                                    fiberMinRadius, fiberFinishMinLimitSpeed);
                        }
                        else if (pathLength >= 0)         
                        {
                            maxSpeed = (turnAmount < fiberMinAngle)
                                ? fiberStartMaxSpeed
                                : InterpolateSpeed(turnAmount / radiusLength, fiberStartMaxSpeed,
                                    fiberStartMinSpeed, fiberMinRadius, fiberStartMinLimitSpeed);
                        }
                        else                             
                        {
                            maxSpeed = (turnAmount < fiberMinAngle)
                                ? fiberNormalMaxSpeed
                                : InterpolateSpeed(turnAmount / radiusLength, fiberNormalMaxSpeed,
                                    fiberNormalMinSpeed, fiberMinRadius, fiberNormalMinLimitSpeed);
                        }
                        // A move no faster than the held speed and longer than 0.1 becomes the new
                        // slow speed; a real turn also restarts the slow distance.
                        if ((maxSpeed <= minSpeed) && (blockMove.Segment.Length > 0.1))
                        {
                            maxSpeed2 = maxSpeed;
                            if (turnAmount > fiberMinAngle)
                            {
                                slowLength = fiberSlowLength;
                            }
                        }

                        if (slowLength > 0)
                        {
                            slowLength -= blockMoveLenth;
                            // The slow zone ends inside this move.
                            if (slowLength < 0)
                            {
                                // When the speeds differ, the move is cut where the slow zone
                                // ends. m1, of length blockMoveLenth + slowLength, keeps the slow
                                // speed. m2 is visited on the next iteration, because i is not
                                // advanced past the replacement.
                                if (Math.Abs(minSpeed - maxSpeed) > 0.0001)
                                {
                                    var moves = builderHelper.ConvertMoveIntoTwoFiber(i, blockMoveLenth + slowLength,
                                        true, true, BlockBuilderContext);
                                    Move m1 = moves.Item1;
                                    Move m2 = moves.Item2;
                                    m1?.UpdateRequiredSpeed(maxSpeed2);
                                    var splitBlocks = new List<PPBlock> {m1, m2}.Where(p => p != null).ToList();
                                    blocks.Replace(i, splitBlocks);
                                    minSpeed = maxSpeed;
                                    if (turnAmount > fiberMinAngle)
                                    {
                                        // Restarts slowing for a turn, minus what m1 already
                                        // covered; a remainder under 10 is dropped.
                                        slowLength = (m1 != null)
                                            ? fiberSlowLength - m1.Segment.LengthUM
                                            : fiberSlowLength;
                                        if (m1 != null && slowLength < 10) slowLength = 0;
                                    }
                                    else
                                    {
                                        slowLength = 0;
                                    }

                                    predMove = blockMove;
                                    continue;
                                }

                                // The speeds match, so the move is not split.
                                blockMove.UpdateRequiredSpeed(maxSpeed2);
                                if (turnAmount > fiberMinAngle)
                                {
                                    slowLength = fiberSlowLength;
                                    if (slowLength < blockMove.Segment.LengthUM)
                                    {
                                        // Stepping i back makes the loop visit this same move
                                        // again with the renewed slow length.
                                        i--;
                                        predMove = blockMove;
                                        continue;
                                    }
                                    slowLength -= blockMove.Segment.LengthUM;
                                    predMove = blockMove;
                                    continue;
                                }
                                slowLength = 0;
                                predMove = blockMove;
                                continue;
                            }
                            blockMove.UpdateRequiredSpeed(maxSpeed2);
                            minSpeed = maxSpeed2;
                        }
                        else
                        {
                            // Outside a slowdown, the curvature speed is applied directly and
                            // becomes the new reference minSpeed.
                            minSpeed = maxSpeed;
                            blockMove.UpdateRequiredSpeed(minSpeed);
                            // Splitting applies only before a Cut, with tension enabled, and when
                            // the move is longer than both tension ends plus 5000.
                            if ((!cutFlag) && (fiberTensionLength > 0) && (blockMove.Segment.LengthUM > 2 * fiberTensionLength + 5000))
                            {//Нарезаем длинные move на три.  Начальная длина настраивается в параметрах печати. 
                                var moves = builderHelper.ConvertMoveIntoThree(i, fiberTensionLength,
                                    fiberTensionLength, true, true, true, BlockBuilderContext);
                                Move m1 = moves.Item1;
                                Move m2 = moves.Item2;
                                Move m3 = moves.Item3;
                                if (m1 != null && m2 != null && m3 != null)
                                {
                                    // m1 keeps only FiberTensionFFeedrate percent of its fiber,
                                    // and m3 gains FiberTensionReleaseFraction percent of the
                                    // withheld rest. Example: m1 fiber 10 at feedrate 80 leaves m1
                                    // with 8 and a surplus of 2; a release fraction of 50 adds 1
                                    // to m3.
                                    var tempFiberSurplus = m1.ExtrusionDeltaFiber *
                                                           session.Profile.FiberTensionFFeedrate / 100;
                                    var tempM2FiberSurplus = m1.ExtrusionDeltaFiber - tempFiberSurplus;
                                    var tempM3Fiber = m3.ExtrusionDeltaFiber + tempM2FiberSurplus *
                                        session.Profile.FiberTensionReleaseFraction / 100;

                                    m1.UpdateExtrusionDeltaFiber(tempFiberSurplus);
                                    m3.UpdateExtrusionDeltaFiber(tempM3Fiber);

                                    var splitBlocks = new List<PPBlock> {m1, m2, m3}.Where(p => p != null).ToList();
                                    blocks.Replace(i, splitBlocks);
                                    // Skips the inserted pieces so m2 and m3 are not processed
                                    // again.
                                    i += splitBlocks.Count - 1;
                                }
                            }
                        }
                        predMove = blockMove;
                        continue;
                    }
                    // The first move after limit has no previous move to measure a turn against,
                    // so it gets the start max speed.
                    blockMove.UpdateRequiredSpeed(fiberStartMaxSpeed);
                    predMove = blockMove;
                    continue;
                }
                if ((!(block is Cut)) && (!(block is Retract)))
                {
                    // Any block other than Move, Cut or Retract aborts the pass with an exception.
                    throw new Exception(Constants.PPBuilder_BuildPPCollection_Нарезчик_неверно_обработал_обрез);
                }
                if (block is Cut)
                {
                    cutFlag = true;
                    // After a Cut, the finish phase starts held at the rounded finish floor speed
                    // with a full slow distance.
                    minSpeed = (int)Math.Round((double)fiberFinishMinLimitSpeed);
                    slowLength = fiberSlowLength;
                }
            }
        }

        /// <summary>
        /// Adds move blocks for each non-empty plastic polygon; a null or empty list adds nothing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void AddMovePolygons(ISEMPPPlastic slotP, List<List<Segment>> polygons, double filamentPerMM, int moveSpeed)
        {
            if (polygons == null || !polygons.Any())
                return;

            foreach (var polygon in polygons)
                if (polygon.Any())
                    AddMovePolygon(slotP, polygon, filamentPerMM, moveSpeed);
        }

        /// <summary>
        /// Lifts the last slot's extruder before and after the polygons. The first lift happens
        /// even when polygons is null or empty; the second only when the list has entries.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void AddMovePolygonsForWT(ISEMPPPlastic slotP, List<List<Segment>> polygons, double filamentPerMM, int moveSpeed)
        {
            ExtruderUp(GetLastSlot());
            if (polygons == null || !polygons.Any())
                return;

            foreach (var polygon in polygons)
                if (polygon.Any())
                    AddMovePolygonForWT(slotP, polygon, filamentPerMM, moveSpeed);

            ExtruderUp(GetLastSlot());
        }

        /// <summary>
        /// Composite variant: each non-empty fiber polygon is passed on with its Tail, both per-mm
        /// feed amounts and speedCoeff.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void AddMovePolygons(ISEMPPComposite slotC, List<PolygonFiber> polygons, double filamentPerMM, double fiberPerMM,
            double speedCoeff)
        {
            if (polygons == null || !polygons.Any())
                return;

            foreach (var poly in polygons)
                if (poly.Polygon.Any())
                    AddMovePolygon(slotC, poly.Polygon, poly.Tail, filamentPerMM, fiberPerMM, speedCoeff);
        }
        
        /// <summary>
        /// Builds a travel when context.ExtrusionRate is zero, else a fiber-only move with zero
        /// plastic; a speed override in context replaces feedrate. Example: rate 2 over a segment
        /// of length 50000 gives deltaFiber 2 * 50000 / 100000 = 1.
        /// </summary>
        private PPBlock CreateMoveBlock(IntPoint p1, IntPoint p2, double feedrate, ref CorrectionContext context)
        {
            var speed = context.HasSpeedOverride ? context.SpeedOverride : feedrate;
            if (context.ExtrusionRate == 0)
            {
                return blockFactory.CreateTravel(p1, p2, speed);
            }
            var deltaFiber = context.ExtrusionRate * IntPointHelper.Length(p2 - p1) / 100000;
            return blockFactory.CreateMove(p1, p2, 0, deltaFiber, speed);
        }
        
        /// <summary>
        /// Gives the sub-segment p1-p2 a length-proportional share of move's fiber and plastic,
        /// computed as delta / block length * segment length / 1000, and keeps the source move's
        /// speed. Example: fiber 5 over block length 10 with a segment of 4000 gives 2.
        /// </summary>
        private PPBlock CreateExtrudingMove(IntPoint p1, IntPoint p2, Move move, ref CorrectionContext context)
        {
            var moveLengthMM = move.GetBlockLength();
            var extrusionDeltaFiber = move.ExtrusionDeltaFiber / moveLengthMM * IntPointHelper.Length(p2 - p1) / 1000;
            var extrusionDeltaPlastic = move.ExtrusionDeltaPlastic / moveLengthMM * IntPointHelper.Length(p2 - p1) / 1000;
            return blockFactory.CreateMove(p1, p2, extrusionDeltaPlastic, extrusionDeltaFiber, move.RequiredSpeed);
        }

        /// <summary>
        /// Speed falls hyperbolically with curvature: maxSpeed at zero curvature, minSpeed at
        /// curvature 1/minRadius, and lower beyond that until clamped at minLimitSpeed. Example:
        /// max 100, min 20 and minRadius 2 give a coefficient of 8; curvature 0.25 yields 100/3 ≈
        /// 33.3, and 0.5 yields 20.
        /// </summary>
        internal static double InterpolateSpeed(double curvature, double maxSpeed, double minSpeed, double minRadius,
            double minLimitSpeed)
        {
            var coefficient = minRadius * (maxSpeed / minSpeed - 1);
            var speed = maxSpeed / (coefficient * curvature + 1);
            if (speed < minLimitSpeed)
            {
                speed = minLimitSpeed;
            }
            return speed;
        }

        /// <summary>
        /// Exposes the owner's live fields, not copies; Blocks returns the builder's own list, so
        /// edits made through it change the builder's blocks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class BuilderAccessor : IGetAllYouNeedFromBuilder
        {
            private readonly PPBlocksCollectionBuilder owner;

            public BuilderAccessor(PPBlocksCollectionBuilder owner)
            {
                this.owner = owner;
            }

            public List<PPBlock> Blocks => owner.blocks;

            public IBlockFactory BlockFactory => owner.blockFactory;

            public SessionSet SessionSet => owner.session;

            /// <summary>
            /// LastExtrudeP is backed by the builder's SlotRetractions.
            /// </summary>
            public Dictionary<int, double> LastExtrudeP => owner.SlotRetractions;
        }

        /// <summary>
        /// Per-call settings for CreateMoveBlock and CreateExtrudingMove, passed by ref.
        /// </summary>
        private struct CorrectionContext
        {
            public bool HasSpeedOverride;
            public double SpeedOverride;
            public double ExtrusionRate;
            public PPBlocksCollectionBuilder Builder;
        }

        /// <summary>
        /// Read access to a builder's blocks, block factory, session and per-slot retraction map,
        /// as implemented by BuilderAccessor.
        /// </summary>
        public interface IGetAllYouNeedFromBuilder
        {
            List<PPBlock> Blocks { get; }

            IBlockFactory BlockFactory { get; }

            SessionSet SessionSet { get; }

            Dictionary<int, double> LastExtrudeP { get; }
        }
    }
}
