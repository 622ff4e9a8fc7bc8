/*
 * Holds the sliced print layers grouped in macro layers and drives them against a shared blocks
 * builder. PrepareAsync splits the flattened layer list into batches prepared in parallel.
 * GenerateBlocksToCollection walks every layer in order, framed by a layer count and by start and
 * end preparation.
 */
namespace LayersStruct
{
    using Aura.Engine.Util.Services;
    using LayersStruct.PPBlocksCollection;
    using LayersStruct.PrintLayer;
    using MSClipperLib;
    using SettingsDB.Models;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Aura.Util.Extensions;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PrintLayersCollection : IPrintLayersCollection
    {
        /// <summary>
        /// PrintLayersMacros returns this same list, so changes made through either are seen by
        /// both.
        /// </summary>
        private readonly List<PrintLayerMacro> printLayers;
        private readonly SessionSet sessionSet;

        /// <inheritdoc />
        public List<PrintLayerMacro> PrintLayersMacros => this.printLayers;


        /// <summary>
        ///     Initializes a new instance of the <see cref="PrintLayersCollection" /> class.
        /// </summary>
        /// <param name="sessionSet">The session set.</param>
        public PrintLayersCollection(SessionSet sessionSet, List<PrintLayerMacro> printLayers)
        {
            this.printLayers = printLayers;
            this.sessionSet = sessionSet;
        }

        /// <inheritdoc />
        public void GenerateBlocksToCollection(
            ref IPPBlocksCollectionBuilder collectionBuilder,
            GenerationService generationData,
            CancellationToken token = default)
        {
            // Total layers across all macros: macros of 3 and 2 layers report 5.
            collectionBuilder.AddLayerCount(this.PrintLayersMacros.Sum(p => p.PrintLayers.Count));
            collectionBuilder.AddStartPreparation();

            for (int n = 0; n < this.PrintLayersMacros.Count; n++)
            {
                // Checked once per macro; within a macro, cancellation relies on the token handed
                // to each layer.
                token.ThrowIfCancellationRequested();

                for (int i = 0; i < this.PrintLayersMacros[n].PrintLayers.Count; i++)
                {
                    var printLayers = this.PrintLayersMacros[n].PrintLayers[i];

                    // The two calls differ only in a flag equal to IsEmpty(); the third argument
                    // is always null.
                    if (printLayers.IsEmpty())
                    {
                        printLayers.GenerateBlocksToCollection(ref collectionBuilder, true, null, token);
                    }
                    else
                    {
                        printLayers.GenerateBlocksToCollection(ref collectionBuilder, false, null, token);
                    }
                }
            }

            // If a layer throws or cancellation fires, the end preparation and the tick are
            // skipped.
            collectionBuilder.AddEndPreparation();
            generationData.IncrementTick();
        }

        /// <inheritdoc />
        public async Task PrepareAsync(
            IPPBlocksCollectionBuilder collectionBuilder,
            GenerationService generationData = null,
            CancellationToken cancellationToken = default)
        {
            var taskAwaits = new List<Task>();

            var layers = this.PrintLayersMacros.SelectMany(p => p.PrintLayers).ToList();

            // Integer division aims at about ten batches: 25 layers give a size of 2 and so 13
            // batches, the last holding only index 24. Fewer than 10 layers give 0, which becomes
            // one batch below.
            var batchSize = layers.Count / 10;

            for (var start = 0; start < layers.Count;)
            {
                // The bounds are copied to per-iteration locals because start moves on before the
                // task runs.
                var batchStart = start;
                var batchMax = start + batchSize;

                if (batchSize == 0 || batchMax > layers.Count)
                {
                    batchMax = layers.Count;
                }

                var taskawait = Task.Run(() =>
                {
                    // Within a batch each layer's ordering starts where the previous layer ended.
                    IntPoint lastPoint = collectionBuilder.LastPoint;
                    // The first layer of each batch starts from the builder's LastPoint as read
                    // when its task begins, not from where the previous batch ended.
                    for (int n = batchStart; n < batchMax; n++)
                    {
                        layers[n].Prepare(collectionBuilder, ref lastPoint, cancellationToken);
                    }
                }, cancellationToken);

                taskAwaits.Add(taskawait);

                start = batchMax;
            }

            // With no layers no task is made and WhenAll completes at once. A faulted or cancelled
            // batch rethrows here and skips the tick.
            await Task.WhenAll(taskAwaits).ConfigureAwait(true);

            generationData?.IncrementTick();
        }

        /// <inheritdoc />
        public bool HasReinforcedInsets()
        {
            // Count visits every layer rather than stopping at the first match. Any count above
            // zero gives true.
            return this.PrintLayersMacros.TrueAny() &&
                   this.PrintLayersMacros.SelectMany(p => p.PrintLayers).Count(p => p.HasReinforcedInsets()) > 0;
        }

        /// <inheritdoc />
        public bool HasReinforcedInfills()
        {
            return this.PrintLayersMacros.TrueAny() &&
                   this.PrintLayersMacros.SelectMany(p => p.PrintLayers).Count(p => p.HasReinforcedInfills()) > 0;
        }
    }
}
