namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute for the table column in the database. Indicates the name and type of the column. <seealso cref="ValueAttributeString"/>
    /// </summary>
    public class DataNameAttribute : ValueAttributeString
    {
        /// <summary>
        /// The string is the column name that the property maps to.
        /// </summary>
        public DataNameAttribute(string value) : base(value) { }
    }
}
