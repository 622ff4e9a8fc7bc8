namespace Aura.CORE.Enums
{
    /// <summary>
    /// What the model editor works on: the masks of the models, or the models in full.
    /// </summary>
    public enum MaskMode
    {
        Mask,
        Full
    }
}
