using System;
using Aura.Models;
using LM;
using SettingsDB.Settings;

namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute for the table column in the database. Indicates the default value of the column. <seealso cref="ValueAttributeObject"/>
    /// </summary>
    public class DefaultAttribute : ValueAttributeObject
    {
        /// <summary>
        /// The value is stored as an object, so its type must match the property it is placed on.
        /// </summary>
        public DefaultAttribute(object value) : base(value) { }
    }
}
