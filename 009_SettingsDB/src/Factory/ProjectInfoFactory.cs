/*
 * Builds ProjectInfo only from a DataRow; the other four overloads of the settings-factory
 * contract throw a plain Exception, so ProjectInfo cannot be created new or copied through this
 * class.
 */
using SettingsDB.Settings;
using System;
using System.Data;
using SettingsDB.Settings.ProjectSettings;

namespace SettingsDB.Factory
{
    public class ProjectInfoFactory : ISettingsFactory<ProjectInfo>
    {
        public ProjectInfo CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public ProjectInfo CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public ProjectInfo CreateSettings(DataRow row)
        {
            return new ProjectInfo(row);
        }

        public ProjectInfo CreateSettings(ProjectInfo settings)
        {
            throw new Exception();
        }

        public ProjectInfo CreateSettings(ProjectInfo settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}
