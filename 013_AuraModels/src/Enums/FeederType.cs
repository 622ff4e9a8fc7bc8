namespace Aura.Models.Enums
{
    /// <summary>
    /// The feeder of a slot: plastic, or the fibre feeder that only composite slots have.
    /// </summary>
    public enum FeederType
    {
        PLASTIC,
        FIBER,
    }
}
