/*
 * Immutable settings holding shared fiber infill data, a density, an orientation angle, the angle
 * between the main ribs and a side angle, all fixed by the constructor.
 */
namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public readonly struct TetragridFiberInfillData
{
    public FiberInfillData FiberInfillData { get; }
    public int Density { get; }
    public int OrientationAngle { get; }
    public int AngleBetweenMainRibs { get; }
    public int SideAngle { get; }
    
    public TetragridFiberInfillData(
        in FiberInfillData fiberInfillData,
        int density,
        int orientationAngle, 
        int angleBetweenMainRibs,
        int sideAngle)
    {
        FiberInfillData = fiberInfillData;
        Density = density;
        OrientationAngle = orientationAngle;
        AngleBetweenMainRibs = angleBetweenMainRibs;
        SideAngle = sideAngle;
    }
}
