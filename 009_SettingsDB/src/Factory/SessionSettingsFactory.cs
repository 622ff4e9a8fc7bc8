/*
 * Creates SessionSettings either new from the isTemp flag or from a DataRow; the overloads taking
 * a parent Guid or an existing instance throw. StoreFactory passes this factory to SessionStore
 * rather than to the generic SettingsStore.
 */
using System;
using System.Data;
using SettingsDB.Settings;

namespace SettingsDB.Factory
{
    public class SessionSettingsFactory : ISettingsFactory<SessionSettings>
    {
        public SessionSettings CreateSettings(bool isTemp)
        {
            return new SessionSettings(isTemp);
        }

        public SessionSettings CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public SessionSettings CreateSettings(DataRow row)
        {
            return new SessionSettings(row);
        }

        public SessionSettings CreateSettings(SessionSettings settings)
        {
            throw new Exception();
        }

        public SessionSettings CreateSettings(SessionSettings settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}
