namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

/// <summary>
/// Which end of a segment a connection uses.
/// </summary>
public enum StartFlag
{
    START,
    END
}
