using System;

namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute for the table column in the database. Indicates the max value of the column. <seealso cref="TableNameAttribute"/>
    /// </summary>
    public class MaxValueAttribute : ValueAttributeObject
    {
        /// <summary>
        /// Stored as an object, so the caller must compare it against a value of the same type.
        /// </summary>
        public MaxValueAttribute(object value) : base(value) { }
    }
}
