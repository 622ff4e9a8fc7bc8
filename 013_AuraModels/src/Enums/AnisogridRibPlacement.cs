namespace Aura.Models.Enums
{
    /// <summary>
    /// Used only with the anisogrid fibre layout.
    /// </summary>
    public enum AnisogridRibPlacement
    {
        NEAR_APEX,
        MIDDLE,
        Together,
    }
}
