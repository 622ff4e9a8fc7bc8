/*
 * Runs the entity-generation pipeline over the model's layers and then turns the result into print
 * layers. GeneratePrintLayersAsync awaits GenerateEntitiesAsync, which calls the generation steps
 * in a fixed order. Each step waits for its own parallel work before the next step begins, so
 * later steps see the state that earlier ones left on the shared macro and micro layers. The fiber
 * steps run only when the profile allows fiber, and overhang marking runs only when the profile
 * asks for it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.Services;
using MSClipperLib;
using Slicer;
using EntityFiller.MicroLayer;
using static EntityFiller.EntityFillerHelper;
using LayersStruct.PrintLayer.ModelPrintLayer;
using SettingsDB.Models;

namespace EntityFiller
{
   /// <summary>
   /// Processes the Entity generation.
   /// </summary>
   public partial class SlicedModel
   {
      /// <summary>
      /// Generates the print layers.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public async Task<List<IModelPrintLayer>> GeneratePrintLayersAsync(Dictionary<int, List<List<List<IntPoint>>>> areasInset0, GenerationService generationData, System.Threading.CancellationToken token = default)
      {
         // Every entity step finishes before any print layer is read.
         await GenerateEntitiesAsync(areasInset0, generationData, token);

         // Yields one print layer per entry of MicroLayers, in that order.
         return MicroLayers.Select(i => i.GetPrintLayer()).ToList();
      }

      [ExcludeFromCodeCoverage]
      private async Task GenerateEntitiesAsync(Dictionary<int, List<List<List<IntPoint>>>> areasInset0, GenerationService generationData, CancellationToken token = default)
      {
         //5. Generate timings
         await GenerateTimingsAsync(generationData, token);

         //7. Micro Infill
         await GenerateMicroInfillAsync(areasInset0, generationData, token);

         // The first XP inset part runs before the SIA is built, while the second part waits until
         // after the XF insets in the fiber branch.
         await GenerateInsetXPFirstPartAsync(generationData, token);

         await GenerateSIAAsync(generationData, token);

         if (sessionSet.Profile.AllowGenerateFiber)
         {
            await GenerateInsetXFAsync(generationData, token);

            await GenerateInsetXPSecondPartAsync(generationData, token);

            await GenerateSolidInfillBelowFiberAsync(generationData, token);
         }

         // Close plastic insets are merged only after the optional fiber steps, so any fiber
         // insets already exist at this point.
         await MergeClosePlasticInsetsAsync(generationData, token);

         //Add gap to SIA Micro
         await AddGapsToSIAAsync(token);

         await GenerateSolidInfillAsync(areasInset0, generationData, token);

         await GenerateInfillAsync(generationData, token);

         // FillMicroFromMacro takes no token, so cancellation is checked here before that
         // synchronous step runs.
         token.ThrowIfCancellationRequested();
         //7.5 fulfull the micro with macro infill.
         FillMicroFromMacro();

         if (sessionSet.Profile.GenerateOverhangInsets)
         {
            await MarkOverhangInsetsAsync(areasInset0, generationData, token);
         }
      }

      private async Task GenerateTimingsAsync(GenerationService generationData, CancellationToken token = default)
      {
         // Creates one task per layer group, and the groups run in parallel.
         List<Task> tablet = new List<Task>();
         foreach (List<MicroLayerBase> item in listLayers)
         {
            Task task = Task.Run(delegate
            {
               // Each macro layer in the group calculates its time and receives the whole group as
               // the argument.
               item.OfType<MicroLayerMacro>().ToList().ForEach(i => i.CalculateTime(item));
            }, token);
            tablet.Add(task);
         }

         await Task.WhenAll(tablet.ToArray());
      }
   }
}
