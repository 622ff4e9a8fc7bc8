/*
 * Names result codes; NONE is zero and so the default value, SUCCESS comes next, and each later
 * member marks a distinct failure kind.
 */
namespace Tools
{
    public enum FirmwarerCode
    {
        NONE,
        SUCCESS,
        PRINTER_NOT_READY,
        PRINTER_MODEL_CANT_BE_RECEIVED,
        FIRMWARE_NOT_VERIFIED,
        FIRMWARE_FILE_INCORRECT,
        PRINTER_MODEL_INCORRECT,
        DISPLAY_FILE_INCORRECT,
        DISPLAY_NOT_READY,
        DISPLAY_FIRMWARING_ERROR,
        UNKNOWN_ERROR,
        UPLOADING_ERROR,
        CONFIG_WRITTING_ERROR,
        EEPROM_WRITTING_ERROR
    }
}
