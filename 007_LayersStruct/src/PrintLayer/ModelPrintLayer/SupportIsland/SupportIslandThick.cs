/*
 * Configures a thick support island on the regular support slot and width, and lets it be copied
 * to another height. The copy reruns the main constructor with the new height and layer index, so
 * slot, rate and speed are chosen for the new layer. It then rebuilds its geometry from the
 * source.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using SettingsDB.Enums;
using Aura.Models.Enums;
using SettingsDB.Models;

namespace LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland
{
   public class SupportIslandThick : SupportIsland
   {
      public SupportIslandThick(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
         : base(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex)
      {
         SlotP = SessionSet.SupportSlot;

         _entityType = EntityType.SUPPORT_THICK;
         _extrusionWidthUM = SessionSet.Profile.SupportEWUMRegular;

         if (layerIndex == 0)
         {
            _filamentPerMM = SessionSet.Profile.SupportExtrusionFilamentPerMMFL;
            _speed = SessionSet.Profile.FLSpeed;
         }
         else
         {
            _filamentPerMM = SessionSet.Profile.SupportExtrusionFilamentThickPerMM;
            _speed = SessionSet.Profile.SupportSpeed;
         }
      }



      [ExcludeFromCodeCoverage]
      public override ISupportIsland CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
      {
         return new SupportIslandThick(this, absoluteZUM, layerIndex);
      }

      /// <summary>
      /// Perimeters, infill and contour are each passed polygon by polygon through
      /// PolygonHelper.Clone into new lists; an empty source keeps the empty lists the base
      /// constructor made. Prepared polygons are not carried over, so the copy needs Prepare again.
      /// </summary>
      [ExcludeFromCodeCoverage]
      private SupportIslandThick(SupportIslandThick other, long absoluteZUM, int layerIndex)
         : this(other.SessionSet, other._polygonOptimizerWrapper, absoluteZUM, layerIndex)
      {
         if (other.Perimeters.TrueAny())
         {
            Perimeters = other.Perimeters.Select(p => PolygonHelper.Clone(p)).ToList();
         }

         if (other.Infill.TrueAny())
         {
            Infill = other.Infill.Select(p => PolygonHelper.Clone(p)).ToList();
         }

         if (other.Contour.TrueAny())
         {
            Contour = other.Contour.Select(p => PolygonHelper.Clone(p)).ToList();
         }
      }
   }
}
