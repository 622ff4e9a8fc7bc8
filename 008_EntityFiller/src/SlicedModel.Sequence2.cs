/*
 * Generates the Inset0 borders, the micro infill, the XP inset parts and the overhang marks. Each
 * step spreads its work over parallel tasks and then waits for them. GenerateInset0Async returns a
 * map from each micro layer's AbsoluteZUM to its BorderInset0, and the micro-infill and overhang
 * steps use that map to look up the border of the layer below. Each step advances the progress
 * tick once its tasks finish.
 */
using Aura.Engine.Util.GeometryBasics;

using Aura.Engine.Util.Services;
using EntityFiller.MicroLayer;
using MSClipperLib;

using Slicer;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EntityFiller
{
   /// <summary>
   /// Processes the Entity generation.
   /// </summary>
   public partial class SlicedModel
   {
      [ExcludeFromCodeCoverage]
      public async Task<Dictionary<int, List<List<List<IntPoint>>>>> GenerateInset0Async(GenerationService generationData, CancellationToken token = default)
      {
         Task[] tasks = MicroLayers.Select(x => Task.Run(() =>
         {
            x.GenerateInset0();
         }, token)).ToArray();

         await Task.WhenAll(tasks);

         // ToDictionary throws if two micro layers share an AbsoluteZUM. The map is keyed by
         // height, so later lookups go through a layer's AbsoluteZUM.
         Dictionary<int, List<List<List<IntPoint>>>> linkVoids = MicroLayers.ToDictionary(i => i.AbsoluteZUM, i => i.BorderInset0);

         generationData.IncrementTick();

         return linkVoids;
      }

      [ExcludeFromCodeCoverage]
      public async Task GenerateMicroInfillAsync(Dictionary<int, List<List<List<IntPoint>>>> areasInset0, GenerationService generationData, CancellationToken token = default)
      {
         List<Task> listMicroInfillTask = new List<Task>();
         // Starts at -1, so the lookup for the first Inset0 layer finds nothing and its area below
         // is null, unless some layer's AbsoluteZUM is -1.
         int lastAbsoluteZUM = -1;
         foreach (MicroLayerBase item in MicroLayers)
         {
            if (item.LayerEntity.HasFlag(LayerEntity.INSET0))
            {
               // The area below is read before Task.Run, so each task captures the border of the
               // previous Inset0 layer and not a later value of lastAbsoluteZUM. For example,
               // Inset0 layers at 200, 400 and 600 get null, the 200 border and the 400 border.
               List<List<List<IntPoint>>> areaBelow = areasInset0.ContainsKey(lastAbsoluteZUM) ? areasInset0[lastAbsoluteZUM] : null;
               Task task = Task.Run(() =>
               {
                  item.GenerateMicroinfill(areaBelow);
               }, token);
               listMicroInfillTask.Add(task);
               lastAbsoluteZUM = item.AbsoluteZUM;
            }
         }

         await Task.WhenAll(listMicroInfillTask.ToArray());

         generationData.IncrementTick();
      }

      /// <summary>
      /// To mark. this method needs to be safe for any combination of profiles and de micro adjustment algorithm
      /// </summary>
      public async Task MarkOverhangInsetsAsync(Dictionary<int, List<List<List<IntPoint>>>> areasInset0, GenerationService generationData, CancellationToken token = default)
      {
         List<Task> tasks = new List<Task>();
         int lastMacroAbsoluteZUM = -1;
         // First pass: an Inset0 layer is marked against the border of the micro layer directly
         // before it, and only when that layer is also Inset0.
         if (sessionSet.Profile.Inset0Count > 0)
         {
            foreach (MicroLayerBase item in MicroLayers)
            {
               if (item.LayerEntity.HasFlag(LayerEntity.INSET0))
               {
                  if (areasInset0.ContainsKey(lastMacroAbsoluteZUM))
                  {
                     // Offsets the border below inward by half the Inset0 extrusion width and
                     // outward by the self-support distance; for example, width 400 and distance
                     // 100 give -200 + 100 = -100.
                     var union = PolygonHelper.Offset(areasInset0[lastMacroAbsoluteZUM], (-sessionSet.Profile.Inset0EWUM / 2) + sessionSet.Profile.SelfSupportDistanceUM, 10, false);
                     tasks.AddRange(item.GetTasksForMarkSegmentsAsOverhangInset0(union, token));
                  }
               }

               // Any layer without the Inset0 flag resets the value to -1, which breaks the chain
               // for the next layer.
               lastMacroAbsoluteZUM = item.LayerEntity.HasFlag(LayerEntity.INSET0) ? item.AbsoluteZUM : -1;
            }
         }

         lastMacroAbsoluteZUM = -1;
         // Second pass, per group: the first MACRO layer is checked against the border of the
         // previous group's last layer, which must be Inset0. The macro layer itself must also be
         // Inset0 and have its own entry in the map.
         foreach (var item in listLayers)
         {
            var lastLayer = item.Last();
            var insetX = item.FirstOrDefault(i => i.LayerEntity.HasFlag(LayerEntity.MACRO));
            if (insetX != null)
            {
               if (areasInset0.ContainsKey(lastMacroAbsoluteZUM))
               {
                  if (insetX.LayerEntity.HasFlag(LayerEntity.INSET0))
                  {
                     if (areasInset0.ContainsKey(insetX.AbsoluteZUM))
                     {
                        var union = PolygonHelper.Offset(areasInset0[lastMacroAbsoluteZUM], (-sessionSet.Profile.Inset0EWUM / 2) + sessionSet.Profile.SelfSupportDistanceUM, 10, false);
                        tasks.AddRange(insetX.GetTasksForMarkSegmentsAsOverhangInsetXP(union, token));
                     }
                  }
               }
            }
            lastMacroAbsoluteZUM = lastLayer.LayerEntity.HasFlag(LayerEntity.INSET0) ? lastLayer.AbsoluteZUM : -1;
         }
         // Waits on the tasks gathered in both passes before advancing the tick.
         Task.WaitAll(tasks.ToArray());

         generationData.IncrementTick();
      }

      [ExcludeFromCodeCoverage]
      public async Task GenerateInsetXPFirstPartAsync(GenerationService generationData, System.Threading.CancellationToken token = default)
      {
         // Runs the first XP part for every macro layer in parallel.
         var listArrayTask = macroLayers.Select(x => Task.Run(() =>
         {
            x.GenerateInsetXPFirstPart();
         }, token)).ToArray();

         await Task.WhenAll(listArrayTask);
         generationData.IncrementTick();
      }

      [ExcludeFromCodeCoverage]
      public async Task GenerateInsetXPSecondPartAsync(GenerationService generationData, CancellationToken token = default)
      {
         var listArrayTask = macroLayers.Select(x => Task.Run(() =>
         {
            x.GenerateInsetXPSecondPart();
         }, token)).ToArray();

         await Task.WhenAll(listArrayTask);
         generationData.IncrementTick();
      }
   }
}
