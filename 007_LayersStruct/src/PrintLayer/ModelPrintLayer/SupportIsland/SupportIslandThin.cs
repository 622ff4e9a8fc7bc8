/*
 * Configures a thin support island: it shares the regular support slot and extrusion width with
 * thick islands but uses the thin filament rate, with support speed above layer 0.
 */
using SettingsDB.Models;
using SettingsDB.Enums;
using Aura.Models.Enums;
using Aura.Engine.Util.PolygonOptimizer;

namespace LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland
{
   public class SupportIslandThin : SupportIsland
   {
      public SupportIslandThin(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
         : base(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex)
      {
         SlotP = SessionSet.SupportSlot;

         _extrusionWidthUM = SessionSet.Profile.SupportEWUMRegular;
         _entityType = EntityType.SUPPORT_THIN;

         // On layer 0, both rate and speed come from the first-layer profile values instead.
         if (layerIndex == 0)
         {
            _filamentPerMM = SessionSet.Profile.SupportExtrusionFilamentPerMMFL;
            _speed = SessionSet.Profile.FLSpeed;
         }
         else
         {
            _filamentPerMM = SessionSet.Profile.SupportExtrusionFilamentThinPerMM;
            _speed = SessionSet.Profile.SupportSpeed;
         }
      }
   }
}
