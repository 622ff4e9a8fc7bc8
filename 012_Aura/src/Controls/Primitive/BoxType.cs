namespace Aura.Controls.Primitive
{
    /// <summary>
    /// What a typed text box accepts: whole numbers or decimals.
    /// </summary>
    public enum BoxType
    {
        INTEGERS,
        DOUBLES
    }
}
