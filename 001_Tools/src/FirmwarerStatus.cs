/*
 * Names progress stages; PRINTER_READY is zero, so it is also the default value.
 */
namespace Tools
{
    public enum FirmwarerStatus
    {
        PRINTER_READY,
        PRINTER_MODEL_VERIFIED,
        FIRMWARE_VERIFIED,
        DISPLAY_READY,
        EEPROM_UPDATED,
        DISPLAY_UPDATED,
    }
}
