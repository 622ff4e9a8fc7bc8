namespace Aura.Models.Enums
{
    /// <summary>
    /// Where fibre is printed relative to the plastic in a layer. Stored as an integer; older
    /// settings are converted by name.
    /// </summary>
    public enum FiberPrintOrder
    {
        FiberFirst,
        FiberLast,
        FiberBeforeInset0,
        OL,
    }
}
