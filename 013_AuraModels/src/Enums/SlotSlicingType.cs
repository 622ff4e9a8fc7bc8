namespace Aura.Models.Enums
{
    /// <summary>
    /// How a slot is fed: plastic only, or plastic and fibre together.
    /// </summary>
    public enum SlotSlicingType
    {
        PLASTIC,
        COMPOSITE,
    }
}
