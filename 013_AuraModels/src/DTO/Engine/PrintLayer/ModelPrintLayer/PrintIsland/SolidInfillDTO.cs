/*
 * Holds one layer's solid infill as polygons of SegmentDTO, with that layer's AbsoluteZUM and
 * LayerIndex, all set only by the constructor.
 */
using System;
using System.Collections.Generic;

namespace Aura.Models.DTO.Engine.PrintLayer.ModelPrintLayer.PrintIsland
{
    public class SolidInfillDTO
    {
        public SolidInfillDTO(IEnumerable<IEnumerable<SegmentDTO>> segmentPolygons, Int64 absoluteZUM, int layerIndex)
        {
            // Keeps the given sequence reference unchecked and uncopied, so a lazy source is
            // re-enumerated on each read.
            SegmentPolygons = segmentPolygons;
            AbsoluteZUM = absoluteZUM;
            LayerIndex = layerIndex;
        }

        public IEnumerable<IEnumerable<SegmentDTO>> SegmentPolygons { get; private set; }
        public Int64 AbsoluteZUM { get; private set; }
        public int LayerIndex { get; private set; }
    }
}
