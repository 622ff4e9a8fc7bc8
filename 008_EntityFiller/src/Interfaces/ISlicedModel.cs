using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util.Services;
using EntityFiller.MicroLayer;
using LayersStruct.PrintLayer.ModelPrintLayer;
using MSClipperLib;

namespace EntityFiller
{
    /// <summary>
    /// One sliced model: its micro layers, and the steps that turn them into print layers.
    /// </summary>
    public interface ISlicedModel
    {
        List<MicroLayerBase> MicroLayers { get; }

        Task<Dictionary<int, List<List<List<IntPoint>>>>> GenerateInset0Async(GenerationService generationData, CancellationToken token = default);

        Task<List<IModelPrintLayer>> GeneratePrintLayersAsync(Dictionary<int, List<List<List<IntPoint>>>> areasInset0, GenerationService generationData, CancellationToken token = default);
    }
}
