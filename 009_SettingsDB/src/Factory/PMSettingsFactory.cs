/*
 * Creates PMSettings from a DataRow or as a copy placed under a new parent Guid. Making new
 * settings, with or without a parent, and copying without a new parent, all throw a plain
 * Exception.
 */
using System;
using System.Data;
using SettingsDB.Settings;

namespace SettingsDB.Factory
{
    public class PMSettingsFactory : ISettingsFactory<PMSettings>
    {
        public PMSettings CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public PMSettings CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public PMSettings CreateSettings(DataRow row)
        {
            return new PMSettings(row);
        }

        public PMSettings CreateSettings(PMSettings settings)
        {
            throw new Exception();
        }

        public PMSettings CreateSettings(PMSettings settings, Guid newParentGuid)
        {
            return new PMSettings(settings, newParentGuid);
        }
    }
}
