/*
 * Cleans and clips integer-coordinate polygons held as point lists, segment lists and islands
 * (lists of polygon lists). Cleaning runs Clipper's vertex cleaning at half the requested
 * distance. _simpleClean then drops short two-point paths and lone points, and, unless told not
 * to, polygons under the perimeter and area thresholds. The list and island overloads apply the
 * single-polygon cleaner and filter out what comes back empty, while the segment variants convert
 * to points, clean, and rebuild segments in place. Intersect overloads run a Clipper intersection
 * and pass every result through CleanPolygons at the default distance, so tiny fragments of a clip
 * are discarded too.
 */
using System;
using MSClipperLib;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.GeometryBasics.Simplify;

namespace Aura.Engine.Util.GeometryBasics {
    public static partial class PolygonHelper {
        /// <summary>
        /// Default tolerance for CleanPolygons, ClearPolygon, ClearPolygons and
        /// ClearPolygonDeleteColinears; ClearPolygonDeleteSpikes defaults to ten times this, 100.
        /// </summary>
        public const int CLEAR_DISTANCE = 10;
        public const int CLEAR_DISTANCE_SUPPORT = 100;
        public const int CLEAR_DISTANCE_INSET_XP = 10;
        public const int CLEAR_DISTANCE_INSET_XF = 5;
        public const int CLEAR_DISTANCE_INFILL = 50;
        private const double CLEAN_DISTANCE_DIVISOR = 2d;
        private const int SMALL_LIMIT = 5;
        private const int LARGE_LIMIT = 15;

        /// <summary>
        /// Post-pass that mutates an already cleaned list. A two-point path is dropped only when
        /// its endpoints are closer than distanceUM, so longer two-point paths survive. Paths of
        /// three or more points go to the small-area test, and a single remaining point is dropped
        /// last.
        /// </summary>
        private static void _simpleClean( this List<IntPoint> polygon, int distanceUM, bool doNotDeleteSmallArea=false,
                int thresholdPerimeter=8000, int thresholdArea=150000 ) {
            if ( polygon.Count == 2 && ( polygon[0] - polygon[1] ).Length() < distanceUM ) {
                polygon.Clear();
            }

            if ( !doNotDeleteSmallArea && polygon.Count > 2 )
                polygon.ClearPolygonsDeleteSmallAreas( thresholdPerimeter, thresholdArea );
            
            //Points transformed into lines has less than 3 points, remove
            if ( polygon.Count == 1 ) {
                polygon.Clear();
            }
        }
        
        public static List<IntPoint> CleanPolygon( List<IntPoint> polygon, int distanceUM, bool doNotDeleteSmallArea=false,
                int thresholdPerimeter=8000, int thresholdArea=150000 ) {
            // Null or empty input is returned as the same reference.
            if ( polygon is null || !polygon.Any() ) {
                return polygon;
            }
            
            // Zero distance returns a clone with no cleaning at all, so the small-area test is
            // skipped as well.
            if ( distanceUM == 0 ) {
                return Clone( polygon );
            }

            var result = polygon;
            // Clipper gets half the distance, so the default 10 becomes a tolerance of 5. Paths of
            // one or two points bypass Clipper and are cloned, leaving _simpleClean to judge their
            // length.
            result = result.Count > 2 ? Clipper.CleanPolygon( result, distanceUM / 2.0, true ) : Clone( polygon );
            result._simpleClean( distanceUM, doNotDeleteSmallArea, thresholdPerimeter, thresholdArea );
            
            return result;
        }
        
        public static List<List<IntPoint>> CleanPolygons( this List<List<IntPoint>> polygons, int distanceUM = CLEAR_DISTANCE,
                bool doNotDeleteSmallArea=false, int thresholdPerimeter=8000, int thresholdArea=150000
        ) {
            // Zero returns the same list object, not a cleaned copy.
            if ( distanceUM == 0 ) {
                return polygons;
            }

            var cleanCopy =
                polygons.Select( polygon =>
                                         CleanPolygon( polygon, distanceUM, doNotDeleteSmallArea, thresholdPerimeter, thresholdArea )
                               )
                        .Where( polygon => polygon is { Count: > 1 } )
                        .ToList();
            return cleanCopy;
        }

