/*
 * Holds the current edition for the whole process; it starts as OPEN until LicenseManager's
 * Edition setter overwrites it.
 */
using LM.Enums;

namespace LM
{
    public static class License
    {
        public static Edition Edition { get; set; } = Edition.OPEN;
    }
}
