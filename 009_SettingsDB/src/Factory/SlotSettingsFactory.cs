/*
 * Creates SlotSettings bound to a parent: new from a parent Guid and isTemp, from a DataRow, or
 * copied under newParentGuid. The parentless and plain-copy overloads throw a plain Exception.
 */
using System;
using System.Data;
using SettingsDB.Settings;

namespace SettingsDB.Factory
{
    public class SlotSettingsFactory : ISettingsFactory<SlotSettings>
    {
        public SlotSettings CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public SlotSettings CreateSettings(Guid parentGuid, bool isTemp)
        {
            return new SlotSettings(parentGuid, isTemp);
        }

        public SlotSettings CreateSettings(DataRow row)
        {
            return new SlotSettings(row);
        }

        /// <summary>
        /// Only copying under a new parent is supported; this overload without one throws.
        /// </summary>
        public SlotSettings CreateSettings(SlotSettings settings)
        {
            throw new Exception();
        }

        public SlotSettings CreateSettings(SlotSettings settings, Guid newParentGuid)
        {
            return new SlotSettings(settings, newParentGuid);
        }
    }
}
