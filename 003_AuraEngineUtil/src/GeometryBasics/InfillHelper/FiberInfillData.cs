/*
 * Holds five integer fiber infill settings, stored by the constructor exactly as given with no
 * range checks; all properties are get-only, and a default instance has every value zero.
 * AnisogridFiberInfillData embeds one copy.
 */
namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public struct FiberInfillData
{
    public readonly int EWUM { get; }
    public readonly int PlasticEWUM { get; }
    public readonly int MinSegmentLengthUM { get; }
    public readonly int MinPathLengthUM { get; }
    public readonly int InfillExtendsIntoPerimeters { get; }
    
    public FiberInfillData(int ewum, int plasticEWUM, int minSegmentLengthUM, int minPathLengthUM, int infillExtendsIntoPerimeters)
    {
        EWUM = ewum;
        PlasticEWUM = plasticEWUM;
        MinSegmentLengthUM = minSegmentLengthUM;
        MinPathLengthUM = minPathLengthUM;
        InfillExtendsIntoPerimeters = infillExtendsIntoPerimeters;
    }
}
