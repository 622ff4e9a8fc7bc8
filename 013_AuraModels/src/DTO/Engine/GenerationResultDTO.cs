/*
 * Carries one generation run's output as an immutable-looking result behind IGenerationResult: the
 * generated blocks, the print layers, per-entity and per-slot print data, plus the timestamp,
 * G-code, part mass and time set by the public constructor. The collections are exposed only
 * through getter properties backed by private fields, so they can be set only through a
 * constructor.
 */
using Aura.Models.Entities;
using Aura.Models.Entities.PrintData;
using Aura.Models.Enums;
using System;
using System.Collections.Generic;

namespace Aura.Models.DTO.Engine;

public partial class GenerationResultDTO : IGenerationResult
{
    private IEnumerable<PPBlockDTO> generatedBlocks;

    private IEnumerable<PrintLayerMacroDTO> printLayers;

    private Dictionary<EntityType, EntityPrintData> entityPrintDatas;

    private List<SlotPrintData> slotPrintDatas;

    public IEnumerable<PPBlockDTO> GeneratedBlocks => generatedBlocks;

    public IEnumerable<PrintLayerMacroDTO> PrintLayers => printLayers;

    public Dictionary<EntityType, EntityPrintData> EntityPrintDatas => entityPrintDatas;

    public List<SlotPrintData> SlotPrintDatas => slotPrintDatas;

    /// <summary>
    /// Leaves every collection field null, so code reached through this constructor cannot assume
    /// the getters return values.
    /// </summary>
    protected GenerationResultDTO()
    {
    }

    /// <summary>
    /// Stores the collection references as passed rather than copying them, so later changes the
    /// caller makes to the list or dictionary show through this result.
    /// </summary>
    public GenerationResultDTO(DateTime dateTime, string gCode, IEnumerable<PPBlockDTO> generatedBlocks, IEnumerable<PrintLayerMacroDTO> printLayers, Dictionary<EntityType, EntityPrintData> entityPrintDatas, List<SlotPrintData> slotPrintDatas, double partMass, double time)
    {
        DateTime = dateTime;
        GCode = gCode;
        this.generatedBlocks = generatedBlocks;
        this.printLayers = printLayers;
        this.entityPrintDatas = entityPrintDatas;
        this.slotPrintDatas = slotPrintDatas;
        PartMass = partMass;
        Time = time;
    }
}
