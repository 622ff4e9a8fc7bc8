/*
 * Configures a support island for interface paths: it draws from the interface slot at the
 * interface extrusion width, and on layer 0 it uses the first-layer filament rate and speed
 * instead of the interface values.
 */
using Aura.Engine.Util.PolygonOptimizer;
using SettingsDB.Models;
using SettingsDB.Enums;
using Aura.Models.Enums;

namespace LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland
{
   public class SupportIslandInterface : SupportIsland
   {
      public SupportIslandInterface(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
         : base(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex)
      {
         SlotP = SessionSet.InterfaceSupportSlot;

         _entityType = EntityType.SUPPORT_INTERFACE;
         _extrusionWidthUM = SessionSet.Profile.SupportEWUMInterface;

         // Layer 0 uses the profile's first-layer rate and speed, whatever the island kind.
         if (layerIndex == 0)
         {
            _filamentPerMM = SessionSet.Profile.SupportExtrusionFilamentPerMMFL;
            _speed = SessionSet.Profile.FLSpeed;
         }
         else
         {
            _filamentPerMM = SessionSet.Profile.SupportExtrusionFilamentInterfacePerMM;
            _speed = SessionSet.Profile.SupportInterfaceSpeed;
         }
      }
   }
}
