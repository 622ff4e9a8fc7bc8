using System.Collections.Generic;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Models.Entities;
using Aura.Models.Entities.PrintData;
using LayersStruct.PrintLayer;
using SettingsDB.Models;

namespace SlicingEngine
{
    /// <summary>
    /// Builds the result of a generation from the code the postprocessor produced.
    /// </summary>
    public interface IGenerationResultBuilder
    {
        IGenerationResult BuildGenerationResult(SessionSet sessionSet, string gCode, List<PrintLayerMacro> printLayers, List<PPBlock> blocks, List<SlotData> slotsData, TimeConsumption timeConsumption, int totalLayers);
    }
}
