/*
 * Turns one support island, given as a set of closed IntPoint polygons, into printable content:
 * perimeter loops of segments, infill segments, and the source contour. For TREE support only the
 * island outline is turned into segment loops. Other modes build shell insets when a loop count is
 * set, then fill the innermost region with a pattern chosen by the profile through a delegate
 * lookup. The FL variant follows the same inset-then-infill path but always uses line infill at
 * full density. The two nested area classes are plain property holders for layer regions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura.Engine.Util;
using MSClipperLib;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Models;

namespace EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Selector that returns a layer's Outline, so callers can pass it wherever a Func over
        /// SupportLayerData is expected.
        /// </summary>
        private static readonly Func<SupportLayerData, List<List<IntPoint>>> GetOutline = i => i.Outline;
        
        /// <summary>
        /// Property bag for one layer's support regions; triple-nested lists hold several polygon
        /// sets, and double-nested lists hold a single set.
        /// </summary>
        public class SupportMicroLayerAreas
        {
            public List<List<List<IntPoint>>> TopContactArea { get; set; }
            public List<List<List<IntPoint>>> BottomContactArea { get; set; }
            public List<List<IntPoint>> SelfSupportedArea { get; set; }
            public List<List<List<IntPoint>>> WholeSupportArea { get; set; }
            public List<List<IntPoint>> XyDistanceArea { get; set; }
            public List<List<List<IntPoint>>> AbovePartArea { get; set; }
        }
        
        public class SupportMacroLayerAreas
        {
            public List<List<List<IntPoint>>> TopContactArea { get; set; }
            public List<List<List<IntPoint>>> MostTopContactArea { get; set; }
            public List<List<List<IntPoint>>> BottomContactArea { get; set; }
            public List<List<List<IntPoint>>> MostBottomContactArea { get; set; }
        }

        /// <summary>
        /// Builds a closed loop of segments from a polygon's points. A null polygon or one with
        /// fewer than 2 points gives an empty list rather than throwing.
        /// </summary>
        public static List<Segment> GetSegmentPolygonFromPolygon(List<IntPoint> polygon)
        {
            var segmentPolygon = new List<Segment>();

            if (polygon == null || polygon.Count < 2)
            {
                return segmentPolygon;
            }

            for (int j = 0; j < polygon.Count; j++)
            {
                var p1 = polygon[j];
                // The modulo wraps the last point back to the first, closing the loop. For [A,B,C]
                // this gives A-B, B-C, C-A. For two points it gives A-B and B-A.
                var p2 = polygon[(j + 1) % polygon.Count];
                var segment = new Segment
                {
                    StartPoint = p1,
                    EndPoint = p2
                };
                segmentPolygon.Add(segment);
            }

            return segmentPolygon;
        }

        /// <summary>
        /// Returns one segment loop per polygon, in contour order. A polygon that is too short
        /// still adds an empty inner list, so indexes line up with the contour. A null contour
        /// throws on the foreach.
        /// </summary>
        public static List<List<Segment>> GeneratePerimetersFromContour(List<List<IntPoint>> contour)
        {
            var perimeters = new List<List<Segment>>();
            foreach (var polygon in contour)
            {
                var innerPolygon = GetSegmentPolygonFromPolygon(polygon);
                perimeters.Add(innerPolygon);
            }

            return perimeters;
        }
        
        /// <summary>
        /// Chooses settings by isInterface, since interface layers have their own density, shell
        /// loop count and extrusion width. The result keeps the untouched island as Contour
        /// alongside the generated perimeters and infills.
        /// </summary>
        public static SupportIslandContent GenerateSupportIslandContent(SessionSet sessionSet, List<List<IntPoint>> supportIsland, bool isInterface, InsetPlasticHelper insetPlasticHelper, InfillHelperPlastic infillHelper)
        {
            // TREE content has only Perimeters traced straight from the island. Infills and
            // Contour stay as the empty lists set by SupportIslandContent's initializers.
            if (sessionSet.Profile.SupportFillType == SupportInfillType.TREE)
            {
                SupportIslandContent supportIslandContentTree = new SupportIslandContent
                {
                    Perimeters = GeneratePerimetersFromContour(supportIsland),
                };
                return supportIslandContentTree;
            }

            List<SupportIslandContent> supportIslandContents = new List<SupportIslandContent>();
            
            int infillDensity = isInterface ? sessionSet.Profile.SupportInterfaceFillDensity : sessionSet.Profile.SupportFillDensity;
            int shellLoops = isInterface ? sessionSet.Profile.SupportInterfaceShellLoopsCount : sessionSet.Profile.SupportShellLoopsCount;
            var extrusionWidthUM = isInterface ? sessionSet.Profile.SupportEWUMInterface : sessionSet.Profile.SupportEWUMRegular;

            var perimeters = new List<List<Segment>>();
            var polygonsListForInfill = new List<List<List<IntPoint>>>();

            List<List<List<IntPoint>>> innerInsets;
            List<List<List<IntPoint>>> outerInsets;
            List<List<List<Segment>>> innerInsetsSegment;
            List<List<List<Segment>>> outerInsetsSegment;
            
            // With shells, perimeters list outer inset loops before inner ones, and infill goes
            // only inside the inner insets so it does not overlap the shells.
            if(shellLoops > 0)
            {
                (innerInsets, innerInsetsSegment, outerInsetsSegment, outerInsets) = insetPlasticHelper.GenerateInsets(extrusionWidthUM, shellLoops, supportIsland, false, true);
                perimeters.AddRange(PolygonHelper.Flatten(outerInsetsSegment));
                perimeters.AddRange(PolygonHelper.Flatten(innerInsetsSegment));
                polygonsListForInfill.AddRange(innerInsets);
            }
            else
            {
                // With no shell loops, the whole island becomes the single region to fill.
                polygonsListForInfill.Add(supportIsland);
            }

            //create infill in every support island
            if (isInterface)
            {
                var infillPattern = sessionSet.Profile.SupportInterfaceFillType;
                // Interface lines use the regular support angle offset by 90. For example, a fill
                // angle of 45 gives 135.
                var anglePatter = sessionSet.Profile.SupportFillAngle + 90;
                // The delegate takes the regions, the width, the density, the angle, and the
                // profile's extension into perimeters, converted with ToUM. Any interface type
                // other than ZIGZAG throws here.
                var interfaceInfills = GetSupportInterfaceInfillPattern(infillPattern, infillHelper).Invoke(polygonsListForInfill, extrusionWidthUM, infillDensity, anglePatter, sessionSet.Profile.InfillExtensionIntoPerimeters.ToUM());
                // ClearPolygons runs on the infill segments before they are stored.
                PolygonHelper.ClearPolygons(interfaceInfills);
                return new SupportIslandContent
                {
                    Perimeters = perimeters,
                    Infills = interfaceInfills,
                    Contour = supportIsland
                };
            }
            else
            {
                var infillPattern = sessionSet.Profile.SupportFillType;
                var anglePatter = sessionSet.Profile.SupportFillAngle;
                // TREE cannot reach this lookup because of the early return above, so only GRID
                // and LINEAR are resolved here.
                var regularInfills = GetSupportInfillPattern(infillPattern, infillHelper).Invoke(polygonsListForInfill, extrusionWidthUM, infillDensity, anglePatter, sessionSet.Profile.InfillExtensionIntoPerimeters.ToUM());
                PolygonHelper.ClearPolygons(regularInfills);
                return new SupportIslandContent
                {
                    Perimeters = perimeters,
                    Infills = regularInfills,
                    Contour = supportIsland
                };
            }
        }

        /// <summary>
        /// Maps a regular support fill type to an infill generator. Only GRID and LINEAR are
        /// handled; any other value, including TREE, throws
        /// ArgumentOutOfRangeException. TREE never reaches this call because
        /// GenerateSupportIslandContent returns earlier for it.
        /// </summary>
        private static Func<List<List<List<IntPoint>>>, long, int, double, long, List<List<Segment>>> GetSupportInfillPattern(SupportInfillType supportInfillType, InfillHelperPlastic infillHelper)
        {
            switch (supportInfillType)
            {
                case SupportInfillType.GRID:
                    return infillHelper.GetGridInfill;
                case SupportInfillType.LINEAR:
                    return infillHelper.GetLineInfill;
                default:
                    throw new ArgumentOutOfRangeException(nameof(supportInfillType), supportInfillType, null);
            }
        }

        /// <summary>
        /// Maps an interface fill type to an infill generator. Only ZIGZAG is handled;
        /// every other value throws ArgumentOutOfRangeException.
        /// </summary>
        private static Func<List<List<List<IntPoint>>>, long, int, double, long, List<List<Segment>>> GetSupportInterfaceInfillPattern(InterfaceSupportInfillType supportInfillType, InfillHelperPlastic infillHelper)
        {
            switch (supportInfillType)
            {
                case InterfaceSupportInfillType.ZIGZAG:
                    return infillHelper.GetZigZagInfill;
                default:
                    throw new ArgumentOutOfRangeException(nameof(supportInfillType), supportInfillType, null);
            }
        }

        /// <summary>
        /// Builds content for the FL layer from its own extrusion width, while reusing the regular
        /// support shell loop count. Unlike the other builder, it has no interface branch and no
        /// TREE check.
        /// </summary>
        public static SupportIslandContent GenerateFLSupportIslandContent(SessionSet sessionSet, List<List<IntPoint>> supportIsland, InsetPlasticHelper insetPlasticHelper, InfillHelperPlastic infillHelper)
        {
            var extrusionWidthUM = sessionSet.Profile.SupportEWUMFL;
            // The angle is offset by 90 from the support fill angle and passed through
            // InfillHelperUtil.RecalculateAngle before use.
            var infillAngle = InfillHelperUtil.RecalculateAngle(sessionSet.Profile.SupportFillAngle + 90);
            var shellLoops = sessionSet.Profile.SupportShellLoopsCount;

            var perimeters = new List<List<Segment>>();
            List<List<List<IntPoint>>> polygonsListForInfill;
            
            if (shellLoops > 0)
            {
                var (innerInsets, innerInsetsSegment, outerInsetsSegment, outerInsets) = insetPlasticHelper.GenerateInsets(extrusionWidthUM, shellLoops, supportIsland, false, true);
                perimeters.AddRange(PolygonHelper.Flatten(outerInsetsSegment));
                perimeters.AddRange(PolygonHelper.Flatten(innerInsetsSegment));
                polygonsListForInfill = innerInsets;
            }
            else
            {
                polygonsListForInfill = new List<List<List<IntPoint>>> { supportIsland };
            }

            // Line infill at a fixed density of 100 is used whatever the profile's support density
            // is.
            var infillsFLL = infillHelper.GetLineInfill(polygonsListForInfill, extrusionWidthUM, 100, infillAngle, sessionSet.Profile.InfillExtensionIntoPerimeters.ToUM());

            PolygonHelper.ClearPolygons(infillsFLL);
            
            return new SupportIslandContent
            {
                Perimeters = perimeters,
                Infills = infillsFLL, 
                Contour = supportIsland
            };
        }
        
        /// <summary>
        /// Result holder for one island. Every list starts empty, so content built for TREE, which
        /// sets only Perimeters, still exposes non-null Infills and Contour.
        /// </summary>
        public class SupportIslandContent
        {
            public List<List<Segment>> Perimeters { get; set; } = new List<List<Segment>>();
            public List<List<Segment>> Infills { get; set; } = new List<List<Segment>>();
            public List<List<IntPoint>> Contour { get; set; } = new List<List<IntPoint>>();
        }
    }
}
