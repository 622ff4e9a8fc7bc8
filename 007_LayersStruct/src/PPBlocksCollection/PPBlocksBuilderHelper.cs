/*
 * Static helpers that build and adjust lists of post-processor blocks while printing a layer. The
 * helpers set up the time planner and printer state from settings, split Move blocks so plastic
 * and fiber extrusion are shared by length, plan travel that detours along island contours, and
 * find wipe and seam-hide points. They also decide on retraction, order entities by nearest start
 * point, pick fan, temperature and slow-down values, and split blocks to fill the planner buffer.
 * Methods that take the builder getter change getter.Blocks in place through Replace, so any block
 * index held by a caller moves once a block before it is split into two.
 */
using Aura.Engine.PostProcessor;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.PostProcessor.Time;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using MSClipperLib;
using SettingsDB.Enums;
using SettingsDB.Models;
using SettingsDB.Settings;
using SettingsDB.Settings.PrintSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PrinterState = Aura.Engine.PostProcessor.PrinterState;
using FanData = Aura.Models.Entities.PrintData.FanData;

namespace LayersStruct.PPBlocksCollection
{
    public static class PPBlocksBuilderHelper
    {
        /// <summary>
        /// Builds a TimePlanner from printer defaults; the acceleration and jerk arrays list X, Y,
        /// Z, E and then the E value a second time, so the last two axes share the same extruder
        /// limits.
        /// </summary>
        public static TimePlanner CompatCreateTimePlanner( PrinterSettings p )
        {
            return new TimePlanner(p.DefaultAccelerationRetract.Total,
                                   p.KinematicsType.Total,
                                   new double[] { p.DefaultAccelerationX.Total, p.DefaultAccelerationY.Total, p.DefaultAccelerationZ.Total, p.DefaultAccelerationE.Total, p.DefaultAccelerationE.Total },
                                   new double[] { p.DefaultJerkX.Total, p.DefaultJerkY.Total, p.DefaultJerkZ.Total, p.DefaultJerkE.Total, p.DefaultJerkE.Total },
                                   p.BlocksBufferSize.Total );
        }
        /// <summary>
        /// The slot list and the fan list are built in the same order, plastic sessions first and
        /// then composite sessions, so the fan entry at position i belongs to the slot at position
        /// i.
        /// </summary>
        public static PrinterState CompatCreatePrinterState( SessionSet sessionSet )
        {
            return new PrinterState( _InitSlotDataList( sessionSet ), _InitFanDataList( sessionSet ) );
        }
        /// <summary>
        /// A null session collection is skipped rather than failing, so with both collections null
        /// the printer state starts with no slots; each slot keeps its extruder's XYZ offsets and
        /// is tagged PLASTIC or COMPOSITE by the collection it came from.
        /// </summary>
        private static List<SlotData> _InitSlotDataList( SessionSet p )
        {
            var result = new List<SlotData>( );
            if ( p.CurrentSessionPSEMs != null )
            {
                result.AddRange( p.CurrentSessionPSEMs.Select( x => new SlotData( x.SlotIndex,
                                                                                 SlotSlicingType.PLASTIC,
                                                                                 x.Extruder.OffsetX.Total,
                                                                                 x.Extruder.OffsetY.Total,
                                                                                 x.Extruder.OffsetZ.Total ) ) );
            }

            if ( p.CurrentSessionCSEMs != null )
            {
                result.AddRange( p.CurrentSessionCSEMs.Select( x => new SlotData( x.SlotIndex,
                                                                                 SlotSlicingType.COMPOSITE,
                                                                                 x.Extruder.OffsetX.Total,
                                                                                 x.Extruder.OffsetY.Total,
                                                                                 x.Extruder.OffsetZ.Total ) ) );
            }

            return result;
        }
        /// <summary>
        /// Adds one FanData per session entry in the slot order, without merging slots that share a
        /// fan index.
        /// </summary>
        private static List<FanData> _InitFanDataList( SessionSet p )
        {
            var result = new List<FanData>( );
            if ( p.CurrentSessionPSEMs != null )
            {
                result.AddRange( p.CurrentSessionPSEMs.Select( x => new FanData( x.Extruder.FanIndex.Total ) ) );
            }

            if ( p.CurrentSessionCSEMs != null )
            {
                result.AddRange( p.CurrentSessionCSEMs.Select( x => new FanData( x.Extruder.FanIndex.Total ) ) );
            }

            return result;
        }
        /// <summary>
        /// Splits the Move at getter.Blocks[blockIndex] at distFromStartUM; plastic is always
        /// shared by length, but fiber goes only to the pieces whose flag is set. For example, on a
        /// 1000 um move with plastic 2.0 and fiber 1.0 split at 300 with startWithFiber only, the
        /// first piece gets plastic 0.6 and fiber 0.3, and the second gets plastic 1.4 and fiber 0.
        /// </summary>
        public static (Move?, Move?) ConvertMoveIntoTwoFiber( int blockIndex, int distFromStartUM, bool startWithFiber, bool endWithFiber, PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter )
        {
            if ( !( getter.Blocks[blockIndex] is Move moveBlock ) )
                throw new Exception( "Invalid move block" );

            var firstSecond = moveBlock.Segment.SplitFromStart( distFromStartUM );

            double extrFiberAfter = startWithFiber ? moveBlock.ExtrusionDeltaFiber * distFromStartUM / moveBlock.Segment.LengthUM : 0;
            double extrFiberBefore = endWithFiber ? moveBlock.ExtrusionDeltaFiber * ( moveBlock.Segment.LengthUM - distFromStartUM ) / moveBlock.Segment.LengthUM : 0;

            double extrPlasticAfter = moveBlock.ExtrusionDeltaPlastic * distFromStartUM / moveBlock.Segment.LengthUM;
            // The second piece takes the plastic left over rather than its own ratio, so the two
            // plastic values always add up to the original amount.
            double extrPlasticBefore = moveBlock.ExtrusionDeltaPlastic - extrPlasticAfter;

            // A missing or zero-length piece comes back as null, which is why callers drop nulls
            // before they replace the block.
            var firstMove = firstSecond.Item1 != null && firstSecond.Item1.Length > 0 ? getter.BlockFactory.CreateMove( firstSecond.Item1.StartPoint, firstSecond.Item1.EndPoint, extrPlasticAfter, extrFiberAfter, moveBlock.RequiredSpeed ) : null;
            var secondMove = firstSecond.Item2 != null && firstSecond.Item2.Length > 0 ? getter.BlockFactory.CreateMove( firstSecond.Item2.StartPoint, firstSecond.Item2.EndPoint, extrPlasticBefore, extrFiberBefore, moveBlock.RequiredSpeed ) : null;

            return (firstMove, secondMove);
        }

        /// <summary>
        /// Same idea as the fiber split, but the point is found with GetPointFromStartByDist and
        /// the segment is split at it. Plastic is kept only on flagged pieces and fiber is zeroed
        /// on both. For example, on a 1000 um move with plastic 2.0 split at 700 with only
        /// startWithPlastic set, the pieces get 1.4 and 0, which is how coasting leaves the tail
        /// unextruded.
        /// </summary>
        public static (Move?, Move?) ConvertMoveIntoTwoPlastic( int blockIndex, int distFromStartUM, bool startWithPlastic, bool endWithPlastic, PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter )
        {
            if ( !( getter.Blocks[blockIndex] is Move moveBlock ) )
                throw new Exception( "Invalid move block" );

            //split segment
            var point = moveBlock.Segment.GetPointFromStartByDist( distFromStartUM );
            var (firstSegment, secondSegment) = moveBlock.Segment.Split( point );

            var extrPlasticAfter = startWithPlastic ? moveBlock.ExtrusionDeltaPlastic * distFromStartUM / moveBlock.Segment.LengthUM : 0;
            var extrPlasticBefore = endWithPlastic ? moveBlock.ExtrusionDeltaPlastic * ( moveBlock.Segment.LengthUM - distFromStartUM ) / moveBlock.Segment.LengthUM : 0;

            var firstMove = firstSegment != null && firstSegment.Length > 0 ? getter.BlockFactory.CreateMove( firstSegment.StartPoint, firstSegment.EndPoint, extrPlasticAfter, 0, moveBlock.RequiredSpeed ) : null;
            var secondMove = secondSegment != null && secondSegment.Length > 0 ? getter.BlockFactory.CreateMove( secondSegment.StartPoint, secondSegment.EndPoint, extrPlasticBefore, 0, moveBlock.RequiredSpeed ) : null;

            return (firstMove, secondMove);
        }

