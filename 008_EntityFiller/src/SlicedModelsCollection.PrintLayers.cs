using System.Collections.Generic;
using System.Linq;
using LayersStruct.PrintLayer;
using LayersStruct.PrintLayer.ModelPrintLayer;

namespace EntityFiller
{
    public partial class SlicedModelsCollection
    {
        /// <summary>
        /// Adds one model's print layers to the print layers at the same height. Models are added
        /// in parallel, so each print layer's model list is locked while it grows.
        /// </summary>
        private static void AddModelPrintLayers(List<IPrintLayer> printLayers, Dictionary<int, List<IModelPrintLayer>> modelLayers)
        {
            foreach (var modelLayer in modelLayers)
            {
                var printLayer = printLayers.First(p => p.AbsoluteZUM == modelLayer.Key);
                lock (printLayer)
                {
                    printLayer.Models.AddRange(modelLayer.Value);
                }
            }
        }
    }
}
