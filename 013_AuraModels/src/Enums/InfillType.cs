namespace Aura.Models.Enums
{
    /// <summary>
    /// Plastic infill patterns. Stored as an integer; older settings are converted by name.
    /// </summary>
    public enum InfillType
    {
        LINE,
        GRID,
        TRIANGLES,
        ZIGZAG,
        Concentric,
        Hexagonal,
    }
}