        /// <summary>
        /// Splits a move into a head of distFirstUM, a tail of distThirdUM and the middle that
        /// remains. The plastic and fiber for the ends are shared by length and the middle takes
        /// the rest.
        /// </summary>
        public static (Move?, Move?, Move?) ConvertMoveIntoThree( int blockIndex, int distFirstUM, int distThirdUM, bool firstWithFiber, bool secondWithFiber, bool thirdWithFiber, PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter )
        {
            if ( !( getter.Blocks[blockIndex] is Move moveBlock ) )
                throw new Exception( "Invalid move block" );

            var splitResult = moveBlock.Segment.SplitToThree( distFirstUM, distThirdUM );
            var firstSegment = splitResult.Item1;
            var secondSegment = splitResult.Item2;
            var thirdSegment = splitResult.Item3;

            double extrFiberFirst = firstWithFiber ? moveBlock.ExtrusionDeltaFiber * distFirstUM / moveBlock.Segment.LengthUM : 0;
            double extrFiberThird = thirdWithFiber ? moveBlock.ExtrusionDeltaFiber * distThirdUM / moveBlock.Segment.LengthUM : 0;
            // The middle fiber is the total minus the two end values, and an unflagged end counts
            // as 0, so its share moves into the middle. For example, total fiber 1.0 on 1000 um
            // with a 200 um unflagged head and a flagged 300 um tail gives the middle 0.7.
            double extrFiberMid = secondWithFiber ? moveBlock.ExtrusionDeltaFiber - extrFiberFirst - extrFiberThird : 0;

            double extrPlasticFirst = moveBlock.ExtrusionDeltaPlastic * distFirstUM / moveBlock.Segment.LengthUM;
            double extrPlasticThird = moveBlock.ExtrusionDeltaPlastic * distThirdUM / moveBlock.Segment.LengthUM;
            // Plastic ignores the flags. For example, 1.0 over 1000 um with ends of 200 and 300
            // gives 0.2, 0.5 and 0.3, which add up to the original amount.
            double extrPlasticMid = moveBlock.ExtrusionDeltaPlastic - extrPlasticFirst - extrPlasticThird;

            var firstMove = firstSegment != null && firstSegment.Length > 0 ? getter.BlockFactory.CreateMove( firstSegment.StartPoint, firstSegment.EndPoint, extrPlasticFirst, extrFiberFirst, moveBlock.RequiredSpeed ) : null;
            var secondMove = secondSegment != null && secondSegment.Length > 0 ? getter.BlockFactory.CreateMove( secondSegment.StartPoint, secondSegment.EndPoint, extrPlasticMid, extrFiberMid, moveBlock.RequiredSpeed ) : null;
            var thirdMove = thirdSegment != null && thirdSegment.Length > 0 ? getter.BlockFactory.CreateMove( thirdSegment.StartPoint, thirdSegment.EndPoint, extrPlasticThird, extrFiberThird, moveBlock.RequiredSpeed ) : null;

            return (firstMove, secondMove, thirdMove);
        }
        /// <summary>
        /// Walks back from indexFrom, adding Move lengths until the total first goes past distUM.
        /// It returns the index of the block where that happens and the total including that block.
        /// If the total never goes past distUM it returns -1 and the full sum, and any block that
        /// is not a Move on the way throws.
        /// </summary>
        public static (int, int) GetMoveBlockBeforeDist( int indexFrom, int distUM, List<PPBlock> blocks )
        {
            if ( indexFrom == -1 )
                return (-1, 0);

            int sumUM = 0;
            int foundIndex = -1;
            for ( int i = indexFrom; i >= 0; i-- )
            {
                if ( !( blocks[i] is Move moveBlock ) )
                    throw new Exception( "Invalid move block" );

                sumUM += moveBlock.Segment.LengthUM;

                // The comparison is <=, so a total that exactly equals distUM keeps walking. For
                // example, lengths 300, 500, 400 counted from the end with distUM 700 stop at the
                // 500 block with a total of 800.
                if ( sumUM <= distUM )
                    continue;

                foundIndex = i;
                break;
            }

            return (foundIndex, sumUM);
        }

        /// <summary>
        /// Returns the index of the last Move in the list, or -1 when there is none.
        /// </summary>
        public static int GetIndexLastMoveBlock( List<PPBlock> blocks )
        {
            int index = -1;
            for ( int i = blocks.Count - 1; i >= 0; i-- )
            {
                if ( blocks[i] is Move )
                {
                    index = i;
                    break;
                }
            }

            return index;
        }
        /// <summary>
        /// Handles the fiber cut delay. Moves within the first CutDistanceUM after indexFrom lose
        /// their fiber, every later Move gets a plastic multiplier, and the move that crosses the
        /// cut distance is split so fiber resumes exactly at that point.
        /// </summary>
        public static void CreateFiberDelay( ISEMPPComposite slotC, int indexFrom, int indexTo, PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter )
        {
            int tmpDistSumUM = 0;
            int needToSlowIndex = -1;

            for ( int i = indexFrom; i <= indexTo; i++ )
            {
                // Non-Move blocks do not count toward the distance and are left untouched.
                if ( !( getter.Blocks[i] is Move moveBlock ) )
                    continue;

                tmpDistSumUM += moveBlock.Segment.LengthUM;
                if ( needToSlowIndex == -1 )
                {
                    // A move that ends within the cut distance is swapped for a plastic-only copy;
                    // replacing one block with one block keeps all later indices valid for this
                    // loop.
                    if ( tmpDistSumUM <= slotC.ExtruderC.CutDistanceUM )
                    {
                        var newBlock = getter.BlockFactory.CreateMove( moveBlock.Segment.StartPoint, moveBlock.Segment.EndPoint, moveBlock.ExtrusionDeltaPlastic, 0, moveBlock.RequiredSpeed );
                        getter.Blocks.Replace( i, new List<PPBlock> { newBlock } );
                        continue;
                    }

                    // This Move carries the total past the cut distance; tmpDistSumUM already
                    // includes it, and its index is kept for the split below.
                    needToSlowIndex = i;
                    break;
                }
            }

            // This loop runs to the end of the block list, not just to indexTo, and it reads the
            // list again, so the plastic-only copies made above are scaled too.
            for ( int i = indexFrom; i < getter.Blocks.Count; i++ )
            {
                if ( !( getter.Blocks[i] is Move moveBlock ) )
                    continue;

                // Because this runs before the split, the two pieces made from the crossing move
                // take on the already scaled plastic amount.
                moveBlock.UpdateExtrusionDeltaPlastic( moveBlock.ExtrusionDeltaPlastic * getter.SessionSet.Profile.FiberAfterCutExtrusionMultP );
            }

            if ( needToSlowIndex != -1 )
            {
                var lastMoveBlock = (Move)getter.Blocks[needToSlowIndex];
                // The split point is measured from the start of the crossing move. For example,
                // with a 1000 um cut and moves of 600 and 800, the total is 1400 and distUM = 800
                // - (1400 - 1000) = 400, giving a 400 um fiber-free piece and then a 400 um piece
                // with half the move's fiber.
                var distUM = lastMoveBlock.Segment.LengthUM - ( tmpDistSumUM - slotC.ExtruderC.CutDistanceUM );
                var (firstMove, secondMove) = ConvertMoveIntoTwoFiber( needToSlowIndex, distUM, false, true, getter );
                // Null pieces, meaning zero length, are dropped, so the crossing move may be
                // replaced by one block or by two.
                var listDelay = new List<PPBlock> { firstMove, secondMove }.Where( x => x != null ).ToList();
                getter.Blocks.Replace( needToSlowIndex, listDelay );
            }
        }

        /// <summary>
        /// Only a Z strictly above FirstLayersHeightUM uses the normal print temperature; a Z equal
        /// to that height still gets the first-layer temperature.
        /// </summary>
        public static int GetExtruderTemperature( IMaterial material, long ZUM )
        {
            return ZUM > material.FirstLayersHeightUM
                ? material.TemperaturePrint.Total
                : material.TemperatureOnFLs.Total;
        }

