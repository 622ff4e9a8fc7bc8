/*
 * Generates solid infill and regular infill for the model's layers. Both public steps first copy
 * each macro layer's AreaRes onto the regular micro layers of its group, then run per-layer work
 * in parallel and advance the progress tick. Solid infill also receives the Inset0 border of the
 * latest earlier layer that carries both the Inset0 and INFILL_P flags. Regular infill receives
 * the MacroLayerIndex of its group's last layer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util.Services;
using EntityFiller.MicroLayer;
using MSClipperLib;

using Slicer;

namespace EntityFiller
{
   /// <summary>
   /// Processes the Entity generation.
   /// </summary>
   public partial class SlicedModel
   {
      /// <summary>
      /// Generates the solid infill.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public async Task GenerateSolidInfillAsync(Dictionary<int, List<List<List<IntPoint>>>> areasInset0, GenerationService generationData, CancellationToken token = default)
      {
         foreach (var item in macroLayers)
         {
            // Single throws unless exactly one group contains the macro layer.
            var entryList = listLayers.Single(i => i.Contains(item)); //Get the all entities for the macroLayer
            if (entryList != null)
            {
               // All regular members of the group take the macro's AreaRes before any of them adds
               // infill in the SIA for that macro layer.
               entryList.OfType<MicroLayerRegular>().ToList().ForEach(i =>
               {
                  i.ChangeAreaRes(item.AreaRes);
               });
            }

            if (entryList != null)
            {
               entryList.OfType<MicroLayerRegular>().ToList().ForEach(i =>
               {
                  i.AddInfillInSIAViaGridTetragridFiber(item);
               });
            }
         }

         List<Task> tasks = new List<Task>();
         int lastAbsoluteZUM = -1;
         foreach (var layerGroup in listLayers)
         {
            // Holds the LayerIndex of the group's first Inset0 layer and of its first INFILL_P
            // layer, or -1 when the group has no such layer.
            int firstPlasticLayerIndex = layerGroup.FirstOrDefault(i => i.LayerEntity.HasFlag(LayerEntity.INSET0))?.LayerIndex ?? -1;
            int firstFiberLayerIndex = layerGroup.FirstOrDefault(i => i.LayerEntity.HasFlag(LayerEntity.INFILL_P))?.LayerIndex ?? -1;
            foreach (var item in layerGroup)
            {
               // INFILL_P layers always get solid infill, while Inset0 layers get it only when the
               // profile puts thin solid layers on top.
               if (item.LayerEntity.HasFlag(LayerEntity.INFILL_P)
                  || (item.LayerEntity.HasFlag(LayerEntity.INSET0) && item.SessionSet.Profile.InfillPSolidDoThinLayersOnTop))
               {
                  // The area below is read before Task.Run, so each task keeps the value it had at
                  // this point.
                  List<List<List<IntPoint>>> areaBelow = areasInset0.ContainsKey(lastAbsoluteZUM) ? areasInset0[lastAbsoluteZUM] : null;
                  Task task = Task.Run(() =>
                  {
                     item.GenerateSolidInfill(areaBelow, firstPlasticLayerIndex, firstFiberLayerIndex, item.SessionSet, item.LayerEntity);
                  }, token);
                  tasks.Add(task);
               }

               // Only a layer flagged both Inset0 and INFILL_P becomes the area below for later
               // layers. Because this update comes after the task is created, a layer never
               // receives its own border.
               if (item.LayerEntity.HasFlag(LayerEntity.INSET0) && item.LayerEntity.HasFlag(LayerEntity.INFILL_P))
               {
                  lastAbsoluteZUM = item.AbsoluteZUM;
               }
            }
         }

         Task.WaitAll(tasks.ToArray());

         generationData.IncrementTick();
      }

      /// <summary>
      /// Provides the areas that need enterily Sequence3 filled.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public async Task GenerateInfillAsync(GenerationService generationData, CancellationToken token = default)
      {
         foreach (var item in macroLayers)
         {
            // Finds the group that holds the macro layer; if no group holds it, its regular
            // members are left unchanged.
            var microsFromMacro = listLayers.FirstOrDefault(i => i.Contains(item));

            if (microsFromMacro != null)
            {
               microsFromMacro.OfType<MicroLayerRegular>().ToList().ForEach(i =>
               {
                  i.ChangeAreaRes(item.AreaRes);
               });
            }
         }

         List<Task> tasks = new List<Task>();
         foreach (var item in MicroLayers)
         {
            Task task = Task.Run(() =>
            {
               // Each layer gets the MacroLayerIndex of the last layer in its group; for example,
               // every member of a group ending with macro index 5 gets 5.
               item.GenerateInfill(listLayers.First(i => i.Contains(item)).Last().MacroLayerIndex);
            }, token);
            tasks.Add(task);
         }

         await Task.WhenAll(tasks);

         generationData.IncrementTick();
      }
   }
}
