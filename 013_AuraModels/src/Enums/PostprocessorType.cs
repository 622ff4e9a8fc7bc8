namespace Aura.Models.Enums
{
    /// <summary>
    /// The G-code flavour a printer takes. Stored as an integer.
    /// </summary>
    public enum PostprocessorType
    {
        MARLIN,
        PROM,
        NOVA,
        SK3,
    }
}
