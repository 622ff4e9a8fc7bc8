/*
 * Builds EntityWithLayupData for the settings-factory contract, but only from a database row; each
 * of the other four overloads throws a plain Exception.
 */
using SettingsDB.Settings;
using System;
using System.Data;
using SettingsDB.Settings.ProjectSettings;

namespace SettingsDB.Factory
{
    public class EntityWithLayupDataFactory : ISettingsFactory<EntityWithLayupData>
    {
        public EntityWithLayupData CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public EntityWithLayupData CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        /// <summary>
        /// The EntityWithLayupData constructor maps the row's columns; this method adds no checks
        /// of its own.
        /// </summary>
        public EntityWithLayupData CreateSettings(DataRow row)
        {
            return new EntityWithLayupData(row);
        }

        public EntityWithLayupData CreateSettings(EntityWithLayupData settings)
        {
            throw new Exception();
        }

        public EntityWithLayupData CreateSettings(EntityWithLayupData settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}
