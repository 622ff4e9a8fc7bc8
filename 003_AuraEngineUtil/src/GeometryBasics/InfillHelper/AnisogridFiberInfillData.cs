/*
 * Immutable bundle pairing one FiberInfillData value with four anisogrid settings; the constructor
 * stores every argument unchanged, and the in parameter only avoids copying at the call, since the
 * property keeps its own copy.
 */
namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public readonly struct AnisogridFiberInfillData
{
    public FiberInfillData FiberInfillData { get; }
    public int Density { get; }
    public int OrientationAngle { get; }
    public int AngleBetweenMainRibs { get; }
    public bool IsNearApex { get; }

    public AnisogridFiberInfillData(in FiberInfillData fiberInfillData, int density, int orientationAngle, int angleBetweenMainRibs, bool isNearApex)
    {
        FiberInfillData = fiberInfillData;
        Density = density;
        OrientationAngle = orientationAngle;
        AngleBetweenMainRibs = angleBetweenMainRibs;
        IsNearApex = isNearApex;
    }
}
