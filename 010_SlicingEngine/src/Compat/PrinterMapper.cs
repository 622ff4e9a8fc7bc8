/*
 * Declares PrinterMapper, a PrinterSettings subclass that adds no members.
 */
using Aura.Models.DTO.Settings;
using SettingsDB.Settings;
using SettingsDB.ValueGeneric;

namespace SlicingEngine.Compat
{
    public class PrinterMapper : PrinterSettings
    {
    }
}
