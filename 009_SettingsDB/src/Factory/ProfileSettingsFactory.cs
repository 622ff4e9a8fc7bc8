/*
 * Creates ProfileSettings with no parent involved: new from the isTemp flag, loaded from a
 * DataRow, or copied from another instance. The two overloads that take a parent Guid throw a
 * plain Exception.
 */
using System;
using System.Data;
using SettingsDB.Settings.Profile;

namespace SettingsDB.Factory
{
    public class ProfileSettingsFactory : ISettingsFactory<ProfileSettings>
    {
        public ProfileSettings CreateSettings(bool isTemp)
        {
            return new ProfileSettings(isTemp);
        }

        public ProfileSettings CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public ProfileSettings CreateSettings(DataRow row)
        {
            return new ProfileSettings(row);
        }

        /// <summary>
        /// The copy is built by the ProfileSettings copy constructor; this method passes the source
        /// through unchanged.
        /// </summary>
        public ProfileSettings CreateSettings(ProfileSettings settings)
        {
            return new ProfileSettings(settings);
        }

        public ProfileSettings CreateSettings(ProfileSettings settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}
