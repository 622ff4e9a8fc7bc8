using System.Collections.Generic;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using EntityFiller.MicroLayer;
using MSClipperLib;

namespace EntityFiller
{
   /// <summary>
   /// Processes the Entity generation.
   /// </summary>
   public partial class SlicedModel
   {
      /// <summary>
      /// Plastic right below and right above a fiber inset carries or covers the fiber, so the
      /// part of this macro layer's area that the fiber insets of the neighbouring macro layers
      /// occupy becomes solid infill area.
      /// </summary>
      private void MarkSegmentsWithSolidInfillBelowFlexfill(int index, Dictionary<MicroLayerBase, List<List<List<IntPoint>>>> areasOccupied)
      {
         MicroLayerMacro layer = macroLayers[index];
         if (!layer.AreaRes.TrueAny())
         {
            return;
         }

         var occupied = new List<List<List<IntPoint>>>();
         if (index > 0 && areasOccupied.TryGetValue(macroLayers[index - 1], out var below))
         {
            occupied.AddRange(below);
         }

         if (index < macroLayers.Count - 1 && areasOccupied.TryGetValue(macroLayers[index + 1], out var above))
         {
            occupied.AddRange(above);
         }

         if (!occupied.TrueAny())
         {
            return;
         }

         List<List<List<IntPoint>>> solid = PolygonHelper.Intersect(layer.AreaRes, occupied);
         if (!solid.TrueAny())
         {
            return;
         }

         layer.SIA = PolygonHelper.UnionPoly(layer.SIA, solid, true);
         layer.ChangeAreaRes(PolygonHelper.Difference(layer.AreaRes, solid, 10, true, false));
      }
   }
}
