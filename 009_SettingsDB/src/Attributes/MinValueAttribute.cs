using System;

namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute for the table column in the database. Indicates the min value of the column. <seealso cref="MaxValueAttribute"/>
    /// </summary>
    public class MinValueAttribute : ValueAttributeObject
    {
        /// <summary>
        /// Stored as an object; nothing here checks that it is not greater than MaxValue.
        /// </summary>
        public MinValueAttribute(object value) : base(value) { }
    }
}
