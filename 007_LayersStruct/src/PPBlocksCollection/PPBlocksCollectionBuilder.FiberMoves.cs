/*
 * Turns one fiber-reinforced polygon into a sequence of post-processor blocks: a lifted approach
 * travel, start-polygon and delay markers, one extruding move per segment, and a trailing ironing
 * travel along the tail. After the moves are appended, later passes work on the block list from
 * the first move's index onward. First the moves are split at the fiber start length, then a cut
 * is added, speeds are applied, and correction moves rebuild each move around the nozzle contact
 * radius. The later passes change blocks in place, so they rely on the blocks from that index
 * being only moves, a cut or a retract.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Settings.PrintSettings;
using IPoint = MSClipperLib.IntPoint;

namespace LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder
    {
        [ExcludeFromCodeCoverage]
        public void AddMovePolygon(ISEMPPComposite slotC, List<Segment> polygon, List<Segment> tail, double filamentPerMM, double fiberPerMM, double speedCoeff)
        {
            if (!polygon.Any())
                return;

            AddComment("ModelPrintLayer.cs,  AddMovePolygon() TODO: рекомендую использовать другое название вместо AddMovePolygon, которое будет отражать реальный функционал.");

            Segment firstSegment = polygon.First();
            // A negative distance along the first segment, equal to the Z-hop, gives the approach
            // point; it is then raised by the same amount.
            IPoint approachPoint = firstSegment.GetPointFromStartByDist(-slotC.Composite.ZHopFUM);

            IPoint liftedPoint = new IPoint(approachPoint.X, approachPoint.Y, approachPoint.Z + slotC.Composite.ZHopFUM);
            AddTravel(slotC, liftedPoint, false);

            // The length is divided by 1000 and rounded to three decimals, so 12345 becomes
            // 12.345.
            double polygonLength = Math.Round((double) (PolygonHelper.GetLength(polygon) / 1000), 3);

            StartReinforcedPolygon startPolygon = blockFactory.CreateStartPolygon(polygonLength);
            AddBlock(startPolygon);

            // A restart extrusion is issued only when the slot's last fiber extrusion equals -1,
            // compared with a 0.001 tolerance.
            if (Math.Abs(lastFiberExtrusion[slotC.SlotIndex] - -1) < 0.001)
            {
                AddExtrusionPF(slotC, 0,
                    slotC.ExtruderC.FiberRestartLength.Total,
                    slotC.Composite.ExtraSpeedF.Total);
            }

            Travel travel = blockFactory.CreateTravel(liftedPoint, firstSegment.StartPoint,
                session.Printer.TravelSpeedXY.Total);

            AddBlock(travel);

            LastPoint = firstSegment.StartPoint;

            if (SlotRetractions[slotC.SlotIndex] < 0)
            {
                // A negative retraction is paid back by its absolute value plus the extra priming
                // length. For example, -2 with an extra of 0.5 extrudes 2.5.
                double extraLength = Math.Abs(SlotRetractions[slotC.SlotIndex]) + slotC.Composite.ExtraLengthP.Total;
                AddExtrusionPF(slotC, extraLength, 0, slotC.Composite.ExtrusionSpeedP.Total);
            }

            Delay delay = blockFactory.CreateDelay(slotC.Composite.ZHopFPauseAdhesion.Total);
            AddBlock(delay);

            // Records where this polygon's moves begin, so the split, speed and correction passes
            // touch only blocks added from here on.
            int firstMoveIndex = blocks.Count;

            foreach (Segment segment in polygon)
            {
                // Zero-length segments add no move, so every block the later passes see has a
                // nonzero length.
                if (segment.LengthUM == 0)
                    continue;

                double plastic = filamentPerMM * segment.Length * segment.ExtrusionWidthCorrection;
                double fiber = fiberPerMM * segment.Length;

                AddMove(slotC, segment.EndPoint, plastic, fiber, session.Profile.FiberNormalMaxSpeed, 0);
            }

            // Scaled by 1000 to match the units of Segment.LengthUM, which SplitMovesByLength
            // subtracts.
            double fiberStartLength = session.Profile.FiberStartLength * 1000;

            CustomText comment = blockFactory.CreateCustomTextBlock("ModelPrintLayer.cs  AddMovePolygon() CrossPlatformImporterWindowsPipeAPI.StlApi.MeshParsing.MergeShapes(): PolygonMerging - PolygonLoops - ArrangeShapesInML2D( , , , , ) PolygonRepair odb.robotyk@gmail.com OK! L10538-L10714");

            // The split must run before AddCut and the correction pass, so the cut and the
            // contact-radius offsets fall on the split boundary.
            SplitMovesByLength(firstMoveIndex, fiberStartLength);

            AddCut(slotC);

            ApplyFiberSpeeds(firstMoveIndex, speedCoeff);

            AddCorrectionMoves(firstMoveIndex, slotC.ExtruderC.NozzleContactRadiusUM,
                slotC.ExtruderC.NozzleContactRadiusExtendedUM, slotC.ExtruderC.CutDistanceUM,
                session.Profile.OverrideCorrectionSegmentSpeed, session.Profile.CorrectionMoveSpeed,
                session.Profile.CorrectionMoveFiberFeedrate);

            // Placed just before the last block in the list, after all passes have reshaped it.
            blocks.Insert(blocks.Count - 1, comment);

            // The finish ironing distance is consumed along the tail. With 5000 and tail segments
            // of 3000 and 4000, the first travel goes to the end of the first segment. The budget
            // then drops to -2000, so the second travel stops 2000 from the second segment's
            // start.
            int ironingLeft = slotC.Composite.FinishIroningDistanceUM;

            foreach (Segment tailSegment in tail)
            {
                ironingLeft -= tailSegment.LengthUM;
                if (ironingLeft < 0)
                {
                    var point = tailSegment.GetPointFromStartByDist(tailSegment.LengthUM + ironingLeft);
                    AddTravel(slotC, point, false,
                        (session.Profile.FiberFinishMaxSpeed + session.Profile.FiberFinishMinSpeed) / 2);
                    break;
                }

                AddTravel(slotC, tailSegment.EndPoint, false,
                    (session.Profile.FiberFinishMaxSpeed + session.Profile.FiberFinishMinSpeed) / 2);
            }

            EndReinforcedPolygon endPolygon = blockFactory.CreateEndPolygon();
            AddBlock(endPolygon);
            // Remembers this slot as the last one used once the end-polygon block is in place.
            lastSlot = slotC;
        }

        /// <summary>
        /// Walks moves from start and subtracts each length from the budget. The first move that
        /// overshoots is split at the exact point. With a length of 5000 and moves of 3000 and
        /// 4000, the second move is split 2000 from its start. If the moves total no more than the
        /// length, nothing is split. Every block from start is cast to Move.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void SplitMovesByLength(int start, double length)
        {
            int remaining = (int) length;

            for (int i = start; i < blocks.Count; i++)
            {
                var block = blocks[i] as Move;

                remaining -= block.Segment.LengthUM;
                if (remaining >= 0)
                    continue;

                (Move, Move) moves = builderHelper.ConvertMoveIntoTwoFiber(i, block.Segment.LengthUM + remaining, true, true, BlockBuilderContext);

                List<PPBlock> splitBlocks = new List<PPBlock> {moves.Item1, moves.Item2};

                // Either half of the split may be null, and only the halves that exist replace the
                // original block.
                List<PPBlock> presentBlocks = splitBlocks.Where(b => b != null).ToList();

                blocks.Replace(i, presentBlocks);
                return;
            }
        }

        /// <summary>
        /// Rebuilds each move from start so that it begins offset into its segment and ends at
        /// GetPointFromEndByDist(-offset). The last block keeps its true end. A connecting block
        /// joins the previous end to the new start. Only Move, Cut and Retract blocks are accepted,
        /// and anything else throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void AddCorrectionMoves(int start, int contactRadius, int extendedContactRadius, int cutDistance, bool overrideSpeed, double speed, double fiberFeedrate)
        {
            CorrectionContext context = default(CorrectionContext);
            context.HasSpeedOverride = overrideSpeed;
            context.SpeedOverride = speed;
            context.ExtrusionRate = fiberFeedrate;
            context.Builder = this;

            if (!(blocks[start] is Move startLine))
                throw new Exception("mamaba muie");

            IPoint prev = startLine.Segment.StartPoint;

            int offset = contactRadius;
            // With contactRadius 1000 and extended 1500, this gives 1,000,000 + 2,250,000 -
            // 1,500,000 = 1,750,000. Connecting gaps at least this large get a Z-hop once hopping
            // is on.
            int minSquaredDistance = contactRadius * contactRadius + extendedContactRadius * extendedContactRadius - extendedContactRadius * contactRadius;
            bool hop = false;
            int zLift = 1000;
            // After a cut, the extended offset stays in force until this much segment length has
            // been travelled. For example, a cut distance of 5000 with an extended radius of 1500
            // gives 2000.
            int shortenLength = cutDistance - extendedContactRadius - extendedContactRadius;
            int travelled = 0;
            bool afterCut = false;

            int i = start;
            while (i < blocks.Count)
            {
                var block = blocks[i];
                if (block is Move move)
                {
                    var addedBlocks = new List<PPBlock>();

                    IPoint p = move.Segment.GetPointFromStartByDist(offset);

                    // The first pass starts at the segment's own start, so a connecting block is
                    // added only when the offset moves the start point.
                    if (prev != p)
                    {
                        if (hop && PolygonHelper.LengthSquared(prev, p) >= minSquaredDistance)
                        {
                            // The hop goes up at prev, across at a raised height, and back down at
                            // p. The vertical legs run at the printer's Z travel speed.
                            var up1 = prev;
                            up1.Z += zLift;

                            var up2 = p;
                            up2.Z += zLift;

                            addedBlocks.Add(blockFactory.CreateTravel(prev, up1, session.Printer.TravelSpeedZ.Total));
                            addedBlocks.Add(CreateMoveBlock(up1, up2, move.RequiredSpeed, ref context));
                            addedBlocks.Add(blockFactory.CreateTravel(up2, p, session.Printer.TravelSpeedZ.Total));
                        }
                        else
                        {
                            // Only the very first connector is built from the original move
                            // through CreateExtrudingMove. Later connectors carry only the move's
                            // required speed.
                            PPBlock block1 = i == start
                                ? CreateExtrudingMove(prev, p, move, ref context)
                                : CreateMoveBlock(prev, p, move.RequiredSpeed, ref context);

                            addedBlocks.Add(block1);
                        }
                    }

                    if (afterCut)
                    {
                        travelled += move.Segment.LengthUM;
                        if (travelled >= shortenLength)
                        {
                            offset = contactRadius;
                            afterCut = false;
                        }
                    }

                    IPoint p2;
                    if (i == blocks.Count - 1)
                        p2 = move.Segment.EndPoint;
                    else
                        p2 = move.Segment.GetPointFromEndByDist(-offset);

                    var block2 = blockFactory.CreateMove(p, p2, move.ExtrusionDeltaPlastic, move.ExtrusionDeltaFiber, move.RequiredSpeed);

                    addedBlocks.Add(block2);
                    blocks.Replace(i, addedBlocks);
                    // The index moves past every block just inserted, so the next iteration lands
                    // on the next original block.
                    i += addedBlocks.Count;

                    prev = p2;
                    LastPoint = p2;
                    continue;
                }

                if (!(block is Cut) && !(block is Retract))
                    throw new Exception("mamaba muie");

                // A cut switches to the extended offset, sets hopping from the profile and starts
                // the after-cut distance count. Hopping is never turned back off within this call.
                if (block is Cut)
                {
                    offset = extendedContactRadius;
                    hop = session.Profile.FiberDoZHopAfterCut;
                    afterCut = true;
                }

                i++;
            }
        }
    }
}
