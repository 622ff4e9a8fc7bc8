/*
 * Builds the solid infill areas (SIA) of the macro layers and runs several per-macro-layer inset
 * and infill steps in parallel. GenerateSIAAsync chains three stages that share the SIA and
 * SIASpecial lists: CreateSIA per macro layer, then SumSIA per entry, and finally
 * ApplySIAToMacroLayer, which writes the sums back onto each macro layer. SIA is sorted by
 * MacroLayerIndex and is later read by position alongside macroLayers and SIASpecial. Most public
 * steps advance the progress tick of the GenerationService once their tasks finish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.Services;
using EntityFiller.MicroLayer;
using static EntityFiller.EntityFillerHelper;
using LayersStruct;
using MSClipperLib;

using Slicer;

namespace EntityFiller
{
   /// <summary>
   /// Processes the Entity generation.
   /// </summary>
   public partial class SlicedModel
   {
      [ExcludeFromCodeCoverage]
      public async Task GenerateSIAAsync(GenerationService generationData, System.Threading.CancellationToken token = default)
      {
         // The SIA stages run when the bitwise OR of the top and bottom counts is positive; for
         // example, top 3 and bottom 0 gives 3. When both counts are zero, SIA is left as it was
         // and only the tick advances.
         if ((sessionSet.Profile.InfillSTopLayerCount | sessionSet.Profile.InfillSBottomLayerCount) > 0)
         {
            await GenerateToplessAndBottomlessAreaAsync(token);

            await MarkSolidInfillAreasAsync(token);

            await ApplySIAToMacroLayersAsync(token);
         }

         generationData.IncrementTick();
      }

      [ExcludeFromCodeCoverage]
      private async Task GenerateToplessAndBottomlessAreaAsync(CancellationToken token = default)
      {
         int topLayerCount = sessionSet.Profile.InfillSTopLayerCount;
         int bottomLayerCount = sessionSet.Profile.InfillSBottomLayerCount;
         List<Task<SIAAreasByMacroLayersFP>> tasks = new List<Task<SIAAreasByMacroLayersFP>>();
         for (int i = 0; i < macroLayers.Count; i++)
         {
            // Copies the loop variable so that each closure keeps its own index, because a
            // for-loop variable is shared across iterations.
            int index = i;
            Task<SIAAreasByMacroLayersFP> task = Task.Run(() =>
            {
               return entityFillerHelper.CreateSIA(index, macroLayers, topLayerCount, bottomLayerCount);
            }, token);
            tasks.Add(task);
         }

         SIAAreasByMacroLayersFP[] results = await Task.WhenAll(tasks);

         // Task.WhenAll already returns results in task order. Sorting by MacroLayerIndex fixes
         // the order in which the SIA entries are later paired by position with macroLayers and
         // SIASpecial.
         SIA = results.ToList().OrderBy(i => i.MacroLayerIndex).Select(i => i.SIA).ToList();

         if (sessionSet.Profile.InfillPSolidDoThinLayersOnTop)
         {
            foreach (var item in SIA)
            {
               // Each special entry gets its own clone of Tops and uses it as both Tops and Sums,
               // so later edits to the SIA polygons do not reach it. A null entry or null Tops
               // yields null for both, and one entry is appended per SIA entry to keep positions
               // aligned.
               var tops = item?.Tops == null ? null : PolygonHelper.Clone(item.Tops);
               SIASpecial.Add(new SIAreas
               {
                  Tops = tops,
                  Sums = tops
               });
            }
         }
      }

      [ExcludeFromCodeCoverage]
      private async Task MarkSolidInfillAreasAsync(CancellationToken token = default)
      {
         var tasks = new List<Task>();

         for (int i = 0; i < SIA.Count; i++)
         {
            int index = i;
            // Each task passes the whole SIA list together with its own index and the top and
            // bottom counts to SumSIA.
            var task = Task.Run(() =>
            {
               entityFillerHelper.SumSIA(index, SIA, macroLayers, sessionSet.Profile.InfillSTopLayerCount, sessionSet.Profile.InfillSBottomLayerCount);
            }, token);
            tasks.Add(task);
         }
         // Blocks until every sum is done, so the removal pass below starts on finished sums.
         Task.WaitAll(tasks.ToArray());

         if (sessionSet.Profile.InfillPSolidDoThinLayersOnTop)
         {
            // Create new items in infill solid.
            tasks.Clear();
            for (int i = 0; i < SIA.Count; i++)
            {
               int index = i;
               var task = Task.Run(() =>
               {
                  // Takes the special areas out of the SIA entry at the same position.
                  entityFillerHelper.RemoveSpecialSIAFromSIA(index, SIASpecial, SIA);
               }, token);
               tasks.Add(task);
            }
            Task.WaitAll(tasks.ToArray());
         }
      }

      [ExcludeFromCodeCoverage]
      private async Task ApplySIAToMacroLayersAsync(CancellationToken token = default)
      {
         var tasks = new List<Task>();

         for (int i = 0; i < SIA.Count; i++)
         {
            int index = i;
            var task = Task.Run(() =>
            {
               ApplySIAToMacroLayer(index);
            }, token);
            tasks.Add(task);
         }

         await Task.WhenAll(tasks);
      }

      [ExcludeFromCodeCoverage]
      public async Task GenerateInsetXFAsync(GenerationService generationData, CancellationToken token = default)
      {
         List<Task> tasks = new List<Task>();
         foreach (var item in macroLayers)
         {
            var task = Task.Run(() =>
            {
               item.GenerateInsetXF();
            });
            tasks.Add(task);
         }

         await Task.WhenAll(tasks);

         generationData.IncrementTick();
      }

      [ExcludeFromCodeCoverage]
      public async Task MergeClosePlasticInsetsAsync(GenerationService generationData, System.Threading.CancellationToken token = default)
      {
         List<Task> tasksMacro = new List<Task>();
         foreach (var item in macroLayers)
         {
            // macroLayers holds every MicroLayerMacro, but only those also flagged MACRO merge
            // insets, each one using its own SessionSet.
            if (item.LayerEntity.HasFlag(LayerEntity.MACRO))
            {
               var task = Task.Run(() =>
               {
                  item.MergeCloseInsets(item.SessionSet);
               }, token);
               tasksMacro.Add(task);
            }
         }

         await Task.WhenAll(tasksMacro);

         generationData.IncrementTick();
      }

      /// <summary>
      /// Mark, verify and mark below and above.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public async Task GenerateSolidInfillBelowFiberAsync(GenerationService generationData, System.Threading.CancellationToken token = default)
      {
         // Occupied areas are summed once over all macro layers before the parallel pass, so every
         // task reads the same precomputed result.
         var areasOccupied = entityFillerHelper.SumAreaOcupies(macroLayers);
         var tasks = new List<Task>();

         for (int i = 0; i < macroLayers.Count; i++)
         {
            int index = i;
            var task = Task.Run(() =>
            {
               MarkSegmentsWithSolidInfillBelowFlexfill(index, areasOccupied);
            }, token);
            tasks.Add(task);
         }

         await Task.WhenAll(tasks);

         generationData.IncrementTick();
      }

      [ExcludeFromCodeCoverage]
      public async Task AddGapsToSIAAsync(CancellationToken token = default)
      {
         List<Task> tasks = new List<Task>();
         foreach (var item in macroLayers)
         {
            var task = Task.Run(() =>
            {
               item.AddGapsToSIA();
            }, token);
            tasks.Add(task);
         }

         await Task.WhenAll(tasks);
      }
   }
}