        public static List<List<List<IntPoint>>> CleanPolygons( this List<List<List<IntPoint>>> islands,
                int distanceUM = CLEAR_DISTANCE, bool doNotDeleteSmallArea=false, int thresholdPerimeter=8000,
                int thresholdArea=150000
        ) {
            if ( distanceUM == 0 ) {
                return islands;
            }

            List<List<List<IntPoint>>> cleanCopy = new List<List<List<IntPoint>>>();
            // Walks from the last island to the first, so the result lists surviving islands in
            // reverse order.
            for ( int islandCount = islands.Count - 1; islandCount >= 0; islandCount-- ) {
                List<List<IntPoint>> island = islands[islandCount];
                List<List<IntPoint>>
                        cleanIslands = CleanPolygons( island, distanceUM, doNotDeleteSmallArea, thresholdPerimeter, thresholdArea );
                // An island is kept only when TrueAny holds for its cleaned polygon list.
                if ( cleanIslands.TrueAny() ) {
                    cleanCopy.Add( cleanIslands );
                }
            }

            return cleanCopy;
        }
        
        public static void ClearPolygon( this List<Segment> polygon, long distance = CLEAR_DISTANCE ) {
            if ( !polygon.TrueAny() || distance == 0 )
                return;

            // A single segment shorter than distance is removed outright; a longer one continues
            // to the Clipper step.
            if ( polygon.Count == 1 ) {
                if ( polygon[0].LengthUM < distance ) {
                    polygon.Clear();
                    return;
                }
            }

            // The chain counts as closed when it ends where it started; that flag is passed both
            // to Clipper and to PointsToSegments when rebuilding.
            bool isClosed = polygon[0].StartPoint == polygon[polygon.Count - 1].EndPoint;
            List<IntPoint> clear = Clipper.CleanPolygon( polygon.SegmentsToPoints(), distance / 2.0, isClosed );

            // The cleaned points replace the segments in place, so callers keep the same list
            // object.
            polygon.Clear();
            polygon.AddRange( clear.PointsToSegments( isClosed ) );
        }

        public static void ClearPolygons( this List<List<Segment>> polygons, long distanceUM = CLEAR_DISTANCE ) {
            if ( distanceUM == 0 ) {
                return;
            }

            // Iterating backwards lets RemoveAt delete emptied polygons without shifting entries
            // not yet visited.
            for ( int i = polygons.Count - 1; i >= 0; i-- ) {
                var polygon = polygons[i];
                polygon.ClearPolygon( distanceUM );
                polygons[i] = polygon;
                if ( polygon.Count <= 0 ) {
                    polygons.RemoveAt( i );
                }
            }
        }

        /// <summary>
        /// Reports whether three consecutive vertices form a spike narrower than the distance whose
        /// square is given; comparing squares avoids square roots. True when first and third are
        /// close, or when either outer point lies close to the opposite edge at its projection,
        /// provided the projection falls on that edge. Example: with distanceSquared 10000, points
        /// (0,0), (500,0), (50,0) give first-to-third squared 2500, so true.
        /// </summary>
        public static bool CheckForSpikes( IntPoint firstPoint, IntPoint secondPoint, IntPoint thirdIntPoint, long distanceSquared ) {
            //smallest degenerate spike that broke model: 20959 vs 10000
            if ( ( firstPoint - thirdIntPoint ).LengthSquared() < distanceSquared )
                return true;

            IntPoint r = firstPoint.ProjectPointOnLine( secondPoint, thirdIntPoint );
            if ( r.IsPointOnSegment( secondPoint, thirdIntPoint ) ) {
                if ( ( firstPoint - r ).LengthSquared() < distanceSquared )
                    return true;
            }

            r = thirdIntPoint.ProjectPointOnLine( firstPoint, secondPoint );
            //smallest degenerate spike that broke model: 17690 vs 10000
            if ( r.IsPointOnSegment( firstPoint, secondPoint ) ) {
                if ( ( thirdIntPoint - r ).LengthSquared() < distanceSquared )
                    return true;
            }

            return false;
        }

