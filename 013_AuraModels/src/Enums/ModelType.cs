namespace Aura.Models.Enums
{
    /// <summary>
    /// Kept by name (in project data and as the mesh reader's format), not by number.
    /// </summary>
    public enum ModelType
    {
        STL,
        Model,
        Other,
    }
}
