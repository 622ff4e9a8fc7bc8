/*
 * Computes support areas in parallel, one thread-pool task per layer or per chunk.
 * OptimizeMicroAreas offsets each layer's data using the profile's self-support and XY distances,
 * and returns the pairs ordered by layer index. OptimizeByChunks builds each chunk's interface
 * areas and rectangles from the whole chunk set, then pairs the results with the chunk's layer
 * data by position. Both methods share the caller's cancellation token and return an empty list
 * when the input fails TrueAny.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util;
using Aura.Models.Entities;
using MSClipperLib;
using SettingsDB.Models;

namespace EntityFiller
{
    public static partial class SupportHelper
    {
        #region OptimizeAreas

        #region OptimizeMicroSupport

        private static async Task<List<(SupportLayerData LayerData, SupportMicroLayerAreas LayerAreas)>> OptimizeMicroAreas(
           List<SupportLayerData> layersData, SessionSet session, CancellationToken token)
        {
            if (!layersData.TrueAny()) return new List<(SupportLayerData LayerData, SupportMicroLayerAreas LayerAreas)>();

            var selfSupportDistance = session.Profile.SelfSupportDistanceUM;
            // The XY distance is converted with ToUM, while the self-support distance is passed on
            // exactly as the profile gives it.
            var xyDistance = session.Profile.SupportXYDistance.ToUM();
            var tasks = new List<Task<(SupportLayerData LayerData, SupportMicroLayerAreas LayerAreas)>>();

            for (var i = 0; i < layersData.Count; i++)
            {
                var layerId = i; // to avoid a sneaky side effect in Task.Run()
                var task = Task.Run(() =>
                {
                    // Only the areas element of the tuple returned by
                    // GenerateLayerOffsetsForSupports is kept; the rest of the tuple is discarded.
                    var areas = GenerateLayerOffsetsForSupports(layersData[layerId], selfSupportDistance, xyDistance).areas;
                    return (layersData[layerId], areas);
                }, token);
                tasks.Add(task);
            }

            // If the token is cancelled or any task throws, the awaited WhenAll throws, and no
            // partial list is returned.
            var results = await Task.WhenAll(tasks);
            // WhenAll already returns results in task order, which is list order. Sorting by
            // LayerIndex makes the output follow layer index even when layersData is not stored in
            // that order.
            var ordered = results.OrderBy(res => res.LayerData.LayerIndex).ToList();
            return ordered;
        }

        #endregion OptimizeMicroSupport

        #region OptimizeMacroSupport

        /// <summary>
        /// Optimization of each support area's on the basis of the current layer and the layers above/below.
        /// </summary>
        public static async Task<List<(List<SupportLayerData> LayersData, List<List<List<IntPoint>>> LayersAreas, List<List<List<IntPoint>>> LayersRects)>> OptimizeByChunks(
            List<(List<SupportLayerData> layersData, SupportMacroLayerAreas layerAreas)> chunksDataSet, SessionSet session,
            CancellationToken token)
        {
            var chunksAreasOptimized =
                new List<(List<SupportLayerData> LayersData,
                    List<List<List<IntPoint>>> LayersAreas, List<List<List<IntPoint>>> LayersRects)>();

            if (!chunksDataSet.TrueAny()) return chunksAreasOptimized;

            // A disabled interface gives a count of 0, and that 0 is what GenerateInterfaceArea
            // receives.
            var topInterface = session.Profile.GenerateSupportTopInterface ? session.Profile.SupportTopInterfaceLayerCount : 0;
            var bottomInterface = session.Profile.GenerateSupportBottomInterface ? session.Profile.SupportBottomInterfaceLayerCount : 0;

            var tasks = new List<Task<(int chunkId,
                List<List<List<IntPoint>>> LayersAreas,
                List<List<List<IntPoint>>> LayersRects
                )>>();

            // optimizes all the support areas based on the above and below layers.
            for (var i = 0; i < chunksDataSet.Count; i++)
            {
                var chunkId = i; // to avoid a sneaky side effect in Task.Run()

                var task = Task.Run(() =>
                    {
                        // The chunk's own areas are merged with those of the chunks above and
                        // below; the layer data is attached again after all tasks finish.
                        var optimized = GenerateInterfaceArea(chunkId, chunksDataSet, topInterface, bottomInterface);
                        // Item1 of the GenerateInterfaceArea result is dropped; the chunk index is
                        // returned instead so that the layer data can be matched later.
                        return (chunkId, optimized.Item2, optimized.Item3);
                    }, token);
                tasks.Add(task);
            }

            var chunksAreas = await Task.WhenAll(tasks);
            foreach (var (chunkId, layersAreas, layersRects) in chunksAreas)
            {
                // Results arrive in task order, so the output list keeps the order of
                // chunksDataSet.
                chunksAreasOptimized.Add((LayersData: chunksDataSet[chunkId].layersData, LayersAreas: layersAreas, LayersRects: layersRects));
            }

            return chunksAreasOptimized;
        }

        #endregion OptimizeMacroSupport

        #endregion OptimizeAreas
    }
}
