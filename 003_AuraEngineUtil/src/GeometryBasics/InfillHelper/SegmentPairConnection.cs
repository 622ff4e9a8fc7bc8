/*
 * Value key joining two segment sides, with field-wise equality so it can index a dictionary; a
 * default instance counts as empty.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public struct SegmentPairConnection
{
    public (Segment segment, StartFlag flag) From { get; set; }
    public (Segment segment, StartFlag flag) To   { get; set; }

    public bool Equals(SegmentPairConnection other)
    {
        return Equals(From.segment, other.From.segment) 
               && Equals(From.flag, other.From.flag) 
               && Equals(To.segment, other.To.segment) 
               && Equals(To.flag, other.To.flag);
    }

    [ExcludeFromCodeCoverage]
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        return obj is SegmentPairConnection other && Equals(other);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Equality depends on order, but the product hash is symmetric, so swapping From and
            // To gives the same hash yet unequal keys; unchecked lets the product wrap on
            // overflow.
            return From.GetHashCode() * To.GetHashCode();
        }
    }

    public bool IsEmpty()
    {
        return From.segment == null || To.segment == null;
    }
}
