namespace Aura.CORE.Enums
{
    /// <summary>
    /// Printer families whose sample projects the start screen shows.
    /// </summary>
    public enum PrinterType
    {
        SEEKER_3,
        COMPOSER_A3,
        COMPOSER_A4
    }
}
