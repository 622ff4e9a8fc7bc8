namespace Aura.Models.Enums
{
    /// <summary>
    /// Stored as an integer; Plastic (0) is the default slot type. None marks a slot not known yet.
    /// </summary>
    public enum SlotType
    {
        Plastic,
        Composite,
        AllMaterial,
        None,
    }
}