        public static void ClearPolygonDeleteSpikes( this List<IntPoint> polygon, long distance = CLEAR_DISTANCE * 10 ) {
            if ( polygon is null || !polygon.Any() ) {
                return;
            }

            // The default distance 100 gives 10000.
            var distanceSquared = distance * distance;
            for ( int i = 0; i < polygon.Count - 2; i++ ) {
                if ( CheckForSpikes( polygon[i], polygon[i + 1], polygon[i + 2], distanceSquared ) ) {
                    // Removing the middle point and stepping i back rechecks the same first point
                    // against the new following pair, so chains of spikes collapse one at a time.
                    polygon.RemoveAt( i + 1 );
                    i--;
                }
            }

            if ( polygon.Count < 2 )
                return;

            //Check the end and beginning of the poly too
            if ( CheckForSpikes( polygon[polygon.Count - 2], polygon[polygon.Count - 1], polygon[0], distanceSquared ) ) {
                polygon.RemoveAt( polygon.Count - 1 );
            }
            
            if ( polygon.Count < 2 ) {
                return;
            }

            if ( CheckForSpikes( polygon[polygon.Count - 1], polygon[0], polygon[1], distanceSquared ) ) {
                polygon.RemoveAt( 0 );
            }
        }

        public static void ClearPolygonDeleteColinears( this List<IntPoint> polygon, 
                long distance = CLEAR_DISTANCE ) {
            if ( polygon is null || !polygon.Any() ) {
                return;
            }
            
            // SimplifyUtility.DuglasPeucker runs with distance as its tolerance, and its result
            // replaces the contents in place.
            var clear = SimplifyUtility.DuglasPeucker( polygon, distance );
            polygon.Clear();
            polygon.AddRange( clear );
        }

        /// <summary>
        /// Clear the small polygons (thin slice of the object)
        /// </summary>
        public static void ClearPolygonsDeleteSmallAreas( this List<IntPoint> polygon,
                int thresholdPerimeter=8000,  int thresholdArea=150000 ) {
            if ( polygon is null || !polygon.Any() ) {
                return;
            }
            
            // The threshold is squared in int arithmetic, so it must stay at or below 46340. The
            // loop sums squared edge lengths and returns as soon as that sum passes the squared
            // threshold. With the default 8000 the limit is 64,000,000; a 300 by 300 square sums 4
            // × 90,000 = 360,000 and goes on to the area test.
            thresholdPerimeter *= thresholdPerimeter;

            IntPoint midPoint = polygon[0];
            long perimeter = 0;
            for ( int i = 1; i < polygon.Count; i++ ) {
                long distanceSquared = ( polygon[i] - midPoint ).LengthSquared();
                perimeter += distanceSquared;
                if ( perimeter > thresholdPerimeter ) {
                    return; //Not clearing, has a perimeter larger than 8,000 microns (8mm)
                }

                midPoint = polygon[i];
            }

            // Adds the closing edge from the last point back to the first.
            long remainDistanceSquared = ( polygon[polygon.Count - 1] - polygon[0] ).LengthSquared();
            perimeter += remainDistanceSquared;
            if ( perimeter > thresholdPerimeter ) {
                return;
            }

            midPoint = polygon[0];
            long area = 0;
            for ( int i = 1; i < polygon.Count; i++ ) {
                // Trapezoid form of the shoelace formula, with each term halved by truncating
                // integer division. For the square (0,0), (300,0), (300,300), (0,300) the terms
                // are 0, 0 and -90,000, and the closing term is 0. The area is therefore 90,000,
                // under the default 150,000, so the polygon is cleared.
                long areaDiff = (midPoint.Y + polygon[i].Y) * (polygon[i].X - midPoint.X) / 2;
                midPoint = polygon[i];
                area += areaDiff;
            }
            long remainAreaDiff = (polygon[polygon.Count-1].Y + polygon[0].Y) * (polygon[0].X - polygon[polygon.Count-1].X) / 2;
            area += remainAreaDiff;
            area = Math.Abs( area ); //area is signed so abs is used
            if ( area > thresholdArea ) {
                return; //Not clearing, has an area larger than 150,000 square microns (150 square-mm)
            }

            // Reached only when both measures are within their thresholds.
            polygon.Clear();
        }

