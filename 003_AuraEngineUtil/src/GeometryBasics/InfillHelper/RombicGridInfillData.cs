/*
 * Immutable settings holding shared fiber infill data, a density and two separately given rib
 * angles, all fixed by the constructor and unchanged afterwards.
 */
namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public readonly struct RombicGridInfillData
{
    public FiberInfillData FiberInfillData { get; }
    public int Density { get; }
    public int FirstRibAngle { get; }
    public int SecondRibAngle { get; }

    public RombicGridInfillData(
        in FiberInfillData fiberInfillData,
        int density,
        int firstRibAngle,
        int secondRibAngle)
    {
        FiberInfillData = fiberInfillData;
        Density = density;
        FirstRibAngle = firstRibAngle;
        SecondRibAngle = secondRibAngle;
    }
}
