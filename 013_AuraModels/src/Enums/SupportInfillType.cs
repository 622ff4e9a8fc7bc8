namespace Aura.Models.Enums
{
    /// <summary>
    /// GRID and LINEAR supports are built in C# with a grid or line fill; TREE supports come
    /// from the native library.
    /// </summary>
    public enum SupportInfillType
    {
        GRID,
        LINEAR,
        TREE,
    }
}
