// Stand-in for the enums of MSClipperLib, a Clipper 6-style polygon library with Z, which no
// registry serves. Only the members the callers name; Clipper.cs and ClipperOffset.cs map them
// onto Clipper2's ClipType, FillRule, JoinType and EndType.
namespace MSClipperLib
{
    public enum ClipType
    {
        ctIntersection,
        ctUnion,
        ctDifference,
        ctXor
    }

    public enum PolyType
    {
        ptSubject,
        ptClip
    }

    public enum PolyFillType
    {
        pftEvenOdd,
        pftNonZero,
        pftPositive
    }

    public enum JoinType
    {
        jtSquare,
        jtRound,
        jtMiter
    }

    public enum EndType
    {
        etClosedPolygon,
        etOpenRound
    }
}
