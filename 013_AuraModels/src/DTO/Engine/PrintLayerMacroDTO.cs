/*
 * Groups a sequence of print layers under one index and height; the fields are readonly, but the
 * sequence is kept by reference and is not copied or checked for null.
 */
using Aura.Models.DTO.Engine.PrintLayer;
using System.Collections.Generic;

namespace Aura.Models.DTO.Engine;

public class PrintLayerMacroDTO
{
    private readonly int index;

    private readonly double height;

    private readonly IEnumerable<PrintLayerDTO> printLayers;

    public int Index => index;

    public double Height => height;

    public IEnumerable<PrintLayerDTO> PrintLayers => printLayers;

    public PrintLayerMacroDTO(int index, double height, IEnumerable<PrintLayerDTO> printLayers)
    {
        this.index = index;
        this.height = height;
        this.printLayers = printLayers;
    }
}
