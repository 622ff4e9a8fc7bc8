using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.GeometryBasics;
using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using MSClipperLib;

namespace EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase
    {
        /// <summary>
        /// Marks the stretches of the loops that lie outside the border of the layer below with
        /// the profile's overhang inset speed and flow multiplier.
        /// </summary>
        protected void MarkSegmentsAsOverhang(List<List<List<Segment>>> loops, List<List<List<IntPoint>>> border)
        {
            _entityFillerHelper.MarkSegmentsAsOverhang(loops, border, SessionSet.Profile.OverhangInsetPSpeed, SessionSet.Profile.OverhangInsetPFlowMultiplier);
        }

        /// <summary>
        /// Marks the outer and inner loops of every plastic inset; a layer without insets is left
        /// alone.
        /// </summary>
        protected void MarkSegmentsAsOverhang(List<IInsetXPlastic> insets, List<List<List<IntPoint>>> border)
        {
            if (insets == null)
            {
                return;
            }

            foreach (var inset in insets)
            {
                MarkSegmentsAsOverhang(inset.Outers, border);
                MarkSegmentsAsOverhang(inset.Inners, border);
            }
        }

        /// <summary>
        /// Marks the loops of every fiber inset; a layer without fiber insets is left alone.
        /// </summary>
        protected void MarkSegmentsAsOverhang(List<IInsetXFiber> insets, List<List<List<IntPoint>>> border)
        {
            if (insets == null)
            {
                return;
            }

            foreach (var inset in insets)
            {
                MarkSegmentsAsOverhang(new List<List<List<Segment>>> { inset.Polygons.Select(p => p.Polygon).ToList() }, border);
            }
        }
    }
}
