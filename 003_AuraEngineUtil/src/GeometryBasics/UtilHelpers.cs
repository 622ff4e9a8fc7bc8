/*
 * Holds six helper instances, each exposed as a get-only property. The public constructor assigns
 * every one of them; the protected parameterless constructor assigns none, leaving all six null,
 * of which a derived type can replace only the three virtual ones by overriding.
 */
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura.Engine.Util.PolygonOptimizer;

namespace Aura.Engine.Util.GeometryBasics;

public class UtilHelpers
{
    public virtual InsetPlasticHelper InsetPlasticHelper { get; }
    public InfillHelperUtil InfillHelperUtil { get; }
    public InfillHelperPlastic InfillHelperPlastic { get; }
    public virtual InfillHelperFiber FiberInfillHelper { get; }
    public InsetFiberHelper InsetFiberHelper { get; }
    public virtual PolygonOptimizer.PolygonOptimizer PolygonOptimizer { get; }

    protected UtilHelpers() { }
    
    /// <summary>
    /// Arguments are stored as given, with no null checks.
    /// </summary>
    public UtilHelpers(InsetPlasticHelper insetPlasticHelper, InfillHelperUtil infillHelperUtil, InfillHelperPlastic infillHelperPlastic, InsetFiberHelper insetFiberHelper, InfillHelperFiber fiberInfillHelper, PolygonOptimizer.PolygonOptimizer polygonOptimizer)
    {
        InsetPlasticHelper = insetPlasticHelper;
        InfillHelperUtil = infillHelperUtil;
        InfillHelperPlastic = infillHelperPlastic;
        InsetFiberHelper = insetFiberHelper;
        FiberInfillHelper = fiberInfillHelper;
        PolygonOptimizer = polygonOptimizer;
    }
}