        /// <summary>
        /// Returns the shorter walk along a closed contour from one point on it to another, or an
        /// empty path when both points are the same. Each point comes with the contour segment it
        /// lies on, and that segment is matched by Equals in a cloned list.
        /// </summary>
        public static List<Segment> GetShortPath( List<Segment> polygon, (IntPoint, Segment) start, (IntPoint, Segment) end )
        {
            if ( start.Item1 == end.Item1 )
                return new List<Segment>( );

            var newPolygon = polygon.Clone( );
            var startSegment = newPolygon.SingleOrDefault( seg => start.Item2.Equals( seg ) );
            var endSegment = newPolygon.SingleOrDefault( seg => end.Item2.Equals( seg ) );

            var firstSegmentIndex = newPolygon.IndexOf( startSegment );
            newPolygon.Remove( startSegment );
            // The start segment is split at its point and replaced first; the end segment's index
            // is looked up only afterwards, because that insertion can shift its position.
            var replacingFirst = SplitSegmentAndGetSubstitutions( startSegment, start.Item1 );
            newPolygon.InsertRange( firstSegmentIndex, replacingFirst );

            var secondSegmentIndex = newPolygon.IndexOf( endSegment );
            newPolygon.Remove( endSegment );
            var replacingSecond = SplitSegmentAndGetSubstitutions( endSegment, end.Item1 );
            newPolygon.InsertRange( secondSegmentIndex, replacingSecond );

            // The segment that begins at the start point is used as the rotation point. If none
            // matches, FindIndex yields -1.
            var startSegmentIndex = newPolygon.FindIndex( seg => seg.StartPoint.Equals( start.Item1 ) );

            // Rotates the list so that it begins at the start point, which the single-point
            // overload below needs because it measures both directions from index 0.
            var newReorderedList = newPolygon.ReorderList( startSegmentIndex );
            return GetShortPath( newReorderedList, end.Item1 );
        }

        /// <summary>
        /// Expects the polygon to begin at the walk's origin. It compares the forward run, from
        /// index 0 up to the first segment ending at point, with the backward run, from the last
        /// segment to the first segment starting at point, and keeps the shorter. A tie keeps the
        /// forward run.
        /// </summary>
        public static List<Segment> GetShortPath( List<Segment> polygon, IntPoint point )
        {
            var result = (new List<Segment>( ), 0L);
            for ( int i = 0; i < polygon.Count; i++ )
            {
                result.Item1.Add( polygon[i] );
                result.Item2 += polygon[i].LengthUM;
                // If no segment ends at point, the forward run covers the whole polygon.
                if ( polygon[i].EndPoint.Equals( point ) )
                    break;
            }

            var fromEnd = (new List<Segment>( ), 0L);
            for ( int i = polygon.Count - 1; i >= 0; i-- )
            {
                fromEnd.Item1.Add( polygon[i] );
                fromEnd.Item2 += polygon[i].LengthUM;
                if ( polygon[i].StartPoint.Equals( point ) )
                    break;
            }

            // For example, on a square with 1000 um sides, a point three sides ahead costs 3000
            // forward and 1000 backward, so the backward run wins.
            if ( result.Item2 > fromEnd.Item2 )
            {
                // The backward run was collected from the last segment toward point, so each
                // segment is flipped to make the path run from the origin to point.
                return fromEnd.Item1.Select( x => x.Flip( ) ).ToList( );
            }

            return result.Item1;
        }

        /// <summary>
        /// Splits a segment at a point and returns only the pieces with non-zero length, so a point
        /// at either end of the segment drops the empty piece.
        /// </summary>
        public static List<Segment> SplitSegmentAndGetSubstitutions( Segment segment, IntPoint point )
        {
            var (firstSegment, secondSegment) = segment.Split( point );
            var replacing = new List<Segment>( );

            if ( firstSegment.LengthUM != 0 )
            {
                replacing.Add( firstSegment );
            }

            if ( secondSegment.LengthUM != 0 )
            {
                replacing.Add( secondSegment );
            }

            return replacing;
        }

        /// <summary>
        /// Builds a travel path from startPoint to endPoint that goes around island borders. It
        /// finds where the straight travel line crosses the shrinked, expanded and actual island
        /// contours, orders those hits by distance from the start, and turns them into a chain of
        /// segments: straight links between contour hits and walks along a contour between two hits
        /// on the same polygon.
        /// </summary>
        public static List<Segment> GetAvoidTravelSegments( IntPoint startPoint, IntPoint endPoint, MicroLayerContours mlcCurrent )
        {
            // Each Intersection's Dist is measured from this segment's start, so sorting by Dist
            // gives the order along the travel line.
            var travelSegment = new Segment( startPoint, endPoint );

            var islandsExpanded = GetIntersectionsWithContour( mlcCurrent.IslandsExpanded, travelSegment, ContourType.EXPANDED );
            var islandsShrinked = GetIntersectionsWithContour( mlcCurrent.IslandsShrinked, travelSegment, ContourType.SHRINKED );
            var islands = GetIntersectionsWithContour( mlcCurrent.Islands, travelSegment, ContourType.ISLAND );

            var intersections = new List<Intersection>( );
            if ( Enumerable.Any( islandsShrinked ) )
                intersections.AddRange( islandsShrinked );

            if ( Enumerable.Any( islandsExpanded ) )
                intersections.AddRange( islandsExpanded );

            if ( Enumerable.Any( islands ) )
                intersections.AddRange( islands );

            // Every hit starts with a real distance, so this sort sets the travel order; the hits
            // added later are inserted directly at the front or the back and are not sorted again.
            intersections = intersections.OrderBy( x => x.Dist ).ToList( );

            var result = new List<Segment>( );
            if ( intersections.Any( ) )
            {
                var firstInt = intersections.First( );
                // When the first hit is the real island border, the path first goes backward along
                // the travel line to the first shrinked contour met, and a hit on that contour is
                // inserted at the front.
                if ( firstInt.ContourType == ContourType.ISLAND )
                {
                    var toShrink = intersections.FirstOrDefault( x => x.ContourType == ContourType.SHRINKED );
                    if ( toShrink.Polygon != null )
                    {
                        // A point one full travel length behind the start, so the back segment
                        // from it to startPoint covers the line behind the start.
                        var backIntPoint = travelSegment.GetPointFromStartByDist( -travelSegment.LengthUM );
                        var (expandedIntersection, needInvert) = GetSpecialShrinkedIntersection( intersections, toShrink, travelSegment.StartPoint, backIntPoint );
                        if ( expandedIntersection != null )
                        {
                            intersections.Insert( 0, expandedIntersection.Value );

                            if ( needInvert )
                            {
                                // When needInvert is set, toShrink is inserted a second time just
                                // before its current position, so it appears twice in the list.
                                var index = intersections.IndexOf( toShrink );
                                intersections.Insert( index, toShrink );
                            }
                        }
                    }
                }

                // The same check mirrored for the end: the list is passed reversed and a back
                // segment behind endPoint is used, so the extra shrinked hit is added at the end
                // of the list.
                var lastInt = intersections.Last( );
                if ( lastInt.ContourType == ContourType.ISLAND )
                {
                    var toShrink = intersections.LastOrDefault( x => x.ContourType == ContourType.SHRINKED );
                    if ( toShrink.Polygon != null )
                    {
                        var backIntPoint = travelSegment.GetPointFromEndByDist( -travelSegment.LengthUM );
                        var (expandedIntersection, needInvert) = GetSpecialShrinkedIntersection( intersections.GetReverse( ), toShrink, travelSegment.EndPoint, backIntPoint );
                        if ( expandedIntersection != null )
                        {
                            intersections.Add( expandedIntersection.Value );

                            if ( needInvert )
                            {
                                var index = intersections.IndexOf( toShrink );
                                intersections.Insert( index, toShrink );
                            }
                        }
                    }
                }

                // The path always begins with a straight segment from startPoint to the first hit,
                // and SetZFastWay pins every produced segment to the start Z.
                var firstSegment = new Segment( startPoint, intersections.First( ).Point );
                firstSegment.SetZFastWay( startPoint.Z );
                result.Add( firstSegment );
            }

            for ( int i = 0; i < intersections.Count - 1; i++ )
            {
                var intersection = intersections[i];
                // Hits on the real island border never start a walk or a link; they only serve for
                // the first and last checks above and are stepped over.
                if ( intersection.ContourType != ContourType.ISLAND )
                {
                    var sameIntersection = false;
                    for ( int j = i + 1; j < intersections.Count; j++ )
                    {
                        var other = intersections[j];
                        // Hits on the same polygon share one segment list, made once per polygon
                        // in GetIntersectionsWithContour, so this Equals is a reference match.
                        if ( intersection.Polygon.Equals( other.Polygon ) )
                        {
                            sameIntersection = true;
                            // A same-polygon hit that comes right after this one is not a walk
                            // target. It still sets sameIntersection, so no straight link is drawn
                            // from here, and the outer loop moves on to that adjacent hit.
                            if ( j == i + 1 )
                            {
                                continue;
                            }

                            // Walks along the contour from this hit to a later hit on the same
                            // polygon by the shorter direction.
                            var withFiber = GetShortPath( intersection.Polygon, (intersection.Point, intersection.Segment), (other.Point, other.Segment) );
                            withFiber.ForEach( seg => seg.SetZFastWay( startPoint.Z ) );
                            result.AddRange( withFiber );

                            // Moves the outer index so the next pass starts at the hit where the
                            // walk ended.
                            i = j - 1;
                            break;
                        }
                    }

                    if ( sameIntersection )
                        continue;

                    // If no later hit on this polygon exists, a straight link is drawn from the
                    // current path end to the next hit that is not on the island border, and the
                    // loop continues from that hit.
                    for ( int j = i + 1; j < intersections.Count; j++ )
                    {
                        var other = intersections[j];
                        if ( other.ContourType == ContourType.ISLAND )
                            continue;

                        var lineTo = new Segment( result.Last( ).EndPoint, other.Point );
                        lineTo.SetZFastWay( startPoint.Z );
                        result.Add( lineTo );
                        i = j - 1;
                        break;
                    }
                }
            }

            // With no intersections the path is just the direct segment; otherwise the last piece
            // runs from wherever the chain ended.
            var pointBeforeEnd = result.Any( ) ? result.Last( ).EndPoint : startPoint;

            // The last point takes endPoint's X and Y but keeps startPoint's Z, so the whole path
            // stays at one height.
            result.Add( new Segment( pointBeforeEnd, new IntPoint( endPoint.X, endPoint.Y, startPoint.Z ) ) );

            return result;
        }


