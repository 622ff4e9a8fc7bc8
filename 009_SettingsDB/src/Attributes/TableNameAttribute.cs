using System;

namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute for the table in the database.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableNameAttribute : Attribute
    {
        /// <summary>
        /// Valid only on classes; it names the database table that the settings class maps to.
        /// </summary>
        private string valueName;
        /// <summary>
        /// Table name.
        /// </summary>
        public string ValueName
        {
            get { return valueName; }
            set { valueName = value; }
        }
        /// <summary>
        /// Sets the table name
        /// </summary>
        /// <param name="valueName">table name.</param>
        public TableNameAttribute(string valueName)
        {
            // A null or empty name is stored as it is; this constructor does no checking.
            ValueName = valueName;
        }
    }
}
