/*
 * Factory for single RecentProject entries, which it builds only from a DataRow; the other four
 * overloads throw a plain Exception. StoreFactory gives it, together with the RecentProject
 * adapter, to a SettingsStore.
 */
using System;
using System.Data;
using SettingsDB.Settings;
using SettingsDB.Settings.ProjectSettings;

namespace SettingsDB.Factory
{
    public class RecentlyProjectsFactory : ISettingsFactory<RecentProject>
    {
        public RecentProject CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public RecentProject CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public RecentProject CreateSettings(DataRow row)
        {
            return new RecentProject(row);
        }

        public RecentProject CreateSettings(RecentProject settings)
        {
            throw new Exception();
        }

        public RecentProject CreateSettings(RecentProject settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}
