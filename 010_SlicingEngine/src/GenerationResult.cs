/*
 * Holds the output of a generation run: post-processor blocks, macro print layers, print data per
 * entity type and per slot, and the session settings used.
 */
using System.Collections.Generic;
using Aura.Engine.PostProcessor.Blocks;
using Aura.Models.Entities;
using LayersStruct.PrintLayer;
using Aura.Models.Enums;
using SettingsDB.Enums;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;
using SlotPrintData = Aura.Models.Entities.PrintData.SlotPrintData;

namespace SlicingEngine
{
    public class GenerationResult : IGenerationResult
    {
        /// <summary>
        /// Every property starts null despite its non-nullable type, so each must be assigned
        /// before it is read.
        /// </summary>
        public List<PPBlock> GeneratedBlocks { get; set; } = default!;
        public List<PrintLayerMacro> PrintLayers { get; set; } = default!;
        public Dictionary<EntityType, EntityPrintData> EntityPrintDatas { get; set; } = default!;
        public SessionSet SessionSet { get; set; } = default!;
        public List<SlotPrintData> SlotPrintDatas { get; set; } = default!;
    }
}
