namespace Aura.Models.Enums
{
    /// <summary>
    /// Fibre infill layouts; SOLID is the only non-cellular one. Stored as an integer; older
    /// settings are converted by name.
    /// </summary>
    public enum FiberInfillType
    {
        SOLID,
        CELLULAR_RHOMBIC,
        CELLULAR_ISOGRID,
        CELLULAR_ANISOGRID,
        CELLULAR_TETRAGRID,
        Cellular,
    }
}
