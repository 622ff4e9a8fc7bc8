/*
 * Creates ExtruderPSettings attached to a parent: new from a parent Guid and the isTemp flag, from
 * a DataRow, or as a copy moved under newParentGuid. The parentless and plain-copy overloads throw
 * a plain Exception.
 */
using System;
using System.Data;
using SettingsDB.Settings;

namespace SettingsDB.Factory
{
    public class ExtruderPSettingsFactory : ISettingsFactory<ExtruderPSettings>
    {
        public ExtruderPSettings CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public ExtruderPSettings CreateSettings(Guid parentGuid, bool isTemp)
        {
            return new ExtruderPSettings(parentGuid, isTemp);
        }

        public ExtruderPSettings CreateSettings(DataRow row)
        {
            return new ExtruderPSettings(row);
        }

        /// <summary>
        /// A copy without a target parent is refused here; the two-argument copy overload below is
        /// the one that works.
        /// </summary>
        public ExtruderPSettings CreateSettings(ExtruderPSettings settings)
        {
            throw new Exception();
        }

        public ExtruderPSettings CreateSettings(ExtruderPSettings settings, Guid newParentGuid)
        {
            return new ExtruderPSettings(settings, newParentGuid);
        }
    }
}
