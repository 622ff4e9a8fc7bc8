/*
 * True when the two enums, converted to int, share at least one set bit.
 */
using System;

namespace SettingsDB.Helpers
{
    public static class EnumExtensions
    {
        public static bool ANDFlags(this Enum edition, Enum otherEdition)
        {
            return (Convert.ToInt32(edition) & Convert.ToInt32(otherEdition)) != 0;
        }
    }
}
