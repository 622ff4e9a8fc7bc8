/*
 * Creates ExtruderCSettings in three ways: new under a parent Guid, loaded from a DataRow, or
 * copied under a new parent Guid. The overload with only isTemp and the plain copy overload throw
 * a plain Exception.
 */
using System;
using System.Data;
using SettingsDB.Settings;

namespace SettingsDB.Factory
{
    public class ExtruderCSettingsFactory : ISettingsFactory<ExtruderCSettings>
    {
        public ExtruderCSettings CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public ExtruderCSettings CreateSettings(Guid parentGuid, bool isTemp)
        {
            return new ExtruderCSettings(parentGuid, isTemp);
        }

        public ExtruderCSettings CreateSettings(DataRow row)
        {
            return new ExtruderCSettings(row);
        }

        /// <summary>
        /// Copying through this factory needs a parent; callers must use the overload that takes
        /// newParentGuid.
        /// </summary>
        public ExtruderCSettings CreateSettings(ExtruderCSettings settings)
        {
            throw new Exception();
        }

        public ExtruderCSettings CreateSettings(ExtruderCSettings settings, Guid newParentGuid)
        {
            return new ExtruderCSettings(settings, newParentGuid);
        }
    }
}
