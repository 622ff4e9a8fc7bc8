/*
 * Records one recently opened project as a date and a path in the RecentProject table.
 */
using SettingsDB.Attributes;
using System;
using System.Data;

namespace SettingsDB.Settings.ProjectSettings
{
    [TableName("RecentProject")]
    public class RecentProject : BaseSettings
    {
        [DataName("Date")]
        public DateTime Date { get; set; }

        [DataName("Path")]
        public string Path { get; private set; }

        public RecentProject(DataRow row) : base(row)
        { }

        public RecentProject(DateTime date, string path)
        {
            // Every entry built this way gets a fresh GUID.
            GUID = Guid.NewGuid();
            Date = date;
            Path = path;
        }
    }
}
