/*
 * Bundles all content of one print layer: the per-model layers, three kinds of support islands,
 * the brim, the skirt and the wipe tower, together with the layer's height and macro layer index.
 * All nine values are set once in the constructor and are only read through getter properties, so
 * the object itself cannot change after construction. The sequences it holds are still stored by
 * reference.
 */
using System.Collections.Generic;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer;
using Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.SupportIsland;

namespace Aura.Models.DTO.Engine.PrintLayer;

/// <summary>
/// Print layer DTO
/// </summary>
public class PrintLayerDTO
{
    private readonly IEnumerable<PrintLayerModelDTO> _printLayerModels;
    private readonly IEnumerable<SupportIslandDTO> _supportThick;
    private readonly IEnumerable<SupportIslandDTO> _supportThin;
    private readonly IEnumerable<SupportIslandDTO> _supportInterface;
    private readonly long _absoluteZUM;
    private readonly int _macroLayerIndex;
    private readonly BrimDTO _brim;
    private readonly SkirtDTO _skirt;
    private readonly WipeTowerDTO _wipeTower;

    public IEnumerable<PrintLayerModelDTO> PrintLayerModels => _printLayerModels;

    public IEnumerable<SupportIslandDTO> SupportThick => _supportThick;
    public IEnumerable<SupportIslandDTO> SupportThin => _supportThin;
    public IEnumerable<SupportIslandDTO> SupportInterface => _supportInterface;
    public long AbsoluteZUM => _absoluteZUM;

    public int MacroLayerIndex => _macroLayerIndex;

    public BrimDTO Brim => _brim;

    public SkirtDTO Skirt => _skirt;
    public WipeTowerDTO WipeTower => _wipeTower;


    public PrintLayerDTO
    (
        IEnumerable<PrintLayerModelDTO> printLayerModels,
        IEnumerable<SupportIslandDTO> supportThick,
        IEnumerable<SupportIslandDTO> supportThin,
        IEnumerable<SupportIslandDTO> supportInterface,
        long absoluteZUM,
        int macroLayerIndex,
        BrimDTO brim,
        SkirtDTO skirt,
        WipeTowerDTO wipeTower
    )
    {
        // A deferred query handed in here is re-run each time the matching property is enumerated,
        // because only the reference is kept.
        _printLayerModels = printLayerModels;
        _supportThick = supportThick;
        _supportThin = supportThin;
        _supportInterface = supportInterface;
        _absoluteZUM = absoluteZUM;
        _macroLayerIndex = macroLayerIndex;
        // Brim, skirt and wipe tower are not null-checked, so a caller can pass null and readers
        // then receive it.
        _brim = brim;
        _skirt = skirt;
        _wipeTower = wipeTower;
    }
}
