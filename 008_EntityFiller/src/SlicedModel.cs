/*
 * Holds the model's micro layers and the groupings that the generation steps work on. The public
 * constructor stores the given list, and then InitiaLayers builds the groups. It puts the first
 * micro layer alone in the first group, splits the rest into groups through GetMacroGroups on the
 * MACRO flag, and collects every MicroLayerMacro into macroLayers. SIA and SIASpecial hold
 * per-macro-layer solid infill areas, which ApplySIAToMacroLayer writes back onto each macro
 * layer.
 */
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.Services;
using EntityFiller.Mask;
using EntityFiller.MicroLayer;
using static EntityFiller.EntityFillerHelper;
using LayersStruct.PrintLayer.ModelPrintLayer;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace EntityFiller
{
   /// <summary>
   /// Processes the Entity generation.
   /// </summary>
   public partial class SlicedModel : ISlicedModel
   {
      /// <summary>
      /// All entities of the model.
      /// </summary>
      private List<MicroLayerBase> microLayers;
      /// <summary>
      /// Its Profile decides which generation steps run, and with which counts and distances.
      /// </summary>
      private readonly SessionSet sessionSet;
      /// <summary>
      /// All macro layers.
      /// </summary>
      private List<MicroLayerMacro> macroLayers;
      /// <summary>
      /// Layers by macro layers.
      /// </summary>
      private readonly List<List<MicroLayerBase>> listLayers;

      /// <summary>
      /// All entities of the model.
      /// </summary>
      public List<MicroLayerBase> MicroLayers
      {
         get => microLayers;
         private set => microLayers = value;
      }

      /// <summary>
      /// Filled by GenerateSIAAsync with one entry per macro layer; the entries are read by
      /// position.
      /// </summary>
      public List<SIAreas> SIA { get; private set; } = new List<SIAreas>();

      [ExcludeFromCodeCoverage]
      public List<SIAreas> SIASpecial { get; private set; } = new List<SIAreas>();
      private readonly IEntityFillerHelperWrapper entityFillerHelper;

      /// <summary>
      /// Chains to the private constructor so that listLayers exists before InitiaLayers fills it.
      /// The given list is kept by reference, not copied.
      /// </summary>
      public SlicedModel(List<MicroLayerBase> microLayers, SessionSet sessionSet, IEntityFillerHelperWrapper entityFillerHelper) : this()
      {
         MicroLayers = microLayers;
         this.sessionSet = sessionSet;
         this.entityFillerHelper = entityFillerHelper;
         InitiaLayers();
      }

      private SlicedModel()
      {
         MicroLayers = new List<MicroLayerBase>();
         listLayers = new List<List<MicroLayerBase>>();
      }

      private void InitiaLayers()
      {
         // First throws on an empty list, so at least one micro layer is required.
         var current = MicroLayers.First();
         listLayers.Add(new List<MicroLayerBase>
         {
            current
         });

         var items = MicroLayers.Skip(1).ToList();
         var layers = items.GetMacroGroups(i => i.LayerEntity.HasFlag(LayerEntity.MACRO));
         listLayers.AddRange(layers);

         // Collects every MicroLayerMacro in MicroLayers order, whatever its flags.
         this.macroLayers = this.MicroLayers.OfType<MicroLayerMacro>().ToList();
      }

      /// <summary>
      /// Fills the micro layers of each macro layer.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public void FillMicroFromMacro()
      {
         foreach (var item in listLayers)
         {
            // The cast throws unless every group, including the one-layer first group, ends with a
            // MicroLayerMacro.
            MicroLayerMacro layer = (MicroLayerMacro)item.Last();

            item.OfType<MicroLayerRegular>().ToList().ForEach(i =>
            {
               i.FillMicroFromMacro(layer);
            });
         }
      }

      private void ApplySIAToMacroLayer(int index)
      {
         MicroLayerMacro layer = macroLayers[index];
         List<List<List<IntPoint>>> sums = SIA[index].Sums;
         bool doThinLayersOnTop = sessionSet.Profile.InfillPSolidDoThinLayersOnTop;
         // With no sums, the macro layer is left unchanged, AreaRes included.
         if (sums == null)
         {
            return;
         }

         if (layer.SIA == null)
         {
            layer.SIA = new List<List<List<IntPoint>>>();
         }
         layer.SIA = sums;

         if (doThinLayersOnTop)
         {
            // SIASpecial is indexed only when thin layers on top are enabled, which is the case in
            // which GenerateSIAAsync fills it.
            if (SIASpecial[index] != null)
            {
               if (SIASpecial[index].Sums != null && SIASpecial[index].Sums.Any())
               {
                  // Null or empty special sums leave SIAForMicro as it was.
                  layer.SIAForMicro = SIASpecial[index].Sums;
               }
            }
         }

         // AreaRes minus the SIA, and then minus SIAForMicro, becomes the new AreaRes through
         // ChangeAreaRes.
         List<List<List<IntPoint>>> differenceFinalResolution = PolygonHelper.Difference(layer.AreaRes, layer.SIA, 10, true, false);
         differenceFinalResolution = PolygonHelper.Difference(differenceFinalResolution, layer.SIAForMicro, 10, true, false);
         layer.ChangeAreaRes(differenceFinalResolution);
      }

      /// <summary>
      /// Holds the area sets of one macro layer. ApplySIAToMacroLayer reads Sums, and each special
      /// entry uses one cloned list for both Tops and Sums.
      /// </summary>
      public class SIAreas
      {
         /// <summary>
         /// The bottom of the layer.
         /// </summary>
         public List<List<List<IntPoint>>> Bottoms { get; set; }

         /// <summary>
         /// The top of the layer.
         /// </summary>
         public List<List<List<IntPoint>>> Tops { get; set; }

         /// <summary>
         /// The summed areas of the layer.
         /// </summary>
         public List<List<List<IntPoint>>> Sums { get; set; }
      }
   }
}
