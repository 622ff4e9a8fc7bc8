/*
 * Describes one straight move between two integer Clipper points, with an extrusion width
 * correction and an optional speed, all fixed at construction.
 */
using MSClipperLib;

namespace Aura.Models.DTO.Engine;

/// <summary>
/// DTO for a line segment with its extrusion width correction and speed
/// </summary>
public class SegmentDTO
{
    private readonly IntPoint _startPoint;
    private readonly IntPoint _endPoint;
    private readonly double _extrusionWidthCorrection;
    /// <summary>
    /// Nullable, so a segment can be built without a speed value, and readers must check for one
    /// before using it.
    /// </summary>
    private readonly double? _speed;

    public IntPoint StartPoint => _startPoint;

    public IntPoint EndPoint => _endPoint;

    public double ExtrusionWidthCorrection => _extrusionWidthCorrection;

    public double? Speed => _speed;

    public SegmentDTO
    (
        IntPoint startPoint,
        IntPoint endPoint,
        double extrusionWidthCorrection,
        double? speed
    )
    {
        _startPoint = startPoint;
        _endPoint = endPoint;
        _extrusionWidthCorrection = extrusionWidthCorrection;
        _speed = speed;
    }
}