        /* Clip Operations */

        public static List<List<List<IntPoint>>> Intersect( this List<List<List<IntPoint>>> firstIslands,
                List<List<List<IntPoint>>> secondIslands ) {
            // Either input null or empty yields a new empty list.
            if ( firstIslands is null || !firstIslands.Any() )
                return new List<List<List<IntPoint>>>();
            
            if ( secondIslands is null || !secondIslands.Any() )
                return new List<List<List<IntPoint>>>();

            List<List<List<IntPoint>>> result = new List<List<List<IntPoint>>>();
            /* Intersect each of the two sets of polygons */
            foreach ( var firstIsland in firstIslands ) {
                foreach ( var secondIsland in secondIslands ) {
                    var intersections = Intersect( firstIsland, secondIsland );
                    if ( intersections.Any() )
                        result.Add( intersections );
                }
            }

            result = result.SelectMany( islands => new[] { islands } ).ToList();
            return result;
        }

        public static List<List<IntPoint>> Intersect( this List<IntPoint> subject, List<List<IntPoint>> clip ) {
            Clipper clip1 = new Clipper();
            clip1.AddPath( subject, PolyType.ptSubject, true );
            clip1.AddPaths( clip, PolyType.ptClip, true );
            var solutionPolyTree = new PolyTree();
            clip1.Execute( ClipType.ctIntersection, solutionPolyTree );
            // ClosedPathsFromPolyTree flattens outer and hole contours into one list, losing their
            // nesting. CleanPolygons then applies distance 10 and small-area removal.
            var intersect = Clipper.ClosedPathsFromPolyTree( solutionPolyTree );
            return CleanPolygons( intersect );
        }

        public static List<List<IntPoint>> Intersect( this List<List<IntPoint>> subject, List<List<IntPoint>> clip ) {
            Clipper clip1 = new Clipper();
            clip1.AddPaths( subject, PolyType.ptSubject, true );
            clip1.AddPaths( clip, PolyType.ptClip, true );
            var solutionPolyTree = new PolyTree();
            clip1.Execute( ClipType.ctIntersection, solutionPolyTree );
            var intersect = Clipper.ClosedPathsFromPolyTree( solutionPolyTree );
            return CleanPolygons( intersect );
        }

        public static List<Segment> Intersect( this List<Segment> segments, List<List<IntPoint>> clip ) {
            Clipper clip1 = new Clipper();
            // Each segment becomes its own two-point open path, so Clipper clips every segment
            // independently.
            var subject = new List<List<IntPoint>>();
            foreach ( var seg in segments ) {
                subject.Add( new List<IntPoint> { seg.StartPoint, seg.EndPoint } );
            }

            clip1.AddPaths( subject, PolyType.ptSubject, false );
            clip1.AddPaths( clip, PolyType.ptClip, true );
            var solutionPolyTree = new PolyTree();
            // The subject uses positive fill and the clip uses even-odd fill, so regions inside
            // clip holes are excluded by nesting parity.
            clip1.Execute( ClipType.ctIntersection, solutionPolyTree, PolyFillType.pftPositive, PolyFillType.pftEvenOdd );
            // Open pieces shorter than 10 are cleared by _simpleClean and dropped; for example,
            // (0,0) to (5,0) does not survive.
            List<List<IntPoint>> intersect = CleanPolygons( Clipper.OpenPathsFromPolyTree( solutionPolyTree ) );
            var result = new List<Segment>();
            foreach ( var l in intersect ) {
                // Each surviving piece becomes a Segment from its first two points; a segment that
                // leaves and re-enters the clip yields several pieces.
                result.Add( new Segment( l[0], l[1] ) );
            }

            return result;
        }
    } //End of class Polygon Operations
} //End of namespace Aura.Engine.Util.GeometryBasics