        /// <summary>
        /// Builds an extra shrinked-contour hit that lies behind sourcePoint on the line, and
        /// reports through needInvert whether hits on other polygons come before the next hit on
        /// baseIntersection's polygon.
        /// </summary>
        public static (Intersection?, bool) GetSpecialShrinkedIntersection( List<Intersection> intersections, Intersection baseIntersection, IntPoint sourcePoint, IntPoint backPoint )
        {
            var startWith = intersections.IndexOf( baseIntersection );
            var diffIntersections = intersections.Skip( startWith + 1 ).ToList( );
            var find = false;
            var needInvert = false;
            for ( int i = 0; i < diffIntersections.Count; i++ )
            {
                var diffInt = diffIntersections[i];
                if ( diffInt.Polygon.Equals( baseIntersection.Polygon ) )
                {
                    find = true;
                    break;
                }

                // needInvert turns true as soon as any hit on another polygon is seen before a
                // matching hit; it also turns true when there is no later match at all but some
                // later hit exists.
                if ( !needInvert )
                    needInvert = true;
            }

            // The back segment runs from backPoint to sourcePoint, and the hit on the contour
            // nearest sourcePoint is the one used.
            var backSegment = new Segment( backPoint, sourcePoint );
            if ( baseIntersection.Polygon.HasIntersect( backSegment, out var borderIntersections ) )
            {
                if ( borderIntersections.TrueAny( ) )
                {
                    var closest = GetClosest( borderIntersections, sourcePoint );
                    // The made-up hit gets Dist = long.MaxValue and reuses the base polygon's
                    // segment list, so later same-polygon checks still match it.
                    if ( closest.Item1 != long.MaxValue )
                        return (new Intersection( long.MaxValue, closest.Item2, closest.Item3, ContourType.SHRINKED, baseIntersection.Polygon ), needInvert);
                }
            }

            return (null, false);
        }

        /// <summary>
        /// Returns the pair nearest to point by squared distance together with that squared
        /// distance. An empty list gives long.MaxValue, a default point and a null segment, and on
        /// a tie the earlier pair is kept.
        /// </summary>
        public static (long, IntPoint, Segment) GetClosest( List<(IntPoint, Segment)> pairIntersections, IntPoint point )
        {
            var result = (long.MaxValue, default(IntPoint), (Segment)null);
            foreach ( var pair in pairIntersections )
            {
                var (intPoint, segment) = pair;
                var length = IntPointHelper.LengthSquared( intPoint - point );

                if ( length >= result.Item1 )
                    continue;

                result.Item2 = intPoint;
                result.Item1 = length;
                result.Item3 = segment;
            }

            return result;
        }

        /// <summary>
        /// A single place where the travel line crosses a contour polygon. Point lies on Segment,
        /// which belongs to Polygon.
        /// </summary>
        public struct Intersection
        {
            /// <summary>
            /// The straight-line distance from the travel start to Point, or long.MaxValue for the
            /// extra hits made by GetSpecialShrinkedIntersection.
            /// </summary>
            public long Dist { get; set; }

            public IntPoint Point { get; set; }

            public Segment Segment { get; set; }

            public ContourType ContourType { get; set; }

            /// <summary>
            /// The whole contour as a segment list, shared by reference among all hits on the same
            /// polygon; same-polygon tests rely on that shared reference.
            /// </summary>
            public List<Segment> Polygon { get; set; }

            public Intersection( long dist, IntPoint point, Segment segment, ContourType contourType, List<Segment> polygon )
            {
                Dist = dist;
                Point = point;
                Segment = segment;
                ContourType = contourType;
                Polygon = polygon;
            }
        }

        public enum ContourType { SHRINKED, EXPANDED, ISLAND }

