/*
 * Immutable settings pairing shared fiber infill data with a density and one orientation angle,
 * all set once through the constructor.
 */
namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public readonly struct IsogridFiberInfillData
{
    public FiberInfillData FiberInfillData { get; }
    public int Density { get; }
    public int OrientationAngle { get; }
    
    public IsogridFiberInfillData(
        in FiberInfillData fiberInfillData,
        int density,
        int orientationAngle)
    {
        FiberInfillData = fiberInfillData;
        Density = density;
        OrientationAngle = orientationAngle;
    }
}
