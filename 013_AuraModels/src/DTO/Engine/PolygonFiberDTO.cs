/*
 * Holds a polygon and a tail as two segment sequences, stored by reference without checks, so
 * either may be null or empty.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Engine;

public class PolygonFiberDTO
{
    private IEnumerable<SegmentDTO> polygon;

    private IEnumerable<SegmentDTO> tail;

    public IEnumerable<SegmentDTO> Polygon => polygon;

    public IEnumerable<SegmentDTO> Tail => tail;

    public PolygonFiberDTO(IEnumerable<SegmentDTO> polygon, IEnumerable<SegmentDTO> tail)
    {
        this.polygon = polygon;
        this.tail = tail;
    }
}
