/*
 * Attaches mask geometry to a stack of micro layers. For every mask, the mask mesh is sliced only
 * at the heights of macro layers and of the layer with index 0. Each slice is split into islands
 * and grown by the profile's outer contour and hole expansions, and the result is added to the
 * matching first or macro layer. Regular layers are held back until the next macro layer and then
 * receive that layer's islands, so the layers must come in ascending Z order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFiller;
using EntityFiller.MicroLayer;
using Slicer;
using MSC = MSClipperLib;
using Aura.Engine.Util;
using MSClipperLib;
using Aura.Engine.Util.GeometryBasics;
using SettingsDB.Models;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Engine.Util.Services;

namespace SlicingEngine
{
    public static class Extensions
    {
        public static void SetMaskLayers(this IReadOnlyCollection<MicroLayerBase> microLayers, Dictionary<ITriangleMask, (List<LayerData> layersData, SessionSet sessionSet)> masks, GenerationService generationData)
        {
            if (!masks.TrueAny()) return;

            // Regular layers are left out of the slice heights because they reuse the island of
            // the macro layer above them.
            var layersUmz = microLayers.Where(x => x.LayerEntity.HasFlag(LayerEntity.MACRO) || x.LayerIndex == 0).Select(x => x.AbsoluteZUM).ToList();

            foreach (var mask in masks)
            {
                List<List<List<IntPoint>>>? island = default;

                // The expansion is scaled by 1000 and truncated to int, e.g. 0.05 becomes 50.
                var outerContourEx = (int)(mask.Value.sessionSet.Profile.OuterContourExpansion * 1000);

                var holesEx = (int)(mask.Value.sessionSet.Profile.HolesExpansion * 1000);

                var sliceData = SlicerHelper.SliceModel(mask.Key, layersUmz, generationData);

                Type layerType = default!;

                // Collects regular layers seen since the last macro layer, which are waiting for
                // that macro layer's island.
                var firstLayerMicroBases = new List<MicroLayerBase>();

                foreach (var microLayer in microLayers)
                {
                    // The walk stops once a layer lies above the mask top and the previous layer
                    // was first or macro. If regular layers are still pending, it continues until
                    // a macro layer hands them its island.
                    if (mask.Key.BoxMax.Z < microLayer.AbsoluteZUM && (layerType == typeof(MicroLayerMacro) || layerType == typeof(MicroLayerFirst)))
                        break;

                    // First throws if the mask has no layer data at this height.
                    var layerData = mask.Value.layersData.First(x => x.AbsoluteZUM == microLayer.AbsoluteZUM);
                    var layerEntity = layerData.LayerEntity;

                    //First entity
                    if (microLayer is MicroLayerFirst)
                    {
                        island = sliceData.First(x => x.Z == microLayer.AbsoluteZUM).PolygonList.ProcessIntoSeparateIsland();

                        island = SlicerHelper.ProcessIslandExpansion(island, outerContourEx, holesEx);

                        microLayer.AddMask(mask.Key.MaskRule.MaskType.Total, island, mask.Value.sessionSet, layerEntity, mask.Key.Priority);
                    }
                    //Other entity
                    else if (microLayer is MicroLayerMacro)
                    {
                        var island2 = sliceData.First(x => x.Z == microLayer.AbsoluteZUM).PolygonList.ProcessIntoSeparateIsland();

                        island2 = SlicerHelper.ProcessIslandExpansion(island2, outerContourEx, holesEx);

                        microLayer.AddMask(mask.Key.MaskRule.MaskType.Total, island2, mask.Value.sessionSet, layerEntity, mask.Key.Priority);

                        // Each pending regular layer gets this macro island, but with the layer
                        // entity looked up at its own height.
                        firstLayerMicroBases.ForEach(layerMicroBase =>
                        {
                            var regularLayerData = mask.Value.layersData.First(x => x.AbsoluteZUM == layerMicroBase.AbsoluteZUM);

                            layerMicroBase.AddMask(mask.Key.MaskRule.MaskType.Total, island2, mask.Value.sessionSet, regularLayerData.LayerEntity, mask.Key.Priority);
                        });

                        firstLayerMicroBases.Clear();
                    }
                    else if (microLayer is MicroLayerRegular)
                    {
                        firstLayerMicroBases.Add(microLayer);
                    }

                    layerType = microLayer.GetType();
                }
            }
        }
    }
}
