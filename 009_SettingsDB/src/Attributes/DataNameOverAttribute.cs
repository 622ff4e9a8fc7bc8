namespace SettingsDB.Attributes
{
    /// <summary>
    /// Attribute for the table column in the database. Indicates the name and type of the column for over column (font size for board). <seealso cref="DataNameAttribute"/>
    /// </summary>
    public class DataNameOverAttribute : ValueAttributeString
    {
        /// <summary>
        /// Names a second, extra column for the same property, such as the board font size.
        /// </summary>
        public DataNameOverAttribute(string value) : base(value) { }
    }
}