        /// <summary>
        /// The contours are nested as islands, then polygons, then points. Each polygon is turned
        /// into segments once, and every hit is recorded with its Euclidean distance from the
        /// travel start.
        /// </summary>
        public static List<Intersection> GetIntersectionsWithContour( List<List<List<IntPoint>>> contours, Segment travelSegment, ContourType contourType )
        {
            var result = new List<Intersection>( );
            foreach ( var islandsExpanded in contours )
            {
                foreach ( var polygon in islandsExpanded )
                {
                    var convertPointsToSegments = polygon.PointsToSegments( );
                    if ( !convertPointsToSegments.HasIntersect( travelSegment, out var intersections ) )
                        continue;

                    foreach ( var (intPoint, segment) in intersections )
                    {
                        var trLength = travelSegment.StartPoint - intPoint;
                        var length = IntPointHelper.Length( trLength );

                        result.Add( new Intersection( length, intPoint, segment, contourType, convertPointsToSegments ) );
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the points of a wipe that goes backward along the last run of consecutive Moves
        /// for WipeNozzleLengthUM, listed from the end of the path backward. The end point itself
        /// is not included.
        /// </summary>
        public static List<IntPoint> GetWipePoints( List<PPBlock> blocks, ISEMPPPlastic slotP )
        {
            var wipePoint = new List<IntPoint>( );
            var sum = 0;
            var indexLastMoveBlock = GetIndexLastMoveBlock( blocks );
            if ( indexLastMoveBlock == -1 )
                return wipePoint;

            if ( slotP.Plastic.WipeNozzleLengthUM <= 0 )
                return wipePoint;

            for ( int i = indexLastMoveBlock; i >= 0; i-- )
            {
                // The walk stops at the first block that is not a Move, so a run shorter than the
                // wipe length gives only the start points that were reached.
                if ( !( blocks[i] is Move  moveBlock ) )
                    break;

                sum += moveBlock.Segment.LengthUM;

                if ( sum < slotP.Plastic.WipeNozzleLengthUM )
                {
                    wipePoint.Add( moveBlock.Segment.StartPoint );
                    continue;
                }

                // For example, with a 1000 um wipe and trailing moves of 400 and 800, the start of
                // the 400 move is added, then the total is 1200, so the point 200 um from the
                // start of the 800 move is added, which is exactly 1000 um back along the path.
                var posTemp = sum - slotP.Plastic.WipeNozzleLengthUM;
                wipePoint.Add( moveBlock.Segment.GetPointFromStartByDist( posTemp ) );
                break;
            }

            return wipePoint;
        }

        /// <summary>
        /// Builds the way back from a wipe: the wipe points in reverse order, leaving out the last
        /// one where the nozzle already stands, followed by returnPoint. For example, [P1, P2, P3]
        /// gives [P2, P1, return], and a list of one or zero points gives just [return].
        /// </summary>
        public static List<IntPoint> GetWipeReturnPoints( IntPoint returnPoint, List<IntPoint> wipePolygon )
        {
            var intPoint = default(IntPoint);
            var wipeReturnPoints = new List<IntPoint>( );
            for ( int i = wipePolygon.Count - 2; i >= 0; i-- )
            {
                var newPoint = new IntPoint( wipePolygon[i] );
                wipeReturnPoints.Add( newPoint );
            }

            intPoint = new IntPoint( returnPoint );
            wipeReturnPoints.Add( intPoint );

            return wipeReturnPoints;
        }
        /// <summary>
        /// Finds a point to hide the seam inside the part. It tries a candidate two nozzle
        /// diameters from the seam, off the corner made by prevPoint, seamPoint and nextPoint, and
        /// falls back to a search based on the shrinked contours when that candidate is not inside
        /// any of them.
        /// </summary>
        public static IntPoint? TryGetHidePoint( ISEMPPPlastic slotP, MicroLayerContours mlcCurrent, IntPoint prevPoint, IntPoint seamPoint, IntPoint nextPoint )
        {
            var angle = Math.PI - IntPointHelper.GetTurnAmount( prevPoint, seamPoint, nextPoint );
            var turnHalf = angle / 2;
            // The direction from the seam toward nextPoint is rotated by half of (pi minus the
            // turn amount) to point into the corner.
            var lineToHide = IntPointHelper.GetRotated( nextPoint - seamPoint, turnHalf );
            // The vector is multiplied before it is divided by its length, so integer rounding
            // happens only once when it is scaled to 2 * NozzleDiameterUM.
            var hidePointEstimate = seamPoint + lineToHide * 2 * (long)slotP.ExtruderP.NozzleDiameterUM / IntPointHelper.Length( lineToHide );

            foreach ( var hideContour in mlcCurrent.IslandsShrinked )
            {
                if ( hidePointEstimate.IsInside( hideContour ) )
                    return hidePointEstimate;
            }

            return TryGetHidePointByShrinked( slotP, mlcCurrent, seamPoint );
        }
        /// <summary>
        /// Falls back to the nearest point on the shrinked contours. It gives up with null when
        /// there is no such point or when it is more than 8 nozzle diameters from the seam.
        /// </summary>
        public static IntPoint? TryGetHidePointByShrinked( ISEMPPPlastic slotP, MicroLayerContours mlcCurrent, IntPoint seamPoint )
        {
            var closest = mlcCurrent.IslandsShrinked.GetClosestPoint( seamPoint );
            if ( closest == null )
                return null;

            var (point, dist) = closest.Value;
            if ( dist > 8 * slotP.ExtruderP.NozzleDiameterUM )
                return null;

            var point1 = point;
            // The contour point takes the seam's Z so that the result stays on the seam's layer.
            point1.Z = seamPoint.Z;

            var newPoint = new IntPoint( seamPoint );
            var side = point1 - seamPoint;
            // Steps from the seam toward the contour point by two nozzle diameters. For example,
            // with a 400 um nozzle and the contour 2000 um away, the step is 800 um, which is
            // within the 3200 um limit. With a distance of 0 the seam itself is tested.
            if ( dist > 0 )
                newPoint += side * 2 * (long)slotP.ExtruderP.NozzleDiameterUM / dist;

            foreach ( var hideContour in mlcCurrent.IslandsShrinked )
            {
                if ( newPoint.IsInside( hideContour ) )
                    return newPoint;
            }

            // If the stepped point is not inside a contour, the contour point itself is returned.
            return point1;
        }
        /// <summary>
        /// Changes the travel into a polygon so that it ends at a hidden point near the polygon's
        /// start, and returns the extra segment from that point to the original travel end. It
        /// returns null and leaves the travel as it was when no hide point is found.
        /// </summary>
        public static Segment? GetInset0HideEnter( ISEMPPPlastic slotP, MicroLayerContours mlcCurrent, List<Segment> polygon, Segment toNewPolygon )
        {
            Segment? seg = null;
            var polygonIsClosed = polygon.First( ).StartPoint.Equals( polygon.Last( ).EndPoint );
            var firstPoint = polygon[0];
            // For an open polygon a closing segment from its last point to its first is used, so
            // the corner tested always meets at polygon[0].StartPoint.
            var lastSegment = polygonIsClosed ? polygon.Last( ) : new Segment( polygon.Last( ).EndPoint, polygon[0].StartPoint );
            var hidePoint = TryGetHidePoint( slotP, mlcCurrent, lastSegment.StartPoint, lastSegment.EndPoint, firstPoint.EndPoint );
            if ( hidePoint != null )
            {
                seg = new Segment( hidePoint.Value, toNewPolygon.EndPoint );
                // The travel segment passed in is changed in place; the caller's toNewPolygon now
                // ends at the hide point.
                toNewPolygon.EndPoint = hidePoint.Value;
            }

            return seg;
        }
        /// <summary>
        /// Finds a hide point for leaving the trailing run of Moves. The run's last move and its
        /// first move make the corner where the loop closes.
        /// </summary>
        public static IntPoint? GetInset0HideExit( List<PPBlock> blocks, ISEMPPPlastic slotP, MicroLayerContours mlcCurrent, EntityType prevEntityType, EntityType currEntityType )
        {
            var (start, indexLastMoveType) = Inset0HideExitIsEnabled( blocks, prevEntityType, currEntityType );
            if ( !start || indexLastMoveType == null )
                return null;

            var lastSelfType = (Move)blocks[indexLastMoveType.Value];
            Move lastMove = lastSelfType;
            // Walking back over consecutive Moves leaves lastMove set to the earliest Move of the
            // trailing run.
            for ( int i = indexLastMoveType.Value; i >= 0; i-- )
            {
                if ( !( blocks[i] is Move move ) )
                    break;

                lastMove = move;
            }

            Segment firstSegment;
            // If the run already closes on itself, the last move's own segment gives the corner;
            // otherwise the gap from its end back to the run's start is used.
            if ( lastMove.Segment.StartPoint.Equals( lastSelfType.Segment.EndPoint ) )
            {
                firstSegment = lastSelfType.Segment;
            }
            else
            {
                firstSegment = new Segment( lastSelfType.Segment.EndPoint, lastMove.Segment.StartPoint );
            }

            var secondSegment = lastMove.Segment;
            return TryGetHidePoint( slotP, mlcCurrent, firstSegment.StartPoint, firstSegment.EndPoint, secondSegment.EndPoint );
        }

        /// <summary>
        /// Hiding on exit applies only when printing is leaving an Inset0 entity, or staying on
        /// Inset0, with moves after the last entity marker. It returns the index of the last
        /// Move.
        /// </summary>
        public static (bool, int?) Inset0HideExitIsEnabled( List<PPBlock> blocks, EntityType prevEntityType, EntityType currEntityType )
        {
            // FindLastIndex returns -1 when no such block exists, which the comparisons below
            // treat as lying before every real index.
            var indexLastMove = blocks.FindLastIndex( p => p is Move );
            var indexLastEntityType = blocks.FindLastIndex( p => p is CurrentEntityType );

            // Leaving Inset0 for another type is allowed only when the last Move is not after the
            // last entity marker; staying on Inset0 always passes this check.
            if ( prevEntityType == EntityType.INSET0 )
            {
                if ( currEntityType != EntityType.INSET0 && indexLastMove > indexLastEntityType )
                    return (false, null);
            }
            else
            {
                // Coming from another type requires Inset0 now, and the last Move must be at or
                // after the last entity marker.
                if ( currEntityType != EntityType.INSET0 )
                    return (false, null);

                if ( indexLastMove < indexLastEntityType )
                    return (false, null);
            }

            // Even when the type checks pass, a list with no Move disables hiding.
            if ( indexLastMove == -1 )
                return (false, null);

            return (true, indexLastMove);

        }

        /// <summary>
        /// Makes the last CoastAtEndLengthUM of the trailing Moves extrude nothing. The move where
        /// that distance is reached is split, and its later piece and every Move after it have
        /// their extrusion set to zero.
        /// </summary>
        public static void DoCoastBeforeRetract( PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter, ISEMPPPlastic  slotP )
        {
            var sumDistUM = 0;
            var indexMoveBlockBeforeSum = -1;

            var lastMoveIndex = getter.Blocks.FindLastIndex( x => x is Move );
            if ( lastMoveIndex == -1 )
                return;

            for ( int i = lastMoveIndex; i >= 0; i-- )
            {
                // A block that is not a Move ends the walk with no change, so coasting never
                // reaches across other blocks.
                if ( !( getter.Blocks[i] is Move moveBlock ) )
                    return;

                sumDistUM += moveBlock.Segment.LengthUM;

                // For example, with a 500 um coast and trailing moves of 300 and 400, the total
                // reaches 700 at the 400 move, which becomes the move to split.
                if ( sumDistUM < slotP.Plastic.CoastAtEndLengthUM )
                    continue;

                indexMoveBlockBeforeSum = i;
                break;
            }

            if ( indexMoveBlockBeforeSum != -1 )
            {
                // The split point is measured from that move's start: 700 - 500 = 200 um, so its
                // first 200 um keep half of its plastic and its last 200 um and the 300 um move
                // after it carry no extrusion.
                var (firstMove, secondMove) = ConvertMoveIntoTwoPlastic( indexMoveBlockBeforeSum, sumDistUM - slotP.Plastic.CoastAtEndLengthUM, true, false, getter );
                var tmp = new List<PPBlock> { firstMove, secondMove }.Where( x => x != null ).ToList( );
                getter.Blocks.Replace( indexMoveBlockBeforeSum, tmp );

                // tmp.Count - 1 corrects lastMoveIndex for the extra block added when the split
                // made two pieces.
                for ( int i = indexMoveBlockBeforeSum + 1; i <= lastMoveIndex + tmp.Count - 1; i++ )
                {
                    if ( !( getter.Blocks[i] is Move moveAfter ) )
                        continue;

                    // Extrusion is removed by putting a new Move with the same segment and speed
                    // at the same index, not by changing the old block.
                    var moveAfterCopy = getter.BlockFactory.CreateMove( moveAfter.Segment.StartPoint, moveAfter.Segment.EndPoint, 0, 0, moveAfter.RequiredSpeed );
                    getter.Blocks[i] = moveAfterCopy;
                }
            }
        }

        /// <summary>
        /// Decides whether to retract before a travel. There must be extrusion since the last
        /// retract on this slot; climbing to a higher Z forces a retract when the profile asks for
        /// it; otherwise the travel distance is compared with the thresholds for crossing or not
        /// crossing a border.
        /// </summary>
        public static bool GetDoRetract( ISEMPPPlastic SlotP, IntPoint lastPoint, Segment firstSegment, bool travelSegmentIntersectsBorder, MicroLayerContours currentLayer, List<Segment> avoidCrossingPath, PPBlocksCollectionBuilder.IGetAllYouNeedFromBuilder getter )
        {
            // A LastExtrudeP entry of zero or less for this slot means nothing to retract,
            // whatever else is true.
            if ( getter.LastExtrudeP[SlotP.SlotIndex] <= 0 )
                return false;

            if ( lastPoint.Z < firstSegment.StartPoint.Z && getter.SessionSet.Profile.DoRetractOnLayerChange )
                return true;

            var dist = new Segment( new IntPoint( lastPoint ), new IntPoint( firstSegment.StartPoint ) ).Length;
            var hasIntersectWithBorders = travelSegmentIntersectsBorder;
            // When a path that avoids crossing exists, it replaces the straight line: crossing is
            // checked again against the real island polygons using the path's points, and the
            // distance becomes the path's total length.
            if ( hasIntersectWithBorders && avoidCrossingPath.TrueAny( ) )
            {
                hasIntersectWithBorders = false;
                var avoidCrossingPathPoints = avoidCrossingPath.SegmentsToPoints( );
                foreach ( var islandsList in currentLayer.Islands )
                {
                    foreach ( var polygon in islandsList )
                    {
                        hasIntersectWithBorders = polygon.HasIntersectAsTwoIsNotClosed( avoidCrossingPathPoints );

                        if ( hasIntersectWithBorders )
                            break;
                    }

                    if ( hasIntersectWithBorders )
                        break;
                }

                dist = avoidCrossingPath.Sum( x => x.Length );
            }

            if ( hasIntersectWithBorders )
                return dist > SlotP.Plastic.RetractMinimumTravelOnCrossing.Total;

            // A travel that crosses no border retracts only if the profile does not limit
            // retraction to crossings and the distance is longer than the no-crossing minimum.
            return !getter.SessionSet.Profile.DoRetractOnlyWhenCrossingPerimeters && dist > SlotP.Plastic.RetractMinimumTravelNoCrossing.Total;
        }

        /// <summary>
        /// Tests the travel segment against every edge of every island polygon, including the
        /// closing edge from the last point to the first, and returns on the first hit.
        /// </summary>
        public static bool HasIntersectWithBorders( Segment travelSegment, List<List<List<IntPoint>>> islands )
        {
            foreach ( var islandInt in islands )
            {
                foreach ( var polygon in islandInt )
                {
                    for ( int i = 0; i < polygon.Count - 1; i++ )
                    {
                        if ( polygon[i].HasIntersect( polygon[i + 1], travelSegment.StartPoint, travelSegment.EndPoint, out _ ) )
                            return true;
                    }

                    if ( polygon.First( ).HasIntersect( polygon.Last( ), travelSegment.StartPoint, travelSegment.EndPoint, out _ ) )
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For each island, collects the groups of entities this plastic slot prints, based on the
        /// entity flags and the slot assignment of each role. The groups come in a fixed order:
        /// cellular infill, plastic insets, Inset0, micro infill, solid micro infill, overhang
        /// micro infill, solid infill, overhang solid infill.
        /// </summary>
        public static List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderP( EntityType entities, ISEMPPPlastic slotP, List<IPrintIsland> islands, SessionSet sessionSet )
        {
            var sortedEntities = new List<List<List<IGenerateBlocks>>>( );
            foreach ( var island in islands )
            {
                var islandEntities = new List<List<IGenerateBlocks>>( );
                if ( entities.HasFlag( EntityType.INFILL_CELLULAR_P ) && sessionSet.InfillPlasticCellularSlot.SlotIndex == slotP.SlotIndex )
                {
                    if ( island.CellularInfills.TrueAny( ) )
                    {
                        var infillEntities = new List<IGenerateBlocks>( );
                        infillEntities.AddRange( island.CellularInfills );
                        islandEntities.Add( infillEntities );
                    }
                }

                if ( entities.HasFlag( EntityType.INSET_XP ) && sessionSet.InsetPlasticSlot.SlotIndex == slotP.SlotIndex )
                {
                    if ( island.InsetsXPlastic.TrueAny( ) )
                    {
                        var insetEntities = new List<IGenerateBlocks>( );
                        insetEntities.AddRange( island.InsetsXPlastic );
                        islandEntities.Add( insetEntities );
                    }
                }

                // Inset0, micro, solid micro and overhang micro infill all depend on the slot
                // being the Inset0 slot.
                if ( sessionSet.Inset0Slot.SlotIndex == slotP.SlotIndex )
                {
                    // Inset0 is added whenever the list is not null, even when it is empty, unlike
                    // the other groups, which need TrueAny.
                    if ( entities.HasFlag( EntityType.INSET0 ) && island.Insets0Plastic != null )
                    {
                        var ex0Entities = new List<IGenerateBlocks>( );
                        ex0Entities.AddRange( island.Insets0Plastic );
                        islandEntities.Add( ex0Entities );
                    }

                    if ( entities.HasFlag( EntityType.MICRO_INFILL_P ) && island.MicroInfill.TrueAny( ) )
                    {
                        var micState = new List<IGenerateBlocks>( );
                        micState.AddRange( island.MicroInfill );
                        islandEntities.Add( micState );
                    }

                    if ( entities.HasFlag( EntityType.MICRO_INFILL_P ) && island.SolidMicroInfills.TrueAny( ) )
                    {
                        var microEntity = new List<IGenerateBlocks>( );
                        microEntity.AddRange( island.SolidMicroInfills );
                        islandEntities.Add( microEntity );
                    }

                    if ( entities.HasFlag( EntityType.OVERHANG_MICRO_INFILL ) && island.OverhangMicroInfill.TrueAny( ) )
                    {
                        var microEntity = new List<IGenerateBlocks>( );
                        microEntity.AddRange( island.OverhangMicroInfill );
                        islandEntities.Add( microEntity );
                    }
                }

                if ( entities.HasFlag( EntityType.INFILL_SOLID_P ) && sessionSet.InfillSolidSlot.SlotIndex == slotP.SlotIndex )
                {
                    if ( island.SolidInfills.TrueAny( ) )
                    {
                        var infillEntities = new List<IGenerateBlocks>( );
                        infillEntities.AddRange( island.SolidInfills );
                        islandEntities.Add( infillEntities );
                    }

                    // Overhang solid infill is added only inside the solid-infill slot check, so
                    // it also needs that slot to match.
                    if ( entities.HasFlag( EntityType.OVERHANG_SOLID_INFILL ) && island.OverhangSolidInfill.TrueAny( ) )
                    {
                        var infillEntities = new List<IGenerateBlocks>( );
                        infillEntities.AddRange( island.OverhangSolidInfill );
                        islandEntities.Add( infillEntities );
                    }
                }

                // Islands with no matching group are left out, so the result lists only islands
                // this slot has work in.
                if ( islandEntities.Any( ) )
                    sortedEntities.Add( islandEntities );
            }

            return sortedEntities;
        }

        /// <summary>
        /// The fiber version of the grouping: for each island, fiber insets come first and then
        /// fiber infill, each only for the composite slot assigned to it. Islands with neither are
        /// left out.
        /// </summary>
        public static List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderPF( EntityType entities, ISEMPPComposite slotC, List<IPrintIsland> islands, SessionSet sessionSet )
        {
            var sortedEntities = new List<List<List<IGenerateBlocks>>>( );
            foreach ( var island in islands )
            {
                var islandEntities = new List<List<IGenerateBlocks>>( );

                if ( entities.HasFlag( EntityType.INSET_XF ) && slotC.SlotIndex == sessionSet.InsetFiberSlot.SlotIndex )
                {
                    if ( island.InsetsXFiber.TrueAny( ) )
                    {
                        var insetEntities = new List<IGenerateBlocks>( );
                        insetEntities.AddRange( island.InsetsXFiber );
                        islandEntities.Add( insetEntities );
                    }
                }

                if ( entities.HasFlag( EntityType.INFILL_FIBER ) && slotC.SlotIndex == sessionSet.InfillFiberSlot.SlotIndex )
                {
                    if ( island.FiberInfill.TrueAny( ) )
                    {
                        var infillEntities = new List<IGenerateBlocks>( );
                        infillEntities.AddRange( island.FiberInfill );
                        islandEntities.Add( infillEntities );
                    }
                }

                if ( islandEntities.Any( ) )
                    sortedEntities.Add( islandEntities );
            }

            return sortedEntities;
        }

        /// <summary>
        /// Returns the nearest start point among the entities by squared distance from lastPoint,
        /// or lastPoint itself when the list is empty. On a tie the earlier entity wins.
        /// </summary>
        public static IntPoint GetClosestStartPoint( List<IGenerateBlocks> entities, IntPoint lastPoint, CancellationToken cancellationToken = default )
        {
            var minLength = long.MaxValue;
            var closestStartPoint = lastPoint;
            foreach ( var entity in entities )
            {
                var startPoint = entity.GetClosestStartPoint( lastPoint, cancellationToken );
                var length = IntPointHelper.LengthSquared( lastPoint - startPoint );
                if ( length >= minLength )
                    continue;

                minLength = length;
                closestStartPoint = startPoint;
            }

            return closestStartPoint;
        }

        /// <summary>
        /// Orders islands greedily by nearest neighbour. The next island is the one whose first
        /// group offers the start point closest to lastPoint; it is prepared, and Prepare moves
        /// lastPoint, so each choice is measured from where the previous island ended.
        /// </summary>
        public static (List<IGenerateBlocks>, double) PreparePrintIslands( IPPBlocksCollectionBuilder collectionBuilder, List<List<List<IGenerateBlocks>>> printIslands, ref IntPoint lastPoint, CancellationToken cancellationToken = default )
        {
            cancellationToken.ThrowIfCancellationRequested();
            var result= new List<IGenerateBlocks>( );
            double time = 0;
            // The caller's printIslands list is used up: each chosen island is removed, so it is
            // empty when the method returns.
            while ( printIslands.Count > 0 )
            {
                var minLength = long.MaxValue;
                List<List<IGenerateBlocks>>? first = null;
                
                // search the closest island by distance
                if ( printIslands.Count > 1 )
                {
                    foreach ( var island in printIslands )
                    {
                        var length = IntPointHelper.LengthSquared( lastPoint - GetClosestStartPoint( island.First( ), lastPoint, cancellationToken ) );

                        if ( length >= minLength )
                            continue;

                        minLength = length;
                        first = island;
                    }
                }
                else
                {
                    first = printIslands.First( );
                }
                
                printIslands.Remove( first );
                
                // prepare entities inside island
                var (blocks, islTime) = PreparePrintIsland( collectionBuilder, first, ref lastPoint, cancellationToken );
                result.AddRange( blocks );
                time += islTime;
            }

            return (result, time);
        }

        /// <summary>
        /// Prepares an island's groups in their list order without reordering them, so the order
        /// set in GetEntitiesByExtruderP decides which group prints first. It passes lastPoint from
        /// one group to the next and adds up their times.
        /// </summary>
        public static (List<IGenerateBlocks>, double) PreparePrintIsland( IPPBlocksCollectionBuilder collectionBuilder, List<List<IGenerateBlocks>> printIsland, ref IntPoint lastPoint, CancellationToken cancellationToken = default )
        {
            cancellationToken.ThrowIfCancellationRequested();
            var result = new List<IGenerateBlocks>( );
            double time = 0;

            foreach ( var entityTyped in printIsland )
            {
                // prepare entities inside island
                var (blocks, islTime) = PrepareEntities( collectionBuilder, entityTyped, ref lastPoint, cancellationToken );
                result.AddRange( blocks );
                time += islTime;
            }

            return (result, time);
        }

        /// <summary>
        /// Within one group, repeatedly picks the entity whose closest start point is nearest
        /// lastPoint and prepares it. It empties the entities list and returns the entities in
        /// print order together with the sum of the times returned by Prepare.
        /// </summary>
        public static (List<IGenerateBlocks>, double) PrepareEntities( IPPBlocksCollectionBuilder collectionBuilder, List<IGenerateBlocks> entities, ref IntPoint lastPoint, CancellationToken cancellationToken = default )
        {
            cancellationToken.ThrowIfCancellationRequested();

            var result = new List<IGenerateBlocks>( );
            double time = 0;
            while ( entities.Count > 0 )
            {
                var minLength = long.MaxValue;
                IGenerateBlocks first = null;

                // search next closest by distance
                if ( entities.Count > 1 )
                {
                    foreach ( var startEntity in entities )
                    {
                        var length = IntPointHelper.LengthSquared( lastPoint - startEntity.GetClosestStartPoint( lastPoint, cancellationToken ) );
                        if ( length >= minLength )
                        {
                            continue;
                        }

                        minLength = length;
                        first = startEntity;
                    }
                }
                else
                {
                    first = entities.First( );
                }

                // The entity is recorded before Prepare is called, so the returned order matches
                // the order of preparation.
                result.Add( first );
                entities.Remove( first );

                // prepare
                time += first.Prepare( collectionBuilder, ref lastPoint, cancellationToken );
            }

            return (result, time);
        }

        /// <summary>
        /// Returns the speed factor for a layer that finishes faster than timeToSlowing. For
        /// example, timeToSlowing 10 with layerTime 4 gives 0.4, layerTime 1 is held at the 0.2
        /// floor, and any layerTime of 10 or more gives 1.0.
        /// </summary>
        public static double GetSlowCoefficient( double timeToSlowing, double layerTime )
        {
            var result = 1.0;
            //check if it is necessary to slow down
            if ( layerTime < timeToSlowing )
            {
                result = Math.Max( layerTime / timeToSlowing, .2 );
            }

            return result;
        }

        /// <summary>
        /// Composite material always uses its regular fan speed. Plastic uses the first-layers
        /// speed up to FirstLayersFanHeightUM, and above it uses the maximum speed when the layer
        /// takes LayerTimeForMaxCooling or less, otherwise the regular speed. Any other material
        /// type throws.
        /// </summary>
        public static int GetFanSpeed( double layerTime, long layerHeightUM, IMaterial material )
        {
            if ( material is CompositeSettings composite )
                return composite.RegularFanSpeed.Total;

            if ( material is PlasticSettings plastic )
            {
                var retractTime = plastic.LayerTimeForMaxCooling.Total;
                // The value compared with FirstLayersFanHeightUM is the Z passed in by
                // GetNeededFanValue; a height equal to the limit still counts as a first layer.
                if ( layerHeightUM > plastic.FirstLayersFanHeightUM )
                {
                    if ( layerTime <= retractTime )
                    {
                        return plastic.MaximumFanSpeed.Total;
                    }

                    return plastic.RegularFanSpeed.Total;
                }

                return plastic.FirstLayersFanSpeed.Total;
            }

            throw new Exception( "Invalid material" );
        }

        /// <summary>
        /// With cooling turned off for the slot's material the fan value is 0; otherwise it comes
        /// from GetFanSpeed.
        /// </summary>
        public static int GetNeededFanValue( ISEMPP slot, long ZUM, double layerTime )
        {
            var material = slot.Material;
            if ( material.EnablePrintCooling.Total )
                return GetFanSpeed( layerTime, ZUM, material );

            return 0;
        }

        /// <summary>
        /// Adds a fan command for the active slot. It is 0 when cooling is off; otherwise the
        /// block's own override is used if it has one, and the speed from material and layer time
        /// is used when it does not or when block is null.
        /// </summary>
        public static void ChangeFanSpeedIfNeed( ISEMPP newData, IPPBlocksCollectionBuilder builder, IGenerateBlocks block, long ZUM, double layerTime )
        {
            if ( newData.Material.EnablePrintCooling.Total )
            {
                if ( block != null && block.NeedOverrideFanSpeed( ) )
                {
                    builder.AddFanOnActive( block.GetFanSpeed( ) );
                }
                else
                {
                    var fanValue1 = GetNeededFanValue( newData, ZUM, layerTime );

                    builder.AddFanOnActive( fanValue1 );
                }
            }
            else
            {
                builder.AddFanOnActive( 0 );
            }
        }

        public static void ChangeExtruderIfNeed( ISEMPP newData, IWipeTower wipeTower, IPPBlocksCollectionBuilder builder )
        {
            var lastAddedSlot = builder.GetLastSlot( );
            // A change-extruder command is added only when an earlier slot exists and differs, so
            // the first slot used gets none.
            if ( lastAddedSlot != null && !lastAddedSlot.Equals( newData ) )
                builder.AddChangeExtruder( newData, wipeTower );

            var oldPrinterStateSlot = builder.PrinterState.GetSlotById( newData.SlotIndex );
            // Extrusion counters are reset once the slot's recorded consumption reaches 10,000; a
            // composite slot checks plastic and fiber separately, so either can be reset alone.
            if ( newData is ISEMPPPlastic plasticSlot && oldPrinterStateSlot.Consumption.ExtrusionAmountPlastic >= 10_000 )
                builder.AddResetExtrusionP( plasticSlot );

            if ( newData is ISEMPPComposite compositeSlot )
            {
                if ( oldPrinterStateSlot.Consumption.ExtrusionAmountPlastic >= 10_000 )
                    builder.AddResetExtrusionP( compositeSlot );

                if ( oldPrinterStateSlot.Consumption.ExtrusionAmountFiber >= 10_000 )
                    builder.AddResetExtrusionF( compositeSlot );
            }
        }

        /// <summary>
        /// Returns the index of the longest ISplitBlock from startIndex onward whose length is at
        /// least minBlockLength, or -1 if none qualifies. A tie keeps the earlier block and
        /// zero-length blocks are never picked.
        /// </summary>
        public static int GetMaxBlockLengthIndex( int startIndex, double minBlockLength, List<PPBlock> blocks )
        {
            var index = -1;
            var maxBlockLength = 0.0;
            for ( ; startIndex < blocks.Count; startIndex++ )
            {
                if ( !( blocks[startIndex] is ISplitBlock block ) )
                    continue;

                var blockLength = block.GetBlockLength( );
                if ( blockLength <= maxBlockLength )
                    continue;

                if ( blockLength < minBlockLength )
                    continue;

                index = startIndex;
                maxBlockLength = blockLength;
            }

            return index;
        }

        /// <summary>
        /// A negative remainder means the list from startIndex holds fewer planner blocks than
        /// bufferSize - 1. For example, bufferSize 16 with 10 planner blocks gives -5, so five
        /// splits are asked for.
        /// </summary>
        public static void SplitToFillBufferIfNeed( int startIndex, double minDividedBlockLength, List<PPBlock> blocks, int blocksBufferSize )
        {
            int remainder = GetRemainderForBuffer( startIndex, blocks, blocksBufferSize );
            if ( remainder < 0 )
            {
                SplitToFillBuffer( startIndex, remainder, minDividedBlockLength, blocks );
            }
        }

        /// <summary>
        /// Fills the buffer by halving the longest block that can be split, as many times as the
        /// negative remainder asks for. It stops early when no block is long enough or the split
        /// fails.
        /// </summary>
        public static void SplitToFillBuffer( int startIndex, int remainder, double minDividedBlockLength, List<PPBlock> blocks )
        {
            while ( remainder < 0 )
            {
                // A block is chosen only if it is at least twice the minimum, so each half still
                // reaches minDividedBlockLength.
                var maxBlockLengthIndex = GetMaxBlockLengthIndex( startIndex, 2 * minDividedBlockLength, blocks );
                if ( maxBlockLengthIndex < 0 )
                    return;

                var longestSplitBlock = blocks[maxBlockLengthIndex] as ISplitBlock;
                List<PPBlock> divided = null;
                if ( longestSplitBlock == null ||
                     ( divided = BlockHelper.SplitBlock( longestSplitBlock, 0.5d ) ) == null )
                {
                    return;
                }

                blocks.RemoveAt( maxBlockLengthIndex );
                blocks.InsertRange( maxBlockLengthIndex, divided );
                // Each split counts as one more block toward the buffer.
                remainder++;
            }
        }

        public static int GetRemainderForBuffer( int index, List<PPBlock> blocks, int bufferSize )
        {
            var countTimedBlocks = 0;
            while ( index < blocks.Count )
            {
                if ( blocks[index] is IPlannerBlock )
                    countTimedBlocks++;
                index++;
            }

            // Counts IPlannerBlock entries from index to the end; the +1 makes the result 0 when
            // the count is exactly bufferSize - 1.
            return countTimedBlocks - bufferSize + 1;
        }

        /// <summary>
        /// Returns the index where the bufferSize-th planner block from index is found, or
        /// blocks.Count if there are fewer. For example, with bufferSize 3 and planner blocks at 5,
        /// 7 and 9 counted from 5, it returns 9.
        /// </summary>
        public static int GetOffsetIndexByBufferSize( int index, List<PPBlock> blocks, int bufferSize )
        {
            var countTimedBlocks = 0;
            while ( index < blocks.Count )
            {
                if ( blocks[index] is IPlannerBlock )
                    countTimedBlocks++;
                if ( countTimedBlocks == bufferSize )
                    break;
                index++;
            }

            return index;
        }
    }
}
