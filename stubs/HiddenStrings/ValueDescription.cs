// Stands in for a hidden-string table (strings kept out of the source and read by name).
// It decodes nothing: every entry is string.Empty.
namespace Aura.Models.Limits
{
    public static class ValueDescription
    {
        public static string PrinterNameLimitsValueDesc => string.Empty;

        public static string PrinterDescriptionLimitsValueDesc => string.Empty;

        public static string GeneralGCodeLimitsValueDesc => string.Empty;
    }
}
