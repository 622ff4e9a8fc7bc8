/*
 * Groups one toolpath line's data: its Clipper integer path, its area, outer and inner polygon
 * lists, and a bounding box.
 */
using System.Collections.Generic;
using MSClipperLib;
using g3;

namespace Aura.Engine.Util.GeometryBasics;

/// <summary>
/// Record equality compares the list and set members by reference, not by their contents.
/// </summary>
public record ToolpathLine(
    int Index, 
    int LayerIndex, 
    int LineType, 
    List<IntPoint> Path, 
    List<List<IntPoint>> Area, 
    List<List<IntPoint>> Outers, 
    List<List<IntPoint>> Inners,
    SortedSet<int> OuterPathPointIds, 
    AxisAlignedBox2d Box);
