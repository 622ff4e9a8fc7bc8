/*
 * Plain data holder for one layer: an index settable only at initialization, a mutable Z value,
 * and three collections whose items are polygon sets made of IntPoint lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MSClipperLib;
using Unity;

namespace Aura.Engine.Util.GeometryBasics
{
    [ExcludeFromCodeCoverage]
    public class MicroLayerContours
    {
        public int Index { get; init; }
        public int AbsoluteZUM { get; set; }
        public List<List<List<IntPoint>>> Islands { get; set; }
        public List<List<List<IntPoint>>> IslandsExpanded { get; set; }
        public List<List<List<IntPoint>>> IslandsShrinked { get; set; }
    }
}
