/*
 * Holds shared fiber infill data and a list of angles; the list reference is stored as given, so
 * later changes to that list show through.
 */
using System.Collections.Generic;

namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public struct SolidFiberInfillData
{
    public readonly FiberInfillData FiberInfillData { get; }
    public readonly List<int> Angles { get; }

    public SolidFiberInfillData(
        in FiberInfillData fiberInfillData,
        List<int> angles)
    {
        FiberInfillData = fiberInfillData;
        Angles = angles;
    }
}
