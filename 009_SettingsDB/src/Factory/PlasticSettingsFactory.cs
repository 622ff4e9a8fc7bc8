/*
 * Creates PlasticSettings without any parent: new from the isTemp flag, loaded from a DataRow, or
 * copied from an existing instance. Both overloads that take a parent Guid throw a plain
 * Exception.
 */
using System;
using System.Data;
using SettingsDB.Settings;

namespace SettingsDB.Factory
{
    public class PlasticSettingsFactory : ISettingsFactory<PlasticSettings>
    {
        /// <summary>
        /// isTemp goes straight to the constructor, which decides what a temporary instance holds.
        /// </summary>
        public PlasticSettings CreateSettings(bool isTemp)
        {
            return new PlasticSettings(isTemp);
        }

        public PlasticSettings CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public PlasticSettings CreateSettings(DataRow row)
        {
            return new PlasticSettings(row);
        }

        public PlasticSettings CreateSettings(PlasticSettings settings)
        {
            return new PlasticSettings(settings);
        }

        public PlasticSettings CreateSettings(PlasticSettings settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}
