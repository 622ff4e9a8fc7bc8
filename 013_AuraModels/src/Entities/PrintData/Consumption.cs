namespace Aura.Models.Entities.PrintData;

/// <summary>
/// Each material keeps a running amount for the active extrusion and a total that only the reset
/// methods add to.
/// </summary>
public abstract class Consumption
{
    /// <summary>
    /// Amount of extrusion of the current active extrusion plastic
    /// </summary>
    public virtual double ExtrusionAmountPlastic { get; protected set; }
    /// <summary>
    /// Amount of extrusion of the current active extrusion fiber
    /// </summary>
    public virtual double ExtrusionAmountFiber { get; protected set; }
    /// <summary>
    /// Overall amount of extrusion of the current active extrusion plastic
    /// </summary>
    public virtual double TotalAmountPlastic { get; protected set; }
    /// <summary>
    /// Overall amount of extrusion of the current active extrusion fiber
    /// </summary>
    public virtual double TotalAmountFiber { get; protected set; }


    public virtual void AddExtrusionAmountPlastic(double delta)
    {
        // Delta is added without checks, so a negative value lowers the running amount.
        ExtrusionAmountPlastic += delta;
    }
        
    public virtual void AddExtrusionAmountFiber(double delta)
    {
        ExtrusionAmountFiber += delta;
    }

    public virtual void ResetAmountPlastic()
    {
        // Folding into the total before clearing keeps the sum intact; after adding 2.5 and 1.5
        // and then resetting, TotalAmountPlastic gains 4 and ExtrusionAmountPlastic is 0.
        TotalAmountPlastic += ExtrusionAmountPlastic;
        ExtrusionAmountPlastic = 0;
    }

    public virtual void ResetAmountFiber()
    {
        TotalAmountFiber += ExtrusionAmountFiber;
        ExtrusionAmountFiber = 0;
    }
}
