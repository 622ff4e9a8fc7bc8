using System;

namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute for the table in the database. <seealso cref="TableNameAttribute"/>
    /// </summary>
    public class CantBeFilledFromAttribute : Attribute
    {
        /// <summary>
        /// Marker only; it carries no value.
        /// </summary>
        public CantBeFilledFromAttribute() { }
    }
}
