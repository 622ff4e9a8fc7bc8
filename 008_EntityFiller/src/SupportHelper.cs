/*
 * Converts native expolygon data into nested Clipper-style point lists and runs the per-microlayer
 * polygon steps for supports: square offsets of each layer outline, a running union of outlines,
 * contact areas grown from a neighbouring microlayer, and trimming by the XY clearance of nearby
 * microlayers. The microlayer methods share a list of (layer, areas) pairs indexed by position.
 * FillAbovePartArea reads each entry's predecessor, so it must run in list order. TrimSupports
 * reads WholeSupportArea and XyDistanceArea values set outside this code. GenerateContactArea and
 * TrimSupports return the given index with their result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Aura.Engine.Util.GeometryBasics;
using Aura.Models.Entities;
using MSClipperLib;
using static Aura.Engine.Util.SafeListExtension;
using static Aura.Engine.Util.GeometryBasics.PolygonHelper;

namespace EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Steps through the native expolygon array by adding index times struct size to the base
        /// pointer. Each expolygon becomes one list holding its contour first, then its holes.
        /// Empty contours and holes are dropped, and an expolygon with nothing left is omitted. A
        /// zero pointer gives an empty list.
        /// </summary>
        static List<List<List<IntPoint>>> ConvertExPolygons(nint exPolygonsPtr, Point3D centerPoint)
        {
            if (exPolygonsPtr == IntPtr.Zero)
                return new List<List<List<IntPoint>>>();

            NativeMethods.ExPolygonsC exPolygons = Marshal.PtrToStructure<NativeMethods.ExPolygonsC>(exPolygonsPtr);
            List<List<List<IntPoint>>> result = new List<List<List<IntPoint>>>();

            for (int polygonIndex = 0; polygonIndex < exPolygons.num_expolygon; polygonIndex++)
            {
                NativeMethods.ExPolygonC exPolygon = Marshal.PtrToStructure<NativeMethods.ExPolygonC>(IntPtr.Add(exPolygons.expolygon,
                    polygonIndex * Marshal.SizeOf<NativeMethods.ExPolygonC>()));
                List<List<IntPoint>> polygon = new List<List<IntPoint>>();

                List<IntPoint> contour = ConvertPolygon(exPolygon.contour, centerPoint);
                if (contour != null && contour.Count > 0)
                    polygon.Add(contour);

                for (int holeIndex = 0; holeIndex < exPolygon.num_holes; holeIndex++)
                {
                    List<IntPoint> hole = ConvertPolygon(Marshal.PtrToStructure<NativeMethods.PolygonC>(IntPtr.Add(exPolygon.holes, holeIndex
                        * Marshal.SizeOf<NativeMethods.PolygonC>())), centerPoint);
                    if (hole != null && hole.Count > 0)
                        polygon.Add(hole);
                }

                if (polygon.Count > 0)
                    result.Add(polygon);
            }

            return result;
        }

        static List<IntPoint> ConvertPolygon(NativeMethods.PolygonC polygon, Point3D centerPoint)
        {
            List<IntPoint> points = new List<IntPoint>();
            for (int pointIndex = 0; pointIndex < polygon.num_points; pointIndex++)
            {
                NativeMethods.PointC point = Marshal.PtrToStructure<NativeMethods.PointC>(IntPtr.Add(polygon.points, pointIndex
                    * Marshal.SizeOf<NativeMethods.PointC>()));
                // Native coordinates are divided by 100 and the centre is scaled by 1000. For
                // example, x = 12345 with centre X = 2 gives 123.45 + 2000 = 2123.45. Z is always
                // 0.
                points.Add(new IntPoint(point.x / 100d + centerPoint.X * 1000d, point.y / 100d + centerPoint.Y * 1000d, 0d));
            }

            return points;
        }

        /// <summary>
        /// Square-offsets the layer's outline twice, once by each distance. The layer is returned
        /// unchanged, paired with both offset areas.
        /// </summary>
        public static (SupportLayerData layer, SupportMicroLayerAreas areas) GenerateLayerOffsetsForSupports(SupportLayerData layer, int selfSupportDistance, int xyDistance)
        {
            List<List<IntPoint>> currentArea = GetOutline(layer);
            List<List<IntPoint>> selfSupportedArea = PolygonHelper.OffsetSquare(currentArea, selfSupportDistance);
            List<List<IntPoint>> xyDistance1 = PolygonHelper.OffsetSquare(currentArea, xyDistance);
            SupportMicroLayerAreas tuple = new SupportMicroLayerAreas() { SelfSupportedArea = selfSupportedArea, XyDistanceArea = xyDistance1 };
            return (layer, tuple);
        }

        public static void FillAbovePartArea(List<(SupportLayerData layer, SupportMicroLayerAreas areas)> microlayersData)
        {
            for (int i = 0; i < microlayersData.Count; i++)
            {
                // The first entry unions with null, so it gets only its own outline. Each later
                // entry unions its outline with the previous entry's accumulated area, so entry i
                // covers the outlines of entries 0 to i.
                List<List<List<IntPoint>>> area = i == 0 ? null : microlayersData[i - 1].areas.AbovePartArea;
                microlayersData[i].areas.AbovePartArea = PolygonHelper.UnionPoly(area, GetOutline(microlayersData[i].layer), true);
            }
        }

        public static (int index, List<List<List<IntPoint>>> extendedMicrolayer) GenerateContactArea(int index,
            List<List<IntPoint>> currentExtendedMicrolayerContour,
            List<List<IntPoint>> neighbourMicrolayerContour, List<List<List<IntPoint>>> excludeArea,
            List<List<List<IntPoint>>> forceArea, int supportJoinDistance, int supportExtendDistance, bool intersectWithMask = false,
            List<List<List<IntPoint>>> maskArea = null)
        {
            List<List<IntPoint>> currentArea = currentExtendedMicrolayerContour;
            // The force area is subtracted from the current contour. The result is flattened into
            // one path list, which drops its per-polygon grouping.
            if (forceArea.TrueAny())
            {
                List<List<List<IntPoint>>> difference = PolygonHelper.Difference(currentArea, forceArea, 10, true);
                currentArea = difference.SelectMany(x => x).ToList();
            }

            // Keeps the part of the neighbour contour not covered by the current area, minus any
            // exclude area. That part is grown by the join distance, optionally clipped to the
            // mask, and then grown again by the extend distance when that distance is positive.
            List<List<List<IntPoint>>> bottomMicrolayerAreaWithoutEdges
                = PolygonHelper.Difference(neighbourMicrolayerContour, currentArea, 0, true, true);
            if (excludeArea.TrueAny())
                bottomMicrolayerAreaWithoutEdges = PolygonHelper.Difference(bottomMicrolayerAreaWithoutEdges, excludeArea, 0, false, true);

            List<List<List<IntPoint>>> extendedMicrolayer = PolygonHelper.OffsetSquare(bottomMicrolayerAreaWithoutEdges, supportJoinDistance);
            if (intersectWithMask)
            {
                // maskArea is read only on this branch and defaults to null.
                extendedMicrolayer = PolygonHelper.Intersect(extendedMicrolayer, maskArea);
            }

            if (supportExtendDistance > 0)
            {
                extendedMicrolayer = PolygonHelper.OffsetSquare(extendedMicrolayer, supportExtendDistance);
            }

            return (index, extendedMicrolayer);
        }

        public static (int index, List<List<List<IntPoint>>> resultMicrolayer) TrimSupports(int index,
            List<(SupportLayerData layer, SupportMicroLayerAreas areas)> microlayersData, int airgapTop, int airgapBottom)
        {
            // Starts from the whole support area minus this microlayer's own XY clearance.
            List<List<List<IntPoint>>> supportArea = PolygonHelper.Difference(microlayersData[index].areas.WholeSupportArea, microlayersData[index].areas.XyDistanceArea, true);

            // Layer index 0 skips air-gap trimming. Otherwise the XY areas of up to airgapTop
            // later entries and airgapBottom earlier entries are subtracted, stopping at the list
            // bounds. For example, index 5 with airgapTop 2 subtracts entries 6 and 7.
            if (microlayersData[index].layer.LayerIndex != 0)
            {
                for (int i = index + 1; i <= index + airgapTop; i++)
                {
                    if (i >= microlayersData.Count)
                        break;
                    supportArea = PolygonHelper.Difference(supportArea, microlayersData[i].areas.XyDistanceArea, false);
                }

                for (int i = index - 1; i >= index - airgapBottom; i--)
                {
                    if (i < 0)
                        break;
                    supportArea = PolygonHelper.Difference(supportArea, microlayersData[i].areas.XyDistanceArea, false);
                }
            }

            return (index, supportArea);
        }
    }
}
